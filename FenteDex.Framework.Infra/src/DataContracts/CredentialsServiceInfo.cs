/*
 * Serializable data contract carrying database connection details, a connection string name, data
 * source, database, user id and password, all as plain strings.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class CredentialsServiceInfo
    {
        [DataMember]
        public string ConnectionStringName { get; set; }

        [DataMember]
        public string DataSource { get; set; }

        [DataMember]
        public string DataBase { get; set; }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string Password { get; set; }
    }
}
