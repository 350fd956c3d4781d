/*
 * Carries a serializable record of company, server and database strings, two timestamps and
 * free-text status strings, with no logic.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class CloudBackupInfo
    {
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string CompanyCnpj { get; set; }
        [DataMember]
        public string Server { get; set; }
        [DataMember]
        public string Database { get; set; }
        /// <summary>
        /// LastSend and NextSend are non-nullable, so an unset time goes out as DateTime.MinValue,
        /// not null.
        /// </summary>
        [DataMember]
        public DateTime LastSend { get; set; }
        [DataMember]
        public DateTime NextSend { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string EventLog { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string Build { get; set; }
        /// <summary>
        /// TimeBackup is a string, not a TimeSpan, so its format is set by whoever fills it.
        /// </summary>
        [DataMember]
        public string TimeBackup { get; set; }
        [DataMember]
        public string Info { get; set; }
    }
}
