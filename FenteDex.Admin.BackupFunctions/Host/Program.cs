using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using FenteDex.Admin.ContextModel.Backup;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Admin.BackupFunctions.Host
{
    /// <summary>
    /// The vendor's restore service ("SVC - Restore"). Every minute it refreshes the upload progress and runs
    /// each restore task (a S001_Parametros row of the local DBModel_Backup database), which keeps its own next
    /// run; the send-back requests each minute; the cloud authorization and the quiet-customer alerts hourly.
    /// </summary>
    public class Service : ServiceBase
    {
        private readonly Restauracao _restauracao = new Restauracao();
        private Timer _timer;
        private DateTime _nextHourly = DateTime.MinValue;

        public static void Main() => Run(new Service());

        public Service() => ServiceName = "SVC - Restore";

        protected override void OnStart(string[] args) => _timer = new Timer(DoStep, null, TimeSpan.Zero, TimeSpan.FromMinutes(1));

        protected override void OnStop() => _timer.Dispose();

        private void DoStep(object state)
        {
            if (!Monitor.TryEnter(this))
                return;
            try
            {
                _restauracao.RefreshDownloadProgress();
                using (var ctx = new DBModel_Backup())
                    foreach (var taskId in ctx.S001_Parametros.Select(s => s.S001_ID).ToList())
                        _restauracao.RestoreDB_SrvCloud(taskId);
                _restauracao.UploadBackupFileToTS();
                if (DateTime.Now >= _nextHourly)
                {
                    _restauracao.CheckCustomersCanSendToCloud();
                    _restauracao.CheckLastCustomersCommunications();
                    _nextHourly = DateTime.Now.AddHours(1);
                }
            }
            catch (Exception ex)
            {
                BackupFunctions.Events.EvtLog.WriteEntry("SVC - Restore:\n\nErro: " + ex.FullMessage(), EventLogEntryType.Error);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }
}
