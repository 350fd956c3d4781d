/*
 * Contracts for software updates: UpdateInfo identifies a release by id, version, build, date and
 * product, and lists its UpdateAttachment entries. Each attachment carries a name, a hash string,
 * flags, parameters, two sizes and its content as a MemoryStream. NewUpdateInfo pairs a product id
 * and an update id with a version string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
{
    [DataContract]
    public class UpdateInfo
    {
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public int Build { get; set; }
        [DataMember]
        public DateTime ReleaseDate { get; set; }
        [DataMember]
        public Guid ProductId { get; set; }
        [DataMember]
        public IList<UpdateAttachment> UpdateAttachments { get; set; }

        /// <summary>
        /// New instances start with an empty attachment list; DataContractSerializer skips
        /// constructors, so a deserialized instance may hold null.
        /// </summary>
        public UpdateInfo()
        {
            UpdateAttachments = new List<UpdateAttachment>();
        }
    }

    [DataContract]
    public class UpdateAttachment
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// This attribute applies to FileName; the blank line after it does not detach it.
        /// </summary>
        [DataMember]

        public string FileName { get; set; }
        [DataMember]
        public string Md5 { get; set; }
        [DataMember]
        public bool Ziped { get; set; }
        [DataMember]
        public MemoryStream File { get; set; }
        [DataMember]
        public bool IsExecutable { get; set; }
        [DataMember]
        public string Parameters { get; set; }
        [DataMember]
        public long Size { get; set; }
        [DataMember]
        public long SizeChunck { get; set; }
    }

    [DataContract]
    public class NewUpdateInfo
    {
        [DataMember]
        public Guid ProductId { get; set; }
        [DataMember]
        public Guid UpdateId { get; set; }
        [DataMember]
        public string VersaoExe { get; set; }        
    }
}
