/*
 * Handles application startup and any exception that escapes the WPF dispatcher. Startup sets the
 * Telerik grid localization, then takes a named mutex so only one instance runs per first
 * argument. Depending on the arguments it shows the log window, the system-tray backup form, or,
 * after `ValidateAccess.TryAccess` succeeds, the main window in service or app mode. Every window
 * is opened modally, so the app shuts down once they close. The exception handler shows the whole
 * inner-exception chain and can copy a stack trace to the clipboard.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Text;

using FenteDex.Framework.Infra.Security;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Services.View.Backup;

using Application = System.Windows.Forms.Application;

namespace FenteDex.Services.Shell
{
    public partial class App
    {
        /// <summary>
        /// Collects messages from the outer exception to the innermost one. For example, an outer
        /// exception wrapping one inner exception gives two lines, outer first.
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            var messages = new List<string>();
            var builderMessages = new StringBuilder();
            var ex = e.Exception;

            if (ex.InnerException is null)
            {
                messages.Add(ex.Message);
            }
            else
            {
                while (ex.InnerException is not null)
                {
                    messages.Add(ex.Message);
                    ex = ex.InnerException;
                }
                messages.Add(ex.Message);
            }

            foreach (var item in messages)
                builderMessages.Append(item + Environment.NewLine + "  ");

            System.Windows.MessageBox.Show(builderMessages.ToString(), "FenteDex", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

            if (System.Windows.MessageBox.Show("Deseja copiar as informações do StackTrace para a área de transferência?", "FenteDex",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                // Because `ex` was walked down the chain, this is the innermost exception's stack
                // trace, not the outer one's.
                System.Windows.Clipboard.SetText(ex.StackTrace);
            }

            // Marking the exception handled keeps the process running after the dialogs close.
            e.Handled = true;
        }
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Telerik.Windows.Controls.LocalizationManager.DefaultResourceManager = Framework.Presentation.GridView.Localization_pt_br.ResourceManager;

            // Usado para passar argumentos para identificar o executavel
            var arg = e.Args.Any() ? $".{e.Args[0]}" : string.Empty;

            // With the argument "Apps" the name becomes ProductName + ".Shell.Apps". A different
            // first argument gives a different mutex, so each mode can run one instance of its
            // own.
            var mutex = new Mutex(false, $"{Application.ProductName}.Shell{arg}");
            try
            {
                // A timeout of zero tests the mutex without blocking. False means another holder
                // already has it.
                if (mutex.WaitOne(0, false))
                {
                    // Usado para executar somente a comunicação com o serviço de Log sem a necessidade do infopassport
                    if (e.Args.Contains("LogsTs"))
                    {
                        var viewLog = new View.window_Log();
                        viewLog.ShowDialog();                       
                    }
                     // Usado para inicialização do serviço na bandeja de sistema do windows
                    else if (e.Args.Contains("BackupSysTray"))
                    {
                        var backupSys = new FrmSysTray();
                        backupSys.ShowDialog();
                    }

                    else
                    {
                        if (ValidateAccess.TryAccess())
                        {
                            // Carregar a estrura de aplicativo com base no arg passado ao executavel
                            enum_ServiceOrApp serviceOrApp = e.Args.Contains("Apps") ? enum_ServiceOrApp.App : enum_ServiceOrApp.Service;

                            View.window_Main window_Main = new(
                                serviceOrApp
                            );

                            // Carregar a manutenção dos serviços do TS
                            if (serviceOrApp == enum_ServiceOrApp.Service)
                            {
                                View.window_ServiceHandle window_ServiceHandle = new(enum_ServiceOrApp.Service);
                                // This dialog is modal, so the main window opens only after it
                                // closes.
                                window_ServiceHandle.ShowDialog();
                            }
                            window_Main.ShowDialog();
                        }
                    }
                }
                else
                {
                    /* Se o aplicativo já estiver em execução, mostrar mensagem. */
                    System.Windows.MessageBox.Show("Aplicação já aberta!\nVerificar se outro usuario do WINDOWS não encontra-se utilizando e finalize.", Application.ProductName, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            finally
            {
                if (mutex is not null)
                {
                    mutex.Close();
                    mutex = null;
                }

                /* Encerrar o aplicativo. */
                System.Windows.Application.Current.Shutdown();
            }
        }
    }
}
