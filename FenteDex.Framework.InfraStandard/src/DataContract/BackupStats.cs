/*
 * Serializable tally of backup outcomes, with one int counter for each category.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
{
	[DataContract]
	public class BackupStats
	{
		[DataMember]
		public int Success { get; set; }

		[DataMember]
		public int Errors { get; set; }

		[DataMember]
		public int Warnings { get; set; }

		[DataMember]
		public int NewClient { get; set; }

		[DataMember]
		public int Cancel { get; set; }
	}
}
