/*
 * Maps the L003_Log_Tabela table, where each row records one table update: when it happened, the
 * version before and after, the table name and a message.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace FenteDex.Admin.ContextModel.Backup
{
    /// <summary>
    /// With DataContract, DataContractSerializer writes only DataMember members, and since every
    /// property here is marked, all six columns are included when it serializes.
    /// </summary>
    [Serializable]
    [DataContract]
    [Table("L003_Log_Tabela")]
    /// <summary>
    /// Log de atualização de tabelas
    /// </summary>
    public class L003_Log_Tabela
    {
        /// <summary>
        /// Identificação
        /// </summary>
        [Key, Column("L003_ID")]
        [DataMember]
        public int L003_ID { get; set; }

        /// <summary>
        /// Data e hora da atualização
        /// </summary>
        [Column("L003_Data_Hora")]
        [DataMember]
        public DateTime L003_Data_Hora { get; set; }

        [Column("L003_Versao_Anterior")]
        [DataMember]
        public string L003_Versao_Anterior { get; set; }

        [Column("L003_Versao_Atualizada")]
        [DataMember]
        public string L003_Versao_Atualizada { get; set; }

        [Column("L003_Tabela_Atualizada")]
        [DataMember]
        public string L003_Tabela_Atualizada { get; set; }

        [Column("L003_Mensagem")]
        [DataMember]
        public string L003_Mensagem { get; set; }
    }
}
