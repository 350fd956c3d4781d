/*
 * Group record with no logic; turnos are held both as one string and as a string array, and
 * nothing here keeps the two in step.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Grupos
    {
        #region Propriedades
        public int Codigo { get; set; }
        public string Descrição { get; set; }
        public string MultiCaixa_Turnos { get; set; }

        public string[] listTurnos { get; set; }
        #endregion
    }
}
