/*
 * Serializable piece of an attachment's bytes, tagged with the attachment id, its own id and two
 * long position values.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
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
