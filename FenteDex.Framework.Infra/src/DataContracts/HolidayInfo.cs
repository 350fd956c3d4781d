/*
 * Carries one holiday entry as a data contract; DayMonth is a plain string, so no date format is
 * checked here.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class HolidayInfo
    {
        [DataMember]
        public int Code { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string DayMonth { get; set; }

        [DataMember]
        public DateTime? SyncImportStamp { get; set; }
    }
}
