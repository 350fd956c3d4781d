/*
 * Window for an administrative function on a wallet transaction. Its view model is built from the
 * transaction, operator and bank ids and exposed for reading after the dialog closes. While the
 * window is open, the calling controller's view is marked as open.
 */
using System.Windows;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// Reprint or cancel of a wallet transaction (vm_Administrativo), read back through
    /// _Administrativo.
    /// </summary>
    public partial class w_Administrativo : Window
    {
        public vm_Administrativo _Administrativo { get; }

        public w_Administrativo(BaseController_Form baseCtrl, enum_DW_FuncoesAdm? idFuncao, string idTransacao, int idOperadora, int idBanco)
        {
            InitializeComponent();
            _Administrativo = new vm_Administrativo(idTransacao, idOperadora, idBanco, idFuncao);
            DataContext = _Administrativo;
            WindowMessages.Register(this, _Administrativo);
            // Set once the view model exists and reset by Closed, so IsOpenView stays true for as
            // long as this window is open.
            baseCtrl.IsOpenView = true;
            Closed += (s, e) => baseCtrl.IsOpenView = false;
        }
    }
}
