/*
 * Pairs a connection string name with an untyped result list, whose item types the serializer must
 * already know.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class ResultServiceInfo
    {        
        [DataMember]
        public string ConnectionStringName { get; set; }

        [DataMember]
        public System.Collections.IList Result { get; set; }
    }
}
