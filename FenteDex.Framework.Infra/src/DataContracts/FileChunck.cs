/*
 * Carries one piece of a named file for a client: an int Position, string Data and a LastChunck
 * flag.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class FileChunck
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ClientId { get; set; }
        
        [DataMember]
        public int Position { get; set; }

        [DataMember]
        public string Data { get; set; }

        [DataMember]
        public bool LastChunck { get; set; }
    }
}
