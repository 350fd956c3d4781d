/*
 * Defines one coded row with a required key of up to ten characters, a required three-character
 * S017_ID, descriptive texts, an optional validity window, two decimal percentages and a long list
 * of boolean flags. Seven virtual collections, two of them of type Produtos under different names,
 * link the row to other model types. The constructor gives each collection an empty HashSet, so a
 * new instance exposes none as null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S018_CT_IBSCBS
    {
        /// <summary>
        /// The key allows up to ten characters, and Required rejects null, empty and
        /// whitespace-only values.
        /// </summary>
        [Required]
        [StringLength(10)]
        public string S018_ID { get; set; }

        /// <summary>
        /// This field has the same three-character limit as the key of S017_CST_IBSCBS.
        /// </summary>
        [Required]
        [StringLength(3)]
        public string S017_ID { get; set; }

        [Required]
        [StringLength(1500)]
        public string S018_Descricao { get; set; }

        /// <summary>
        /// Both validity dates are nullable, so either bound can be left empty, and null means no
        /// date is set.
        /// </summary>
        public DateTime? S018_DtFimVigencia { get; set; }

        public DateTime? S018_DtInicioVigencia { get; set; }

        [Required]
        [StringLength(50)]
        public string S018_LeiComplementar { get; set; }

        [Required]
        public bool S018_IsIndCreditoPresumido { get; set; }

        [Required]
        public bool S018_IsIndMonofasico { get; set; }

        [Required]
        public bool S018_IsIndMonofasicoDiferimento { get; set; }

        [Required]
        public bool S018_IsIndMonofasicoRetencao { get; set; }

        [Required]
        public bool S018_IsIndMonofasicoRetido { get; set; }

        [Required]
        public bool S018_IsIndTributacaoRegular { get; set; }

        [Required]
        [StringLength(200)]
        public string S018_Nome { get; set; }

        /// <summary>
        /// These are decimal values, so a figure such as 0.6 is stored exactly. Required does not
        /// change validation on a non-nullable decimal, and an unset value reads as 0.
        /// </summary>
        [Required]
        public decimal S018_PercentualReducaoCBS { get; set; }

        [Required]
        public decimal S018_PercentualReducaoIBS { get; set; }

        [Required]
        [StringLength(2000)]
        public string S018_Redacao { get; set; }

        [Required]
        [StringLength(50)]
        public string S018_TipoDeAliquota { get; set; }

        [Required]
        public bool S018_IsIndEstornoCredito { get; set; }

        /// <summary>
        /// These flags keep the S017_ prefix in this class, and code has to use them by these exact
        /// names.
        /// </summary>
        [Required]
        public bool S017_IsIndNFeABI { get; set; }

        [Required]
        public bool S017_IsIndNFe { get; set; }

        [Required]
        public bool S017_IsIndNFCe { get; set; }

        [Required]
        public bool S017_IsIndCTe { get; set; }

        [Required]
        public bool S017_IsIndCTeOS { get; set; }

        [Required]
        public bool S017_IsIndBPe { get; set; }

        [Required]
        public bool S017_IsIndBPeTA { get; set; }

        [Required]
        public bool S017_IsIndBPeTM { get; set; }

        [Required]
        public bool S017_IsIndNF3e { get; set; }

        [Required]
        public bool S017_IsIndNFSe { get; set; }

        [Required]
        public bool S017_IsIndNFSeVia { get; set; }

        [Required]
        public bool S017_IsIndNFCom { get; set; }

        [Required]
        public bool S018_IsIndNFAg { get; set; }

        [Required]
        public bool S018_IsIndNFGas { get; set; }

        [Required]
        public bool S018_IsIndDERE { get; set; }

        public virtual ICollection<Lista_Entradas_Combustiveis> Lista_Entradas_Combustiveis { get; set; }
        public virtual ICollection<Lista_Entradas_Produtos> Lista_Entradas_Produtos { get; set; }
        public virtual ICollection<Movimentacoes_em_Vendas> Movimentacoes_em_Vendas { get; set; }
        /// <summary>
        /// Produtos_Entrada and Produtos_Saida hold the same element type but are independent sets.
        /// </summary>
        public virtual ICollection<Produtos> Produtos_Entrada { get; set; }
        public virtual ICollection<Produtos> Produtos_Saida { get; set; }
        public virtual ICollection<T017_NFeEntradaITEMS> T017_NFeEntradaITEMS { get; set; }
        public virtual ICollection<T023_CTe> T023_CTe { get; set; }

        /// <summary>
        /// Filling every collection here keeps a newly created row free of null collections.
        /// </summary>
        public S018_CT_IBSCBS()
        {
            this.Lista_Entradas_Combustiveis = new HashSet<Lista_Entradas_Combustiveis>();
            this.Lista_Entradas_Produtos = new HashSet<Lista_Entradas_Produtos>();
            this.Movimentacoes_em_Vendas = new HashSet<Movimentacoes_em_Vendas>();
            Produtos_Entrada = new HashSet<Produtos>();
            Produtos_Saida = new HashSet<Produtos>();
            this.T017_NFeEntradaITEMS = new HashSet<T017_NFeEntradaITEMS>();
            this.T023_CTe = new HashSet<T023_CTe>();
        }
    }
}
