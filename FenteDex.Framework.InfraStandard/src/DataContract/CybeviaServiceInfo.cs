/*
 * Two data contracts describe a service status report. CybeviaServiceInfo holds server, database
 * and folder strings, four counters, the next check time and a version. It nests per-client
 * CybeviaServiceDetalhesInfo entries in DetalheClientes. Members are written under their property
 * names, so renaming one changes the wire format.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
{
    [DataContract]
    public class CybeviaServiceInfo
    {
        [DataMember]
        public string Servidor { get; set; }
        [DataMember]
        public string BancoDados { get; set; }
        [DataMember]
        public string Pasta { get; set; }
        [DataMember]
        public int QtdRestauracoes { get; set; }
        [DataMember]
        public int QtdErros { get; set; }
        [DataMember]
        public int QtdClientes { get; set; }
        [DataMember]
        public int QtdAlertas { get; set; }
        [DataMember]
        public DateTime ProximaVerificacao { get; set; }
        [DataMember]
        public string Versao { get; set; }
        /// <summary>
        /// This class never creates the collection, so it stays null until a caller or the
        /// deserializer sets it.
        /// </summary>
        [DataMember]
        public ICollection<CybeviaServiceDetalhesInfo> DetalheClientes { get; set; }
    }

    [DataContract]
    public class CybeviaServiceDetalhesInfo
    {
        [DataMember]
        public string Cnpj { get; set; }
        [DataMember]
        public DateTime Data { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string Info { get; set; }
        [DataMember]
        public string StackTrace { get; set; }
        /// <summary>
        /// The four timing values are plain strings, so no format is checked here.
        /// </summary>
        [DataMember]
        public string BackupTime { get; set; }
        [DataMember]
        public string CompressionTime { get; set; }
        [DataMember]
        public string UploadTime { get; set; }
        [DataMember]
        public string RestorationTime { get; set; }
        [DataMember]
        public DateTime? DateLastMaster { get; set; }
    }
}
