/*
 * Entity for the header of an incoming note: supplier, S010 id, dates, series, model, freight
 * mode, tax bases and values, totals, access key, status, full XML and notes. It links to one
 * Fornecedores row and owns its T017_NFeEntradaITEMS items, which start as an empty set. Tax
 * figures use two types, decimal money columns and doubles.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class T016_NFeEntradaCAB
    {
        public T016_NFeEntradaCAB()
        {
            // An empty set lets items be added right after construction without a null check.
            this.T017_NFeEntradaITEMS = new HashSet<T017_NFeEntradaITEMS>();
        }
    
        public int T016_IDNF { get; set; }
    
        [Required]
        [StringLength(6)]
        public string T016_IDFornecedor { get; set; }
    
        public int T016_cNF { get; set; }
    
        [Required]
        [StringLength(6)]
        public string S010_Id { get; set; }
    
        public System.DateTime T016_Emissao { get; set; }
    
        public System.DateTime T016_Saida { get; set; }
    
        [Required]
        [StringLength(3)]
        public string T016_Serie { get; set; }
    
        [Required]
        [StringLength(2)]
        public string T016_Modelo { get; set; }
    
        public int T016_modFrete { get; set; }

        /// <summary>
        /// These tax bases and values are decimal money columns, while the totals below are double,
        /// so arithmetic across the two groups needs an explicit cast.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal T016_BC_IBS { get; set; }

        [Column(TypeName = "money")]
        public decimal T016_VL_IBS { get; set; }

        [Column(TypeName = "money")]
        public decimal T016_BC_CBS { get; set; }

        [Column(TypeName = "money")]
        public decimal T016_VL_CBS { get; set; }

        [Column(TypeName = "money")]
        public decimal T016_BC_IS { get; set; }

        [Column(TypeName = "money")]
        public decimal T016_VL_IS { get; set; }

        public double T016_vBaseICMS { get; set; }
    
        public double T016_vICMS { get; set; }
    
        public double T016_vBaseICMSST { get; set; }
    
        public double T016_vICMSST { get; set; }
    
        public double T016_vDesconto { get; set; }
    
        public double T016_vFrete { get; set; }
    
        public double T016_vIPI { get; set; }
    
        public double T016_vII { get; set; }
    
        public double T016_vPIS { get; set; }
    
        public double T016_vCOFINS { get; set; }
    
        public double T016_vProduto { get; set; }
    
        public double T016_vOutros { get; set; }
    
        public double T016_vSeguro { get; set; }
    
        public double T016_vTotalNF { get; set; }
    
        /// <summary>
        /// Required and at most 44 characters; a null, empty or longer key fails validation.
        /// </summary>
        [Required]
        [StringLength(44)]
        public string T016_ChaveAcesso { get; set; }
    
        /// <summary>
        /// Status stored as a short, so any value assigned must fit in 16 bits.
        /// </summary>
        public short T016_Situacao { get; set; }
    
        /// <summary>
        /// Required text stored in an xml column; the database may reject text that is not
        /// well-formed.
        /// </summary>
        [Column(TypeName = "xml")]
        [Required]
        public string T016_XML { get; set; }

        /// <summary>
        /// The note number is kept as text of up to 9 characters, while T016_cNF is an int.
        /// </summary>
        [Required]
        [StringLength(9)]
        public string T016_nNF { get; set; }

        public string T016_infCpl { get; set; }

        public string T016_infFisco { get; set; }

        public int T016_finNFe { get; set; }

        /// <summary>
        /// Optional, at most 15 characters.
        /// </summary>
        [StringLength(15)]
        public string T016_NSU { get; set; }

        /// <summary>
        /// A further pair of decimal money columns, separate from the double ICMS fields above.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal T016_BC_ICMS_SN { get; set; }

        [Column(TypeName = "money")]
        public decimal T016_VL_ICMS_SN { get; set; }

        public virtual Fornecedores Fornecedores { get; set; }

        public virtual ICollection<T017_NFeEntradaITEMS> T017_NFeEntradaITEMS { get; set; }
    }
}
