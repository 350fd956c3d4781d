/*
 * Holds one row of the destinadas table as a plain property bag with validation attributes, and no
 * code in the class computes or checks values. Required plus StringLength on a text field means
 * validation fails for null, for empty, and for values over the limit: a 45-character T033_chNFe,
 * for example, breaks its 44 limit.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Tabela de NFe Destinadas
    /// </summary>
    public class T033_NFeDestinadas
    {
        public int T033_ID { get; set; }

        public long T033_NSU { get; set; }

        [Required]
        [StringLength(44)]
        public string T033_chNFe { get; set; }

        [Required]
        [StringLength(14)]
        public string T033_CNPJ { get; set; }

        [Required]
        [StringLength(255)]
        public string T033_xNome { get; set; }

        [Required]
        [StringLength(14)]
        public string T033_IE { get; set; }

        public DateTime T033_dEmi { get; set; }

        public short T033_tpNF { get; set; }

        public double T033_vNF { get; set; }

        public DateTime T033_dhRecbto { get; set; }

        /// <summary>
        /// Situação da Nfe
        /// </summary>
        public short T033_cSitNFe { get; set; }

        /// <summary>
        /// 0=Sem Manifestação, 1=Confirmada, 2=Desconhecida, 3=Operação não realizada
        /// </summary>
        public short T033_cSitConf { get; set; }

        /// <summary>
        /// Mapped to an xml-typed column, and because it is also Required, an empty string fails
        /// validation here.
        /// </summary>
        [Column(TypeName = "xml")]
        [Required]
        public string T033_resNFe { get; set; }

        public bool T033_IsRemovido { get; set; }

        [StringLength(50)]
        public string T033_Schema { get; set; }

    }
}
