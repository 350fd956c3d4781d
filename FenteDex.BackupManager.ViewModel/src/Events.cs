/*
 * Provides one shared EventLog that is created on first read and writes under the "Backup Manager"
 * source, which is checked and registered before each read.
 */
using System.Diagnostics;
using Ini.Net;

namespace FenteDex.BackupManager.ViewModel
{
    public static class Events
    {
        private static EventLog _eventLog;
        public static EventLog EvtLog
        {
            get
            {
                #region keep application source
                // Checked on every get, so a source removed while running is registered again
                // under "BM - FenteDex".
                if (!EventLog.SourceExists("Backup Manager"))
                    EventLog.CreateEventSource("Backup Manager", "BM - FenteDex");
                #endregion
                #region configure EventLog
                if (_eventLog == null)
                {
                    _eventLog = new EventLog();
                    _eventLog.Source = "Backup Manager";
                    // When the log is full, the oldest entries are overwritten instead of writes
                    // failing, and the retention-days argument does not apply to this policy.
                    _eventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
                }
                #endregion
                return _eventLog;
            }
            set
            {
                // Assigning null makes the next get build a fresh default log.
                _eventLog = value;
            }
        }
    }
}
