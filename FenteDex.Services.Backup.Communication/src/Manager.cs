/*
 * Runs the backup service's periodic work on four thread-pool timers: a scheduled-backup check
 * every five minutes, a cloud-upload check every twelve hours, a disk-integrity check every
 * twenty-four hours and a service-info save every minute. Each job has its own lock object, so one
 * job never blocks another. A tick that arrives while the same job is still running is dropped,
 * not queued. StartTask must run before StopTask, which saves the stopped state and then disposes
 * the timers.
 */
using System;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Services.Backup.Communication {
    public class Manager : BackupBase {
        /// <summary>
        /// These are assigned only in StartTask. Each one fires at once (due time zero) and then
        /// repeats at its own period.
        /// </summary>
        private System.Threading.Timer _thTasks1;
        private System.Threading.Timer _thTasks2;
        private System.Threading.Timer _thTasks3;
        private System.Threading.Timer _thTasks4;

        /// <summary>
        /// There is one lock per timer, used only with TryEnter, so ticks of the same job cannot
        /// overlap while different jobs can run at the same time.
        /// </summary>
        private readonly object _objMonitor1 = new object();
        private readonly object _objMonitor2 = new object();
        private readonly object _objMonitor3 = new object();
        private readonly object _objMonitor4 = new object(); 

        /// <summary>
        /// Sets up the base class for the backup service before any timer exists.
        /// </summary>
        public Manager(){
            Initialize(enum_ServiceOrApp.Service_Backup);
        }

        public void StartTask() {
            this._thTasks1 = new System.Threading.Timer(this.DoStepRequest1, null, TimeSpan.FromSeconds(0.0), TimeSpan.FromMinutes(5.0));
            this._thTasks2 = new System.Threading.Timer(this.DoStepRequest2, null, TimeSpan.FromSeconds(0.0), TimeSpan.FromHours(12.0));
            this._thTasks3 = new System.Threading.Timer(this.DoStepRequest3, null, TimeSpan.FromSeconds(0.0), TimeSpan.FromHours(24.0));
            this._thTasks4 = new System.Threading.Timer(this.DoStepRequest4, null, TimeSpan.FromSeconds(0.0), TimeSpan.FromMinutes(1.0));
        }

        public void StopTask() {
            // The Initialized flag is cleared and saved before the timers are released. Dispose
            // does not wait for a callback that is already running, so a job may still finish
            // after this method returns.
            BaseController.SettingFileStatic.Config_Bkp_Initialized = false;
            BaseController.SettingFile_Save(enum_ServiceOrApp.Service_Backup);
            this._thTasks1.Dispose();
            this._thTasks2.Dispose();
            this._thTasks3.Dispose();
            this._thTasks4.Dispose();
        }

        #region Step 01: Check Executar o Backup Diariamente.
        private void DoStepRequest1(object stateobj) {
            // TryEnter returns false at once while the previous tick of this job still holds the
            // lock, and that tick then does nothing. A long backup therefore moves the next run to
            // the first free tick after it ends, instead of stacking calls.
            if (System.Threading.Monitor.TryEnter(this._objMonitor1)){
                try {
                    this.ScheduledBackup();
                }
                catch (Exception ex){
                    System.Diagnostics.Trace.TraceError("Scheduled backup failed: {0}", ex);
                }
                finally {
                    // Releasing the lock in finally keeps a failed run from locking this job out
                    // of every later tick.
                    System.Threading.Monitor.Exit(this._objMonitor1);
                }
            }
        }
        #endregion

        #region Step 02: Verificar se Tem novo backup no Diretorio, se tiver envia para a Nuvem.
        private void DoStepRequest2(object stateobj) {
            if (System.Threading.Monitor.TryEnter(this._objMonitor2)) {
                try {
                    this.IsCanSendToCloud();
                }
                catch (Exception ex){
                    System.Diagnostics.Trace.TraceError("Cloud upload check failed: {0}", ex);
                }
                finally {
                    System.Threading.Monitor.Exit(this._objMonitor2);
                }
            }
        }
        #endregion

        #region Step 03: Verificar se já a algum backup com erro, para verificar banco de dados.
        private void DoStepRequest3(object stateobj) {
            if (System.Threading.Monitor.TryEnter(this._objMonitor3)) {
                try {
                    this.CheckDiskIntegrity();
                } 
                catch (Exception){
                }
                finally {
                    System.Threading.Monitor.Exit(this._objMonitor3);
                }
            }
        }
        #endregion

        #region Step 04: Verificar se Necessita Salvar infomações do Serviço no banco de dados.
        private void DoStepRequest4(object stateobj) {
            if (System.Threading.Monitor.TryEnter(this._objMonitor4)) {
                try {
                    this.Service_SetServiceInfoDB(enum_ServiceOrApp.Service_Backup, false, false);
                }
                catch (Exception){ 
                }
                finally
                {
                    System.Threading.Monitor.Exit(this._objMonitor4);
                }
            }
        }
        #endregion
    }
}
