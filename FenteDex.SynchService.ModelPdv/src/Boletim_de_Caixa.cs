/*
 * Maps the "Boletim de Caixa" table, whose name has spaces, to an entity with an identity key and
 * synch columns.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Boletim de Caixa")]
    public partial class Boletim_de_Caixa
    {
        /// <summary>
        /// Identity: the database assigns Código when the row is inserted.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public bool? Anterior { get; set; }
        public DateTime? Data_Movimento { get; set; }
        public string Plano_Conta { get; set; }
        public string Tipo { get; set; }
        public decimal? Valor { get; set; }
        /// <summary>
        /// The stamp is nullable, while Synch_ID is a required Guid.
        /// </summary>
        public DateTime? SynchPS_Stamp { get; set; }
        public Guid Synch_ID { get; set; }
    }
}
