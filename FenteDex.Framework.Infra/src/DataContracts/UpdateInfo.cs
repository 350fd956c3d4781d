/*
 * Serializable update descriptors. UpdateInfo identifies a release by id, version, build, date and
 * product, and carries a list of attachments. Each UpdateAttachment holds a file name, Md5 text,
 * zipped and executable flags, launch parameters, two sizes, and its content as a MemoryStream.
 * NewUpdateInfo pairs a product with an update id and an executable version string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract()]
    public class UpdateInfo
    {
        public UpdateInfo()
        {
            // Starts empty, so an update built in code with no files has zero attachments instead
            // of null.
            UpdateAttachments = new List<UpdateAttachment>();
        }

        [DataMember()]
        public Guid Id { get; set; }

        [DataMember()]
        public string Version { get; set; }

        [DataMember()]
        public int Build { get; set; }

        [DataMember()]
        public DateTime ReleaseDate { get; set; }

        [DataMember()]
        public Guid ProductId { get; set; }

        [DataMember()]
        public IList<UpdateAttachment> UpdateAttachments { get; set; }

    }

    [DataContract()]
    public class UpdateAttachment
    {
       [DataMember()]
        public int Id { get; set; }

        [DataMember()]
        public string FileName { get; set; }

        [DataMember()]
        public string Md5 { get; set; }

        [DataMember()]
        public bool Ziped { get; set; }

        [DataMember()]
        public System.IO.MemoryStream File { get; set; }

        [DataMember()]
        public bool IsExecutable { get; set; }

        [DataMember()]
        public string Parameters { get; set; }

        /// <summary>
        /// Size and SizeChunck are separate longs, and this contract does not set how they relate.
        /// </summary>
        [DataMember()]
        public long Size { get; set; }

        [DataMember()]
        public long SizeChunck { get; set; }

    }

    [DataContract()]
    public class NewUpdateInfo
    {
        [DataMember()]
        public Guid ProductId { get; set; }

        [DataMember()]
        public Guid UpdateId { get; set; }

        [DataMember()]
        public string VersaoExe { get; set; }
    }
}
