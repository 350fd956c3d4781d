/*
 * Serializable data contract for one piece of an attachment's bytes, identified by attachment and
 * chunk ids, carrying the raw data and two long offset fields.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class AttachChunck
    {
        [DataMember]
        public int AttachId { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public long Position { get; set; }

        [DataMember]
        public byte[] Data { get; set; }

        [DataMember]
        public long PosicaoChunck { get; set; }
    }
}
