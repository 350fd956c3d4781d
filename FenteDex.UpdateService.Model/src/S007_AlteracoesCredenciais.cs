/*
 * Entity for S007_AlteracoesCredenciais rows: a caller-assigned integer key, a C003_ID, a Guid
 * token, a request date, optional effective and cancellation dates and a one-character status.
 */
namespace FenteDex.UpdateService.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class S007_AlteracoesCredenciais
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int S007_ID { get; set; }

        public int C003_ID { get; set; }

        public Guid S007_Token { get; set; }

        public DateTime S007_DataSolicitacao { get; set; }

        public DateTime? S007_DataEfetivacao { get; set; }

        public DateTime? S007_DataCancelamento { get; set; }

        [Required]
        [StringLength(1)]
        public string S007_Status { get; set; }
    }
}
