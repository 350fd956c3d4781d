using System;
using System.Diagnostics;

namespace FenteDex.SynchService.Service {
    /// <summary>
    ///     Event log of the service host: log "SS - FenteDex", source "TS - Synch Service" (the one
    ///     the synch manager writes to).
    /// </summary>
    internal static class Log {
        private const string LogName = "SS - FenteDex";
        private const string Source = "TS - Synch Service";

        public static void WriteEntry( string message, EventLogEntryType type = EventLogEntryType.Information ) {
            if ( !EventLog.SourceExists( Source ) ) {
                EventLog.CreateEventSource( new EventSourceCreationData( Source, LogName ) );
            }
            EventLog.WriteEntry( Source, message, type );
        }
    }
}
