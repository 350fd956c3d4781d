/*
 * Describes an installed system for a DataContract exchange. SystemInfo carries client and build
 * identifiers and a list of ModuleInfo entries, each with name, version, machine, product and
 * settings strings and a disabled flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
{
    [DataContract]
    public class SystemInfo
    {
        [DataMember]
        public string Clientid { get; set; }
        [DataMember]
        public int ClientCrt { get; set; }
        [DataMember]
        public int Build { get; set; }
        [DataMember]
        public bool IsConveniencia { get; set; }
        [DataMember]
        public string ProductId { get; set; }
        [DataMember]
        public IList<ModuleInfo> Modules { get; set; }

        /// <summary>
        /// Gives new instances an empty Modules list. DataContractSerializer does not run
        /// constructors when deserializing, so a message without Modules leaves it null.
        /// </summary>
        public SystemInfo()
        {
            Modules = new List<ModuleInfo>();
        }
    }

    [DataContract]
    public class ModuleInfo
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string GuidProduct { get; set; }

        [DataMember]
        public string MachineName { get; set; }

        [DataMember]
        public string Products { get; set; }

        [DataMember]
        public bool IsDisabled { get; set; }

        [DataMember]
        public string FileSettingBase64 { get; set; }
    }
}
