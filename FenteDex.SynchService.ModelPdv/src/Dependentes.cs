/*
 * Maps one row of "Dependentes", holding a name, plate and vehicle tied to a customer code in
 * Cliente, keyed by a database-generated ID.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Dependentes")]
    public partial class Dependentes
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int ID { get; set; }
        public string Cliente { get; set; }
        public string Nome { get; set; }
        public string Placa { get; set; }
        public string Veículo { get; set; }
        public string Senha { get; set; }
        public string CPFCNPJ { get; set; }
        public string IE { get; set; }
        public string RG { get; set; }
        /// <summary>
        /// This column is not nullable, so a null in it fails materialization.
        /// </summary>
        public bool Arquivo_Morto { get; set; }
        public string IDIdentFID { get; set; }
    }
}
