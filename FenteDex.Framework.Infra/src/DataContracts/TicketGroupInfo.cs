/*
 * Carries one group with its subgroups as a data contract; SubTicketGroup is a DataMember, so each
 * TicketSubGroupInfo is serialized nested inside its group.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class TicketGroupInfo
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Description { get; set; }
       
        [DataMember]
        public ICollection<TicketSubGroupInfo> SubTicketGroup { get; set; }

        [DataMember]
        public DateTime? SyncImportStamp { get; set; }
    }
}
