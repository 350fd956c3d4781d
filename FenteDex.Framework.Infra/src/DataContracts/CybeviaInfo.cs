/*
 * Defines three serializable data contracts: a client record, a service summary, and per-client
 * detail rows that the summary holds in DetalheClientes. Only the properties marked [DataMember]
 * are part of the contract. None of these attributes sets a Name, so renaming a property also
 * renames its element in the serialized data. The summary carries counters and the next check
 * time, and each detail row records one dated status with its durations.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract()]
    public class CybeviaClientInfo
    {
        [DataMember()]
        public string Cnpj { get; set; }

        [DataMember()]
        public string Nome { get; set; }

        [DataMember()]
        public string Cidade { get; set; }

        [DataMember()]
        public string UF { get; set; }

        /// <summary>
        /// Nullable, so a missing value stays distinct from false; Autorizado works the same way.
        /// </summary>
        [DataMember()]
        public bool? Desativado { get; set; }

        [DataMember()]
        public bool? Autorizado { get; set; }

        [DataMember()]
        public string Versao { get; set; }

        [DataMember()]
        public string Email { get; set; }
    }

    [DataContract()]
    public class CybeviaServiceInfo
    {
        [DataMember()]
        public string Servidor { get; set; }

        [DataMember()]
        public string BancoDados { get; set; }

        [DataMember()]
        public string Pasta { get; set; }

        [DataMember()]
        public int QtdRestauracoes { get; set; }

        [DataMember()]
        public int QtdErros { get; set; }

        [DataMember()]
        public int QtdClientes { get; set; }

        [DataMember()]
        public int QtdAlertas { get; set; }

        [DataMember()]
        public DateTime ProximaVerificacao { get; set; }

        [DataMember()]
        public string Versao { get; set; }

        /// <summary>
        /// Nothing here initializes it, so it is null until it is assigned or filled from data.
        /// </summary>
        [DataMember()]
        public System.Collections.Generic.ICollection<CybeviaServiceDetalhesInfo> DetalheClientes { get; set; }
    }

    [DataContract()]
    public class CybeviaServiceDetalhesInfo
    {
        [DataMember()]
        public string Cnpj { get; set; }

        [DataMember()]
        public DateTime Data { get; set; }

        [DataMember()]
        public string Status { get; set; }

        [DataMember()]
        public string Info { get; set; }

        [DataMember()]
        public string StackTrace { get; set; }

        /// <summary>
        /// These durations are strings, so the contract enforces no format or unit.
        /// </summary>
        [DataMember()]
        public string BackupTime { get; set; }

        [DataMember()]
        public string CompressionTime { get; set; }

        [DataMember()]
        public string UploadTime { get; set; }

        [DataMember()]
        public string RestorationTime { get; set; }

        /// <summary>
        /// Nullable, so it can be null when there is no value, unlike the non-nullable Data.
        /// </summary>
        [DataMember()]
        public DateTime? DateLastMaster { get; set; }
    }
}
