/*
 * Maps one row of the NotasFiscais_Clientes table for Entity Framework: name, document, address
 * and contact strings, an ICMS flag and a synch stamp. The row is keyed by a database-assigned
 * Codigo.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("NotasFiscais_Clientes")]
    public partial class NotasFiscais_Clientes
    {
        /// <summary>
        /// Identity key: it is assigned by the database on insert, not by the caller.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Codigo { get; set; }
        public string RazaoSocial { get; set; }
        public string NomeFantasia { get; set; }
        public string CPF_CNPJ { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public string CEP { get; set; }
        public string Municipio { get; set; }
        public string Telefone { get; set; }
        public string UF { get; set; }
        public string IE { get; set; }
        public string Complemento { get; set; }
        public string Numero { get; set; }
        public string EMail { get; set; }
        /// <summary>
        /// A non-nullable bool, so a NULL in this column makes the row fail to load.
        /// </summary>
        public bool IsContribuinteICMS { get; set; }
        public DateTime? SynchPS_Stamp { get; set; }
    }
}
