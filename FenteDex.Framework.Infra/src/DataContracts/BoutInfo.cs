/*
 * Carries a serializable record: a string Code, optional StartHour and FinalHour times, nullable
 * flags and the MultiBoxNozzles string, with no logic of its own.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class BoutInfo
    {
        [DataMember]
        public string Code { get; set; }
        
        [DataMember]
        public Nullable<System.DateTime> FinalHour { get; set; }
        
        [DataMember]
        public Nullable<System.DateTime> StartHour { get; set; }
        
        /// <summary>
        /// Flags are nullable, so null stays distinct from false on the wire.
        /// </summary>
        [DataMember]
        public Nullable<bool> Off { get; set; }
        
        [DataMember]
        public Nullable<bool> RespectingOpeningSchedule { get; set; }
        
        [DataMember]
        public Nullable<bool> RespectingClosingSchedule { get; set; }
        
        [DataMember]
        public Nullable<bool> RestrictedAdministrator { get; set; }

        [DataMember]
        public string MultiBoxNozzles { get; set; }
    }
}
