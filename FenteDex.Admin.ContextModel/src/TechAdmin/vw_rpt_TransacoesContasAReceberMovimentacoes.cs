namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Entity Framework entity for receivable transaction movement rows. Five non-nullable columns
    /// form the key in Column Order 0 to 4: due date, name, both amounts and description.
    /// </summary>
    public class vw_rpt_TransacoesContasAReceberMovimentacoes
    {
        [Key]
        [Column(Order = 0)]
        public DateTime T003_Data_Vencimento { get; set; }

        /// <summary>
        /// The payment date is nullable and kept out of the key, so unpaid rows still load.
        /// </summary>
        public DateTime? T003_DataHora_Pagamento { get; set; }

        [StringLength(100)]
        public string C003_RazaoSocial { get; set; }

        [Key]
        [Column(Order = 1)]
        [StringLength(100)]
        public string C003_Nome { get; set; }

        [Key]
        [Column(Order = 2, TypeName = "money")]
        public decimal T003_ValorDocumento { get; set; }

        /// <summary>
        /// Stored as the SQL money type. It is part of the key even though it is an amount.
        /// </summary>
        [Key]
        [Column(Order = 3, TypeName = "money")]
        public decimal T003_ValorPagamento { get; set; }

        [Key]
        [Column(Order = 4)]
        [StringLength(30)]
        public string C006_Descricao { get; set; }
    }

}
