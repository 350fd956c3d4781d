/*
 * Entity for a registration record keyed by the pair C007_CPFCNPJ and C007_IE. It holds names, two
 * dates, a status flag, CNAE text and an address split into separate fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.Cargas
{
    public class C007_ConsCad_Clientes
    {
        /// <summary>
        /// Composite key. Column Order fixes the key sequence, C007_CPFCNPJ first and C007_IE
        /// second, and Find must receive key values in that order.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [StringLength(18)]
        public string C007_CPFCNPJ { get; set; }

        [Key]
        [Column(Order = 1)]
        [StringLength(25)]
        public string C007_IE { get; set; }
        /// <summary>
        /// AllowEmptyStrings = true lets validation accept an empty string while still rejecting
        /// null, so an unknown value here and in the address fields must be empty text.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [StringLength(2)]
        public string C007_UFIE { get; set; }

        /// <summary>
        /// A non-nullable DateTime is always written; one that was never set holds
        /// DateTime.MinValue.
        /// </summary>
        public DateTime C007_DataAtualizacao { get; set; }

        [Required]
        [StringLength(200)]
        public string C007_NomeRazaoSocial { get; set; }

        /// <summary>
        /// Optional, unlike C007_NomeRazaoSocial above it.
        /// </summary>
        [StringLength(200)]
        public string C007_NomeFantasia { get; set; }

        public DateTime C007_DataCadastramentoSintegra { get; set; }

        public bool C007_SituacaoCadastral { get; set; }

        [StringLength(500)]
        public string C007_CNAEFiscal { get; set; }

        [Required(AllowEmptyStrings = true)]
        [StringLength(200)]
        public string C007_End_Logradouro { get; set; }

        [Required(AllowEmptyStrings = true)]
        [StringLength(20)]
        public string C007_End_Numero { get; set; }

        [Required(AllowEmptyStrings = true)]
        [StringLength(100)]
        public string C007_End_Complemento { get; set; }

        [Required(AllowEmptyStrings = true)]
        [StringLength(100)]
        public string C007_End_Bairro { get; set; }

        [Required(AllowEmptyStrings = true)]
        [StringLength(10)]
        public string C007_End_CEP { get; set; }

        [Required(AllowEmptyStrings = true)]
        [StringLength(100)]
        public string C007_End_Cidade { get; set; }

        [Required(AllowEmptyStrings = true)]
        [StringLength(2)]
        public string C007_End_UF { get; set; }
    }
}
