using System.Windows;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Services.View.Backup;
using FenteDex.Services.View.DFe;
using FenteDex.Services.View.SuperManager;
using FenteDex.Services.ViewModel;
using GalaSoft.MvvmLight.Messaging;

namespace FenteDex.Services.View
{
    /// <summary>
    /// The settings of a service or app (VmProperties), one tab per section. The password boxes
    /// write their secrets into the settings; the tool buttons open the DFe tools, the nozzle
    /// totals, the log assistant and the Backup Manager's settings form.
    /// </summary>
    public partial class window_Main : Window
    {
        public window_Main(enum_ServiceOrApp eServiceOrApp)
        {
            InitializeComponent();
            var vm = new VmProperties(eServiceOrApp);
            DataContext = vm;
            WindowMessages.Register(this, vm);
            Messenger.Default.Register<Messenger>(this, "_Backup_AjusteBackup", m => new FrmMain().ShowDialog());
            WindowMessages.On(this, "_DFe_Tools", () => new w_Tools { Owner = this }.ShowDialog());
            WindowMessages.On(this, "_SuperManager_AjusteEncerrante", () => new w_AjusteDeEncerrantes { Owner = this }.ShowDialog());
            WindowMessages.On(this, "_SuperManager_AssistenteArquivo", () => new w_Import { Owner = this }.ShowDialog());

            var settings = vm.SettingFileView;
            pwdBanco.Password = settings.Cred_Password;
            pwdBanco.PasswordChanged += (o, e) => settings.Cred_Password = pwdBanco.Password;
            pwdPin.Password = settings.Config_Dfe_PinCertificadoA3;
            pwdPin.PasswordChanged += (o, e) => settings.Config_Dfe_PinCertificadoA3 = pwdPin.Password;
            pwdSync.Password = settings.Config_Sync_WsPassword;
            pwdSync.PasswordChanged += (o, e) => settings.Config_Sync_WsPassword = pwdSync.Password;
        }
    }
}
