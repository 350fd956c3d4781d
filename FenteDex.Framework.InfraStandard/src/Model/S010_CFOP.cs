/*
 * Defines one row of a coded table: a key of at most six characters, a required description and
 * application text, one-character type and origin codes, a set of boolean flags, and an optional
 * parent key limited to the same six characters. Six virtual collections link the row to lists of
 * six other model types. The constructor fills each collection with an empty HashSet, so a new
 * instance can have items added without a null check. The attributes only set limits that a
 * validator enforces; the class itself checks nothing.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S010_CFOP
    {
        /// <summary>
        /// Only a length limit is set here, not Required, so a null key passes validation while a
        /// seven-character key fails it.
        /// </summary>
        [StringLength(6)]
        public string S010_ID { get; set; }

        [Required]
        [StringLength(400)]
        public string S010_Descricao { get; set; }

        [Required]
        [StringLength(800)]
        public string S010_Aplicacao { get; set; }

        /// <summary>
        /// With Required and StringLength(1) together, exactly one character passes: an empty or
        /// whitespace-only string fails Required, and "AB" fails the length check.
        /// </summary>
        [Required]
        [StringLength(1)]
        public string S010_Tipo { get; set; }

        [Required]
        [StringLength(1)]
        public string S010_Origem { get; set; }

        public bool S010_IsPodeUtilizar { get; set; }

        /// <summary>
        /// This key has the same six-character limit as S010_ID and is not Required, so null passes
        /// validation.
        /// </summary>
        [StringLength(6)]
        public string S010_CFOP_Pai { get; set; }

        public bool S010_IsSistema { get; set; }

        public bool S010_IsNaoGerarCreditoICMS { get; set; }

        public bool S010_IsNaoGerarCreditoPISCOFINS { get; set; }

        public bool S010_IsPermitirGerarDespesaNFAvulsa { get; set; }

        public bool S010_IsExigeL101NFe { get; set; }

        public bool S010_IsPermitidoParaNFCe { get; set; }

        public bool S010_IsExigeTransportador { get; set; }

        public bool S010_IsDevolucaoOuRetorno { get; set; }

        public bool S010_IsVenda { get; set; }

        public bool S010_IsItensIgualCabecalho { get; set; }


        /// <summary>
        /// These are virtual, so a derived type can override their getters.
        /// </summary>
        public virtual ICollection<Lista_Entradas_Combustiveis> Lista_Entradas_Combustiveis { get; set; }
        public virtual ICollection<Lista_Entradas_Produtos> Lista_Entradas_Produtos { get; set; }
        public virtual ICollection<Movimentacoes_em_Vendas> Movimentacoes_em_Vendas { get; set; }
        public virtual ICollection<NotasFiscais_Movimentos> NotasFiscais_Movimentos { get; set; }
        public virtual ICollection<R001_ProdutosComercializados_CFOP> R001_ProdutosComercializados_CFOP { get; set; }
        public virtual ICollection<T006_CupomNominalPorMovimento> T006_CupomNominalPorMovimento { get; set; }

        /// <summary>
        /// Because every collection starts as an empty set, a fresh instance never exposes a null
        /// collection; assigning a new collection later replaces the set.
        /// </summary>
        public S010_CFOP()
        {
            this.Lista_Entradas_Combustiveis = new HashSet<Lista_Entradas_Combustiveis>();
            this.Lista_Entradas_Produtos = new HashSet<Lista_Entradas_Produtos>();
            this.Movimentacoes_em_Vendas = new HashSet<Movimentacoes_em_Vendas>();
            this.NotasFiscais_Movimentos = new HashSet<NotasFiscais_Movimentos>();
            this.R001_ProdutosComercializados_CFOP = new HashSet<R001_ProdutosComercializados_CFOP>();
            this.T006_CupomNominalPorMovimento = new HashSet<T006_CupomNominalPorMovimento>();
        }
    }
}
