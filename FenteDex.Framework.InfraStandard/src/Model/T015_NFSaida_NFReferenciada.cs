/*
 * Entity for a document referenced by a note: CPFCNPJ, model, number, series, UF, access key and
 * optional transport fields. It links to one NotasFiscais_Movimentos row and optionally to
 * T044_CT_Passagem and T048_CT_DocumentosAnterior. It owns T046_CT_ProdutosPerigosos and
 * T049_CT_Unidades collections, which the constructor sets to empty sets.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class T015_NFSaida_NFReferenciada
    {
        public T015_NFSaida_NFReferenciada()
        {
            // Empty sets let callers add child rows right after construction without null checks.
            this.T046_CT_ProdutosPerigosos = new HashSet<T046_CT_ProdutosPerigosos>();
            this.T049_CT_Unidades = new HashSet<T049_CT_Unidades>();
        }
    
        public int T015_ID { get; set; }
    
        public int IDNF { get; set; }
    
        /// <summary>
        /// Required string fields here reject null, empty or whitespace values; this one allows at
        /// most 18 characters.
        /// </summary>
        [Required]
        [StringLength(18)]
        public string T015_CPFCNPJ { get; set; }
    
        public System.DateTime T015_DataDeEmissao { get; set; }
    
        [Required]
        [StringLength(100)]
        public string T015_Modelo { get; set; }
    
        public int T015_Numero { get; set; }
    
        [Required]
        [StringLength(3)]
        public string T015_Serie { get; set; }
    
        [Required]
        [StringLength(2)]
        public string T015_UF { get; set; }

        /// <summary>
        /// Optional, and capped at 44 characters, unlike the required fields above.
        /// </summary>
        [StringLength(44)]
        public string T015_ChaveAcesso { get; set; }

        public bool T015_IsEstornado { get; set; }

        [StringLength(100)]
        public string T015_TipoDoc { get; set; }

        [StringLength(15)]
        public string T015_SubSerie { get; set; }

        [StringLength(10)]
        public string T015_PinSuframa { get; set; }

        [StringLength(100)]
        public string T015_Outro { get; set; }

        [StringLength(100)]
        public string T015_TipoTransporte { get; set; }

        public DateTime? T015_DataPrevista { get; set; }

        /// <summary>
        /// Nullable double; null means no value, not zero.
        /// </summary>
        public double? T015_Valor { get; set; }

        /// <summary>
        /// Both ids are nullable, so a row may have neither of them set.
        /// </summary>
        public int? T048_ID { get; set; }

        public int? T044_ID { get; set; }

        public virtual NotasFiscais_Movimentos NotasFiscais_Movimentos { get; set; }

        public virtual T044_CT_Passagem T044_CT_Passagem { get; set; }

        public virtual T048_CT_DocumentosAnterior T048_CT_DocumentosAnterior { get; set; }

        public virtual ICollection<T046_CT_ProdutosPerigosos> T046_CT_ProdutosPerigosos { get; set; }

        public virtual ICollection<T049_CT_Unidades> T049_CT_Unidades { get; set; }
    }
}
