namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Entity Framework entity for annual renewal-fee client rows. Six non-nullable columns form
    /// the composite key with Column Order 0 to 5, starting with C003_IsInadimplente. Name, tax id,
    /// the R006_IsEmitirNF flag and the nullable Valor stay outside the key and do not affect row
    /// identity.
    /// </summary>
    public class vw_rpt_ClientesParaTaxaDeRenovacaoAnual
    {
        [Key]
        [Column(Order = 0)]
        public bool C003_IsInadimplente { get; set; }

        [StringLength(100)]
        public string C003_RazaoSocial { get; set; }

        [StringLength(18)]
        public string C003_CNPJ_CPF { get; set; }

        public bool R006_IsEmitirNF { get; set; }

        [Key]
        [Column(Order = 1)]
        [StringLength(30)]
        public string C006_Descricao { get; set; }

        [Key]
        [Column(Order = 2)]
        [StringLength(10)]
        public string C006_Versao { get; set; }

        [Key]
        [Column(Order = 3)]
        [StringLength(100)]
        public string C003_Nome { get; set; }

        public double? Valor { get; set; }

        /// <summary>
        /// This is an int rather than a bool despite its name. It is a key member, and
        /// DatabaseGenerated None marks its value as supplied, not generated.
        /// </summary>
        [Key]
        [Column(Order = 4)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int IsProporcional { get; set; }

        /// <summary>
        /// This is the last key member, at position 5.
        /// </summary>
        [Key]
        [Column(Order = 5)]
        public DateTime R006_DataPrimeiraCobranca { get; set; }
    }

}
