/*
 * Runs the updater as a Windows service: the constructor builds an update scheduler, start
 * initializes and starts its task, and stop halts it. When building the scheduler throws, the
 * error is written to the event log, the exit code is set to 1, a dialog is shown only in an
 * interactive session, and the scheduler stays null.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Update.Client.ViewModel;
using System.Windows.Forms;

namespace Service
{
    public partial class Service : ServiceBase
    {
        private UpdateScheduler updService;

        public Service()
        {
            InitializeComponent();
            try
            {
                // Lets the log overwrite old entries when full, so startup and stop entries keep
                // being written. Mono's event log has no overflow policy and throws NotSupportedException.
                try { EventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0); } catch (NotSupportedException) { }

                updService = new UpdateScheduler();

                EventLog.WriteEntry("FenteDex [Update Service] - está sendo inicializado...", EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(ex.FullMessage(), EventLogEntryType.Error);

                // A nonzero exit code reports the failed setup to the service control manager.
                ExitCode = 1;

                if (Environment.UserInteractive)
                    MessageBox.Show(ex.Message, "FenteDex [Update Service]", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        protected override void OnStart(string[] args)
        {
            // A null scheduler means construction failed, so start fails instead of running with
            // nothing scheduled.
            if (updService == null)
                throw new InvalidOperationException("FenteDex [Update Service] - não foi possível inicializar o agendador.");

            // Each start initializes the scheduler before starting its task.
            updService.Initialize();
            updService.StartTask();
        }

        protected override void OnStop()
        {
            updService.StopTask();
            EventLog.WriteEntry("FenteDex [Update Service] - foi parado");
        }
    }
}
