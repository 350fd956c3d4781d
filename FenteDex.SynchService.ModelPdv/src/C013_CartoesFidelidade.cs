/*
 * Maps C013_CartoesFidelidade: one card number per row, with the client, the dates, the flags and
 * optional links held as plain columns.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("C013_CartoesFidelidade")]
    public partial class C013_CartoesFidelidade
    {
        /// <summary>
        /// Identity: the database assigns the id when the row is inserted.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int C013_ID { get; set; }
        /// <summary>
        /// Not nullable; a DateTime left unset holds DateTime.MinValue.
        /// </summary>
        public DateTime C013_DataAdicao { get; set; }
        public DateTime? C013_DataDesativacao { get; set; }
        public string C013_IDCliente { get; set; }
        public bool C013_IsDesativado { get; set; }
        public string C013_NumeroCartao { get; set; }
        public string C013_Observacao { get; set; }
        /// <summary>
        /// These links are nullable ints with no navigation properties.
        /// </summary>
        public int? S001_ID { get; set; }
        public int? IDDependente { get; set; }
        public bool C013_Arquivo_Morto { get; set; }
    }
}
