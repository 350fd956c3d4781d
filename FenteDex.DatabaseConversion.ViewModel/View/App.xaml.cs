using System.Windows;
using GalaSoft.MvvmLight.Threading;

namespace FenteDex.DatabaseConversion.View
{
    /// <summary>
    /// Hands the UI dispatcher to DispatcherHelper for the view model's worker thread.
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
