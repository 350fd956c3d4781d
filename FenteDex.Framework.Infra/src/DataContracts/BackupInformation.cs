/*
 * Serializable data contract summarizing a client's backup: the upload, backup and compaction
 * times are carried as strings rather than numeric spans, alongside the last full backup date and
 * a digest string.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract()]
    public class BackupInformation
    {
        [DataMember()]
        public String CnpjCliente
        {
            get;
            set;
        }

        [DataMember()]
        public String TotalUploadTime
        {
            get;
            set;
        }

        [DataMember()]
        public String TotalBackupTime
        {
            get;
            set;
        }

        [DataMember()]
        public String TotalCompactTime
        {
            get;
            set;
        }

        [DataMember()]
        public DateTime LastFullBackupDate
        {
            get;
            set;
        }

        /// <summary>
        /// Holds whatever text the sender supplies; nothing here computes or checks the digest.
        /// </summary>
        [DataMember()]
        public String MD5LastCompressedFile
        {
            get;
            set;
        }
    }
}
