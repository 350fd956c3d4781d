using System.Windows;
using GalaSoft.MvvmLight.Threading;

namespace FenteDex.DatabaseClear.View
{
    /// <summary>
    /// Hands the UI dispatcher to DispatcherHelper, which the clear job's progress goes through.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            DispatcherHelper.Initialize();
            base.OnStartup(e);
        }
    }
}
