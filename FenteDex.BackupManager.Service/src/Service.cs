/*
 * Runs the backup maintenance service around one BackupBase instance. A timer created in the
 * constructor ticks at once and then every 30 seconds. Each tick runs backup, the cloud-send
 * check, the version update and the disk check in that order, and runs each one only once its
 * interval has passed since its last stamp. GetDateControl reads those stamps and SetDateControl
 * refreshes them, in a dictionary keyed by the enum's integer values. OnStop disposes the timer,
 * stops self-update and saves the configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceProcess;
using System.Threading;

using FenteDex.BackupManager.ViewModel;
using FenteDex.BackupManager.ViewModel.Events;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.UpdateService.ViewModel.Events;

namespace FenteDex.BackupManager.Service
{
    public sealed class Service : ServiceBase
    {
        /// <summary>
        /// The timer is created with a zero due time in the constructor, so the first tick can run
        /// before OnStart is called.
        /// </summary>
        private readonly Timer _thTasks;
        private readonly BackupBase _backup;

        private object _objMonitor = new object();

        private IContainer components;

        private enum DateTimeMaintenance
        {
            Backup, Update, CanSendToCloud, CheckDisk
        }
        
        // Contants
        private const int CONST_TimeBackup = 5;
        /// <summary>
        /// These intervals are in minutes, except CheckDisk, which the timer callback compares in
        /// hours.
        /// </summary>
        private const int CONST_TimeUpdate = 1;
        private const int CONST_TimeCanSendToCloud = 30;
        private const int CONST_TimeCheckDisk = 1;
        
        private Dictionary<int, DateTime> _MaintenceDateControl;
        /// <summary>
        /// The dictionary is built on first read. Each stamp is backdated by its task's constant in
        /// minutes; for example, the backup entry starts 5 minutes before the dictionary is
        /// created.
        /// </summary>
        private Dictionary<int, DateTime> MaintenceDateControl
        {
            get
            {
                if (_MaintenceDateControl == null)
                {
                    _MaintenceDateControl = new Dictionary<int, DateTime>()
                    {
                        {(int)DateTimeMaintenance.Backup, DateTime.Now.AddMinutes(-CONST_TimeBackup)},
                        {(int)DateTimeMaintenance.CanSendToCloud, DateTime.Now.AddMinutes(-CONST_TimeCanSendToCloud)},
                        {(int)DateTimeMaintenance.Update, DateTime.Now.AddMinutes(-CONST_TimeUpdate)},
                        {(int)DateTimeMaintenance.CheckDisk, DateTime.Now.AddMinutes(-CONST_TimeCheckDisk)}
                    };
                }
                return _MaintenceDateControl;
            }
            set
            {
                _MaintenceDateControl = value;
            }
        }

        public Service()
        {
            this.InitializeComponent();

            this._backup = new BackupBase();

            this._thTasks = new Timer(state =>
            {
                // If a previous tick still holds the lock, this tick does nothing instead of
                // waiting, so slow runs are skipped rather than queued.
                if (Monitor.TryEnter(this._objMonitor))
                {
                    // Any exception from a task is discarded by the empty catch, and the tasks
                    // after it are skipped until the next tick.
                    try
                    {
                        if (GetDateControl((int)DateTimeMaintenance.Backup, DateInterval.Minute, MaintenceDateControl) >= CONST_TimeBackup)
                        {
                            this._backup.ScheduledBackup();

                            // The stamp is set only after the task returns, so each interval
                            // counts from the end of a run. If the task throws, the old stamp
                            // stays and the task is due again on the next tick.
                            SetDateControl((int)DateTimeMaintenance.Backup, MaintenceDateControl);
                        }

                        if (GetDateControl((int)DateTimeMaintenance.CanSendToCloud, DateInterval.Minute, MaintenceDateControl) >= CONST_TimeCanSendToCloud)
                        {
                            this._backup.IsCanSendToCloud();

                            SetDateControl((int)DateTimeMaintenance.CanSendToCloud, MaintenceDateControl);
                        }

                        if (GetDateControl((int)DateTimeMaintenance.Update, DateInterval.Minute, MaintenceDateControl) >= CONST_TimeUpdate)
                        {
                            this._backup.UpdateVersion();

                            SetDateControl((int)DateTimeMaintenance.Update, MaintenceDateControl);
                        }

                        if (GetDateControl((int)DateTimeMaintenance.CheckDisk, DateInterval.Hour, MaintenceDateControl) >= CONST_TimeCheckDisk)
                        {
                            this._backup.CheckDiskIntegrity();

                            SetDateControl((int)DateTimeMaintenance.CheckDisk, MaintenceDateControl);
                        }
                    }
                    catch { }
                    finally
                    {
                        Monitor.Exit(this._objMonitor);
                    }
                }
            }, null, TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(30));
        }

        protected override void OnStart(string[] args)
        {
            EvtLog.WriteEntry("Serviço iniciado com sucesso. Aguarde...", System.Diagnostics.EventLogEntryType.Information);

            this._backup.SelfUpdate?.StartTask();
        }

        protected override void OnStop()
        {
            // The timer is disposed first so that no further ticks are scheduled while self-update
            // stops and the configuration is saved.
            this._thTasks.Dispose();

            this._backup.SelfUpdate?.StopTask();

            _backup.fileConfiguration.Initialized = false;
            _backup.fileConfiguration.Save();

            EvtLog.WriteEntry("Serviço parado com sucesso.", System.Diagnostics.EventLogEntryType.Information);
        }

        private int GetDateControl(int idMaintenance, DateInterval interval, Dictionary<int, DateTime> DtControl)
        {
            // A missing key yields the default pair, so the comparison then starts from
            // DateTime.MinValue.
            var dtControl = DtControl.FirstOrDefault(a => a.Key == idMaintenance).Value;
            // The result counts from the stored stamp to now in the requested unit and is cast to
            // int for comparison with the constants.
            var diff = Datetime.DateDiff(dtControl, interval, DateTime.Now);
            return (int)diff;
        }

        private void SetDateControl(int idMaintenance, Dictionary<int, DateTime> DtControl)
        {
            // Removing the entry and adding it back overwrites that task's stamp with the current
            // time.
            var maintence = DtControl.FirstOrDefault(a => a.Key == idMaintenance);
            DtControl.Remove(maintence.Key);
            DtControl.Add(idMaintenance, DateTime.Now);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The service control manager identifies the service by the name set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "Service";
        }
    }
}
