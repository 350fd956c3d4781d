/*
 * Entry point of the service process: it builds one ServicoThread and runs it through
 * ServiceBase.Run only while its ExitCode is still 0. Any exception thrown while building or
 * running it is shown in a message box.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;

namespace FenteDex.SynchService.Service {
    internal static class InitializeService {
        /// <summary>
        ///     Initializes the windows service
        /// </summary>
        private static void Main() {
            try {
                ServiceBase[] servicesToRun = { new ServicoThread() };
                // A non-zero ExitCode means the constructor flagged a failure, so the service is
                // not run.
                if ( servicesToRun.First().ExitCode == 0 ) {
                    ServiceBase.Run( servicesToRun );
                }
            } catch (Exception erro) {
                var messages = new StringBuilder();
                messages.Append( erro.Message );
                // The outer message gets no separator, and each inner message is followed by a
                // newline.
                while (erro.InnerException != null) {
                    erro = erro.InnerException;
                    messages.Append( erro.Message + Environment.NewLine );
                }

                MessageBox.Show(messages.ToString(), "FenteDex", MessageBoxButtons.OK, MessageBoxIcon.Hand,
                                MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
            }
        }
    }
}
