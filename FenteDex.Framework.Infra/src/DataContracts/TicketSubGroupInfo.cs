/*
 * Carries one subgroup entry; GroupID is a plain string with no check that it matches any group.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class TicketSubGroupInfo
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string GroupID { get; set; }
    }
}
