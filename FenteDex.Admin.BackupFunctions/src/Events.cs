using System;
using System.Diagnostics;
using System.Linq;

namespace FenteDex.Admin.BackupFunctions
{
    /// <summary>
    /// Static helpers that hand out EventLog instances bound to this service's event sources.
    /// </summary>
    public static class Events
    {
        private static EventLog _eventLog;

        public static EventLog EvtLog
        {
            get
            {
                // Creating a source needs administrative rights. The check runs on every access,
                // so a source deleted at runtime is recreated.
                if (!EventLog.SourceExists("SVC - Restore"))
                    EventLog.CreateEventSource("SVC - Restore", "CYBEVIA - Backup Restore");

                // ReSharper disable once InvertIf
                if (_eventLog == null)
                {
                    _eventLog = new EventLog { Source = "SVC - Restore" };

                    // Keeps the log from refusing writes once it is full. The oldest entries are
                    // overwritten, with no minimum retention in days.
                    SetOverflowPolicy(_eventLog);
                }

                return _eventLog;
            }
            set => _eventLog = value;
        }

        /// <summary>
        /// Task 0 shares the cached default log. Any other id gets its own source and log, for
        /// example 7 gives "SVC7 - Restore" in "CYBEVIA7 - Backup Restore".
        /// </summary>
        public static EventLog EventLogTaskId(int taskId)
        {
            if (taskId == 0)
                return EvtLog;

            var SVCSource = $"SVC{taskId} - Restore";
            var LogName = $"CYBEVIA{taskId} - Backup Restore";

            if (!EventLog.SourceExists(SVCSource))
            {
                if (!EventLog.Exists(LogName) && EventLog.GetEventLogs().Any(l => string.Compare(l.Log, 0, LogName, 0, 8, StringComparison.OrdinalIgnoreCase) == 0))
                    LogName = $"{taskId:X8} - CYBEVIA Backup Restore";
                EventLog.CreateEventSource(SVCSource, LogName);
            }

            // A new instance is built on every call and is not cached, unlike EvtLog.
            var evtLog = new EventLog { Source = SVCSource };
            SetOverflowPolicy(evtLog);

            return evtLog;
        }

        /// <summary>
        /// Event logs other than Windows' (Mono's file and null logs) have no overflow policy and
        /// throw NotSupportedException; they are written as they are.
        /// </summary>
        private static void SetOverflowPolicy(EventLog log)
        {
            try
            {
                log.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
            }
            catch (System.NotSupportedException)
            {
            }
        }
    }
}
