using FenteDex.Framework.Infra.Enums.Intpos;

namespace FenteDex.Framework.DigitalWallet
{
    public partial class ITef_SExpress
    {
        /// <summary>
        /// Starts a TEF function in the library: the value with a decimal comma ("10,00"), the
        /// coupon, and the fiscal date and time of now (yyyyMMdd, HHmmss). A return of 10000 means
        /// the dialog goes on through ContinuaFuncaoSiTefInterativo.
        /// </summary>
        private int FazerRequisicao(int funcao, enum_intpos_types tipo, decimal valor, string cupomFiscal, string paramAdic, string operador)
        {
            var agora = DateTime.Now;
            return _tefLibrary.IniciaFuncaoSiTefInterativo(funcao, valor.ToString("0.00", new System.Globalization.CultureInfo("pt-BR")), cupomFiscal, agora.ToString("yyyyMMdd"), agora.ToString("HHmmss"), operador, paramAdic);
        }
    }
}
