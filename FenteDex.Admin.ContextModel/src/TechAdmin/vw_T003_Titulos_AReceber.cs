/*
 * Entity Framework entity for receivable title rows, mapped through data annotations. Entity
 * Framework needs a key, so most non-nullable columns form an eleven-part composite key whose
 * order is set by Column Order 0 to 10. Columns that are nullable or optional, such as tax ids,
 * company name and Usuario, stay outside the key.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class vw_T003_Titulos_AReceber
    {
        /// <summary>
        /// Key members are ordered by Column Order. Queries that look up by key must pass values in
        /// this order.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public int T003_ID { get; set; }

        /// <summary>
        /// DatabaseGenerated None tells Entity Framework this value is supplied, not produced by
        /// the store.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C003_ID { get; set; }

        [Key]
        [Column(Order = 2)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C012_ID { get; set; }

        [StringLength(18)]
        public string C003_CNPJ_CPF { get; set; }

        [StringLength(100)]
        public string C003_RazaoSocial { get; set; }

        [Key]
        [Column(Order = 3)]
        [StringLength(100)]
        public string C003_Nome { get; set; }

        [Key]
        [Column(Order = 4)]
        public DateTime T003_Data_Vencimento { get; set; }

        /// <summary>
        /// Stored as the SQL money type and read back into decimal.
        /// </summary>
        [Key]
        [Column(Order = 5, TypeName = "money")]
        public decimal T003_ValorDocumento { get; set; }

        [Key]
        [Column(Order = 6, TypeName = "text")]
        public string T003_HistoricoDeLancamento { get; set; }

        [Key]
        [Column(Order = 7)]
        [StringLength(100)]
        public string C012_Descricao { get; set; }

        [Key]
        [Column(Order = 8)]
        [StringLength(30)]
        public string C006_Descricao { get; set; }

        [StringLength(20)]
        public string C003_IE { get; set; }

        [Key]
        [Column(Order = 9)]
        public bool T003_IsRenegociacao { get; set; }

        [Key]
        [Column(Order = 10)]
        public DateTime T003_Data_Competencia { get; set; }

        /// <summary>
        /// This field is not part of the key, so it may be null without breaking row identity.
        /// </summary>
        [StringLength(100)]
        public string Usuario { get; set; }

        /// <summary>
        /// This field is outside the key, so rows that differ only here are treated as the same
        /// entity.
        /// </summary>
        public bool T003_IsRenovacaoContratual { get; set; }
    }

}
