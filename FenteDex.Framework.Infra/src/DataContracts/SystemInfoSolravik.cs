/*
 * A smaller serializable status report: a client id, a flag and a list of Modules. Each module has
 * a name, version, product Guid, machine name, message and disabled state, and can carry a
 * ModuleBackup with the server, database, location, last and next run times and an event. The
 * constructor starts the list empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class SystemInfoSolravik
    {
        public SystemInfoSolravik()
        {
            Modules = new List<Modules>();
        }

        [DataMember()]
        public string Clientid { get; set; }

        [DataMember()]
        public bool IsConveniencia { get; set; }

        [DataMember()]
        public IList<Modules> Modules { get; set; }
    }

    [DataContract]
    public class Modules
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Version { get; set; }


        /// <summary>
        /// This is a Guid, but ModuleInfo.GuidProduct is a string, so values must be converted when
        /// moving data between the two shapes.
        /// </summary>
        [DataMember]
        public Guid GuidProduct { get; set; }

        [DataMember]
        public string MachineName { get; set; }


        [DataMember]
        public string Mensagem { get; set; }


        [DataMember()]
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Optional; it matches the default null moduleBackup argument of
        /// IServiceInfoSolravik.AtualizaInformacoesServico.
        /// </summary>
        [DataMember]
        public ModuleBackup ModuleBackup { get; set; }
    }

    [DataContract]
    public class ModuleBackup
    {
        [DataMember]
        public string Server { get; set; }

        [DataMember]
        public string DataBase { get; set; }

        [DataMember]
        public string Local { get; set; }

        /// <summary>
        /// Non-nullable dates, so an unset LastDate or NextDate is DateTime.MinValue rather than
        /// null.
        /// </summary>
        [DataMember]
        public DateTime LastDate { get; set; }

        [DataMember]
        public DateTime NextDate { get; set; }

        [DataMember]
        public string Event { get; set; }
    }
}
