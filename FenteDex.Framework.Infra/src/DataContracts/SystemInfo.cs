/*
 * Serializable report of one client installation: an id, a numeric Crt value, the build number, a
 * flag and a product id, plus a list of ModuleInfo entries. Each module entry gives a name,
 * version, product, machine, disabled state and settings content.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class SystemInfo
    {
        public SystemInfo()
        {
            // Starts empty so code can add modules without a null check. DataContractSerializer
            // does not run constructors when it deserializes, so a payload without Modules leaves
            // this null.
            Modules = new List<ModuleInfo>();            
        }

        [DataMember()]
        public string Clientid { get; set; }

        [DataMember()]
        public int ClientCrt { get; set; }

        [DataMember()]
        public int Build { get; set; }

        [DataMember()]
        public bool IsConveniencia { get; set; }

        [DataMember()]
        public string ProductId { get; set; }

        [DataMember()]
        public IList<ModuleInfo> Modules { get; set; }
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


        [DataMember()]
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Base64 text, so file content can travel inside the serialized payload as a string.
        /// </summary>
        [DataMember()]
        public string FileSettingBase64 { get; set; }
    }
}
