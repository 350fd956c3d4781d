/*
 * Serializable snapshot of one company's backup schedule: the target server, database and file
 * location, the last and next run times, a message, an event log text, version and build strings,
 * and the total duration as text.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract()]
    public class ScheduleInfo
    {
        [DataMember()]
        public string CompanyName { get; set; }

        [DataMember()]
        public string CompanyCNPJ { get; set; }

        [DataMember()]
        public string Server { get; set; }

        [DataMember()]
        public string Database { get; set; }

        [DataMember()]
        public string PathBackup { get; set; }

        [DataMember()]
        public string FilenameBackup { get; set; }

        /// <summary>
        /// Non-nullable, so an unset LastBackup or NextBackup is DateTime.MinValue rather than
        /// null.
        /// </summary>
        [DataMember()]
        public DateTime LastBackup { get; set; }

        [DataMember()]
        public DateTime NextBackup { get; set; }

        [DataMember()]
        public string MessageBackup { get; set; }

        [DataMember()]
        public string EventLog { get; set; }

        [DataMember()]
        public string Version { get; set; }

        [DataMember()]
        public string Build { get; set; }

        [DataMember()]
        public string TotalBackupTime { get; set; }

        /// <summary>
        /// The only nullable date here, so null can mean the value is absent.
        /// </summary>
        [DataMember()]
        public DateTime? DateLastMaster { get; set; }
    }
}
