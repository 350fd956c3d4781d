/*
 * Carries one account plan record as a data contract, with each property serialized under its own
 * name.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class AccountPlanInfo
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public bool Basic { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool Supervisor { get; set; }

        [DataMember]
        public bool WithoutStarting { get; set; }

        [DataMember]
        public bool Disabled { get; set; }

        /// <summary>
        /// Nullable, so an unset stamp goes out as a nil element instead of a default date.
        /// </summary>
        [DataMember]
        public DateTime? SyncImportStamp { get; set; }
    }
}
