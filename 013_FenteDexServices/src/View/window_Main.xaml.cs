using System.Windows;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Services.View.Backup;
using FenteDex.Services.ViewModel;
using GalaSoft.MvvmLight.Messaging;

namespace FenteDex.Services.View
{
    /// <summary>
    /// The settings of a service or app (VmProperties). The backup button opens the Backup
    /// Manager's settings form.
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
        }
    }
}
