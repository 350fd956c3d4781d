/*
 * Serializable pair of a URL and a schedule time, both stored as plain strings.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract()]
    public class ServerCloud
    {
        [DataMember()]
        public string Url { get; set; }

        [DataMember()]
        public string Horario { get; set; }
    }
}
