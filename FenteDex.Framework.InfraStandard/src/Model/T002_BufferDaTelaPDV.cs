/*
 * Entity row with the fields of one sale item line: product id, description, quantity, cost and
 * sale amounts, tax figures, counters, employee, shift and special-customer data, plus a
 * navigation to its Impressoras_Fiscais row. Data annotations bound the strings: Required rejects
 * null, StringLength rejects longer text and sets the column width, and money columns hold the
 * decimal amounts.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class T002_BufferDaTelaPDV
    {
        public int T002_ID { get; set; }

        public int IDECF { get; set; }

        /// <summary>
        /// Required with StringLength(14): a null, empty or whitespace-only product id fails
        /// validation, as does one longer than 14 characters.
        /// </summary>
        [Required]
        [StringLength(14)]
        public string T002_IDProduto { get; set; }

        public DateTime T002_DataMovimento { get; set; }

        [Required]
        [StringLength(60)]
        public string T002_Descricao { get; set; }

        public int T002_COO { get; set; }

        /// <summary>
        /// The quantity is a double while the sale amounts are decimal money values, so arithmetic
        /// between them needs an explicit conversion.
        /// </summary>
        public double T002_Qtde { get; set; }

        /// <summary>
        /// Optional and at most 3 characters; null passes validation.
        /// </summary>
        [StringLength(3)]
        public string T002_IDTanque { get; set; }

        /// <summary>
        /// A single-character code; Required also rejects an empty or whitespace-only string, so a
        /// value must always be set. T002_IAT and T002_IPPT follow the same rule.
        /// </summary>
        [Required]
        [StringLength(1)]
        public string T002_Tipo { get; set; }

        [Column(TypeName = "money")]
        public decimal T002_ValorDesconto { get; set; }

        public double T002_ValorCusto { get; set; }

        [Column(TypeName = "money")]
        public decimal T002_ValorDaVenda { get; set; }

        public bool T002_IsAutomacao { get; set; }

        public int T002_CodigoItem { get; set; }

        [Required]
        [StringLength(2)]
        public string T002_ST { get; set; }

        public double T002_AliquotaICMS { get; set; }

        public double T002_LeituraDoEncerrante { get; set; }

        [Required]
        [StringLength(1)]
        public string T002_IAT { get; set; }

        [Required]
        [StringLength(1)]
        public string T002_IPPT { get; set; }

        [StringLength(6)]
        public string T002_Unidade { get; set; }

        public int T002_CCF { get; set; }

        public int T002_GNF { get; set; }

        public bool T002_IsServico { get; set; }

        [StringLength(20)]
        public string T002_TotalizadorParcial { get; set; }

        [Column(TypeName = "money")]
        public decimal T002_ValorAcrescimoNoItem { get; set; }

        [Column(TypeName = "money")]
        public decimal T002_ValorDescontoNoItem { get; set; }

        [Column(TypeName = "money")]
        public decimal T002_ValorTotalDaVenda { get; set; }

        [StringLength(20)]
        public string T002_IDIdentFID { get; set; }

        [StringLength(6)]
        public string T002_IDFuncionario { get; set; }

        [StringLength(3)]
        public string T002_IDTurno { get; set; }

        /// <summary>
        /// Nullable, so a row can exist without an opening date.
        /// </summary>
        public DateTime? T002_DataAbertura { get; set; }

        [StringLength(6)]
        public string T002_IDClienteEspecial { get; set; }

        public bool T002_IsClienteEspecial { get; set; }

        [Column(TypeName = "money")]
        public decimal T002_VUClienteEspecial { get; set; }

        /// <summary>
        /// Three-state flag: null is distinct from false.
        /// </summary>
        public bool? T002_IsCupomComplementar { get; set; }

        /// <summary>
        /// Virtual so a proxy can load the related Impressoras_Fiscais row on demand; it may be
        /// null when that row is not loaded.
        /// </summary>
        public virtual Impressoras_Fiscais Impressoras_Fiscais { get; set; }

    }
}
