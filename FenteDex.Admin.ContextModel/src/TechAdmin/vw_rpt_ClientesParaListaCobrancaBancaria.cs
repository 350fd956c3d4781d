/*
 * Entity Framework entity for bank-collection client rows. The key has eight parts with Column
 * Order values 0–3, 5–7 and 9. Only their relative order counts, so the key runs C006_ID,
 * R006_DiaParaCobranca, R006_DataPrimeiraCobranca, C003_Nome, C003_IsInadimplente,
 * R006_IndexadorPercentual, C006_Descricao, C004_ID.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class vw_rpt_ClientesParaListaCobrancaBancaria
    {
        /// <summary>
        /// The integer key parts carry DatabaseGenerated None, so their values come from the data
        /// and are never generated.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C006_ID { get; set; }

        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public short R006_DiaParaCobranca { get; set; }

        [StringLength(100)]
        public string C003_RazaoSocial { get; set; }

        [Key]
        [Column(Order = 2)]
        public DateTime R006_DataPrimeiraCobranca { get; set; }

        [Key]
        [Column(Order = 3)]
        [StringLength(100)]
        public string C003_Nome { get; set; }

        /// <summary>
        /// Order jumps from 3 to 5 here, which keeps this as the fifth key member.
        /// </summary>
        [Key]
        [Column(Order = 5)]
        public bool C003_IsInadimplente { get; set; }

        [Key]
        [Column(Order = 6)]
        public double R006_IndexadorPercentual { get; set; }

        [Key]
        [Column(Order = 7)]
        [StringLength(30)]
        public string C006_Descricao { get; set; }

        /// <summary>
        /// This field is nullable and outside the key, so a missing amount does not stop the row
        /// from loading.
        /// </summary>
        public double? Valor { get; set; }

        [Key]
        [Column(Order = 9)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C004_ID { get; set; }
    }
}
