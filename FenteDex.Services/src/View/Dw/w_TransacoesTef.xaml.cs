using System.Windows;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.Infra.DataContracts;

namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// The TEF dialogue of one IntPos request (vm_Transacoes_Tef); the answer is left in
    /// _Transacao.Base.Adquirente.mIntPos.
    /// </summary>
    public partial class w_TransacoesTef : Window
    {
        public vm_Transacoes_Tef _Transacao { get; }

        public w_TransacoesTef(BaseController_Form baseCtrl, IntPos_File intPos, bool isAdm = false)
        {
            InitializeComponent();
            _Transacao = new vm_Transacoes_Tef(intPos, isAdm);
            DataContext = _Transacao;
            WindowMessages.Register(this, _Transacao);
            baseCtrl.IsOpenView = true;
            Closed += (s, e) => baseCtrl.IsOpenView = false;
        }
    }
}
