/*
 * Entity record for a product row: identifying codes, descriptive text, stock quantities, cost and
 * sale values, tax codes and rates, bonus settings, barcode-scale options and sync stamps. It also
 * holds references to lookup rows and collections of dependent rows. The constructor prepares ten
 * collections, and the data annotations set the length and required rules that validation
 * enforces. Many fields are nullable, so null means "not set" and stays distinct from zero or
 * false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class Produtos
    {
        public Produtos()
        {
            // Every ICollection property below gets an empty HashSet here, so a new product can
            // take related rows at once. The single-row navigations stay null until they are
            // assigned or loaded.
            this.Clientes_Valores_Personalizados = new HashSet<Clientes_Valores_Personalizados>();
            this.Lista_Entradas_Combustiveis = new HashSet<Lista_Entradas_Combustiveis>();
            this.Lista_Entradas_Produtos = new HashSet<Lista_Entradas_Produtos>();
            this.L021_MC_Leituras = new HashSet<L021_MC_Leituras>();
            this.L022_MC_Tanques = new HashSet<L022_MC_Tanques>();
            this.L035_PersonalizacaoDePrecoNoBico = new HashSet<L035_PersonalizacaoDePrecoNoBico>();
            this.S013_Produtos_ControleDeAlteracoes = new HashSet<S013_Produtos_ControleDeAlteracoes>();
            this.Saldo_em_Estoque_Produtos = new HashSet<Saldo_em_Estoque_Produtos>();
            this.R001_ProdutosComercializados_CFOP = new HashSet<R001_ProdutosComercializados_CFOP>();
            this.Tanques = new HashSet<Tanques>();
        }

        /// <summary>
        /// Holds up to 14 characters, the same limit as IDProduto in
        /// R001_ProdutosComercializados_CFOP, which refers back to this class through its Produtos
        /// navigation.
        /// </summary>
        [StringLength(14)]
        public string Codigo { get; set; }
        /// <summary>
        /// Nullable double, so null and 0 are different states. Code reading it needs a fallback
        /// such as GetValueOrDefault.
        /// </summary>
        public double? Alíquota { get; set; }
        /// <summary>
        /// Mapped to the ntext column type and given no StringLength, so the text has no length cap
        /// here.
        /// </summary>
        [Column(TypeName = "ntext")]
        public string Aplicação { get; set; }
        public bool? Composto { get; set; }
        public DateTime? Data_Última_Entrada { get; set; }
        public DateTime? Data_Última_Venda { get; set; }
        public bool? Decimais { get; set; }
        public bool? Desconto { get; set; }
        [StringLength(60)]
        public string Descrição { get; set; }
        public int? Grupo { get; set; }
        [StringLength(1)]
        public string Impressão { get; set; }
        [StringLength(60)]
        public string OBS { get; set; }
        public double? Percentual_Desconto { get; set; }
        public double? Qtde_Atual { get; set; }
        public double? Qtde_Máxima { get; set; }
        public double? Qtde_Mínima { get; set; }
        public double? Qtde_Vendida { get; set; }
        public bool? Serviço { get; set; }
        [StringLength(2)]
        public string Situação_Tributária { get; set; }
        public int? SubGrupo { get; set; }
        [StringLength(6)]
        public string Unidade { get; set; }
        public double? Valor_Custo { get; set; }
        public double? Valor_Custo_Médio { get; set; }
        /// <summary>
        /// Valor_Venda is a money-mapped decimal, while Valor_Custo and Valor_Custo_Médio are
        /// doubles. Arithmetic between them needs an explicit cast: for example, a decimal 10.50
        /// minus a double 7.2 does not compile until one side is converted.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? Valor_Venda { get; set; }
        public double? Venda_Média_Trimestral { get; set; }
        [StringLength(6)]
        public string Grupo_Ticket_Card_Smart { get; set; }
        public bool? Arquivo_Morto { get; set; }
        public int? QtdeMaximaPorItemECF { get; set; }
        public double? Qtde_Almoxarifado { get; set; }
        public double? QtdeFixaPrateleira { get; set; }
        public bool IsSomenteDeUsoInterno { get; set; }
        /// <summary>
        /// Required together with StringLength(1): an empty string fails Required, so a valid value
        /// is exactly one character. IPPT, TipoTributacao_PISCOFINS and BonificacaoBrinde_Tipo
        /// follow the same rule.
        /// </summary>
        [Required, StringLength(1)]
        public string IAT { get; set; }
        [Required, StringLength(1)]
        public string IPPT { get; set; }
        /// <summary>
        /// Required two-character codes: an empty string fails, so a valid value holds one or two
        /// characters. The entrada and saída pairs for CST, PISCOFINS and COFINS are separate
        /// columns and can differ.
        /// </summary>
        [Required, StringLength(2)]
        public string CST_Entrada { get; set; }
        [Required, StringLength(2)]
        public string CST_Saida { get; set; }
        [Required, StringLength(1)]
        public string TipoTributacao_PISCOFINS { get; set; }
        public int OrigemDaCompra { get; set; }
        public double MargemDeLucro { get; set; }
        public bool IsCombustivel { get; set; }
        [Required, StringLength(2)]
        public string PISCOFINS_CST_Entrada { get; set; }
        [Required, StringLength(2)]
        public string PISCOFINS_CST_Saida { get; set; }
        [Required, StringLength(2)]
        public string TipoDeItemParaSPEDFISCAL { get; set; }
        /// <summary>
        /// Not nullable, unlike Valor_Venda, so a product that never sets it stores 0 rather than
        /// null.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorDePauta { get; set; }
        public double TaxaDoICMSDePauta { get; set; }
        /// <summary>
        /// AllowEmptyStrings lets an empty string pass while null still fails. A product with no
        /// NCM must therefore store "" rather than null; CodigoDeBarra and CEST work the same way.
        /// </summary>
        [Required(AllowEmptyStrings = true), StringLength(8)]
        public string NCM { get; set; }
        [Required, StringLength(1)]
        public string BonificacaoBrinde_Tipo { get; set; }
        public int BonificacaoBrinde_Qtde { get; set; }
        public int BonificacaoBrinde_Pontos { get; set; }
        public bool BonificacaoBrinde_IsPermitir { get; set; }
        /// <summary>
        /// These optional string keys pair with the S017_CST_IBSCBS and S018_CT_IBSCBS navigations
        /// below, one key for entrada and one for saída. A null key leaves the matching navigation
        /// null.
        /// </summary>
        [StringLength(3)]
        public string S017_ID_Entrada { get; set; }
        [StringLength(3)]
        public string S017_ID_Saida { get; set; }
        [StringLength(10)]
        public string S018_ID_Entrada { get; set; }
        [StringLength(10)]
        public string S018_ID_Saida { get; set; }
        public double AL_IBS { get; set; }
        public double AL_CBS { get; set; }
        public double AL_IS { get; set; }
        [Required, StringLength(2)]
        public string COFINS_CST_Entrada { get; set; }
        [Required, StringLength(2)]
        public string COFINS_CST_Saida { get; set; }
        /// <summary>
        /// Nullable keys for the two navigations that share the C009_TabelasEFD_PISCOFINS type.
        /// Because that type repeats, each key must be tied to its own navigation in the mapping.
        /// </summary>
        public int? C009_ID_PIS { get; set; }
        public int? C009_ID_COFINS { get; set; }
        [Required(AllowEmptyStrings = true), StringLength(14)]
        public string CodigoDeBarra { get; set; }
        public int BalancaCB_CasasDecimais { get; set; }
        public bool IsBalancaCB_Qtde { get; set; }
        public bool IsBalancaCB_Valor { get; set; }
        [StringLength(9)]
        public string IDANP { get; set; }
        /// <summary>
        /// The database fills this value on insert. A new instance therefore holds 0 until it has
        /// been saved and the generated value is read back.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public bool IsPermitirAlterarPVEmEntradaNF { get; set; }
        [Required(AllowEmptyStrings = true), StringLength(7)]
        public string CEST { get; set; }
        public int Codigo_PlacarEletronico { get; set; }
        public bool IsOcultarLMC { get; set; }
        public bool IsForcaVendaCodigoBarra { get; set; }
        [StringLength(6)]
        public string UnidadeTributada { get; set; }
        public double? UnidadeTributada_Equivale { get; set; }
        public bool IsConverterParaUnidadeTributavelVendaPorDFe { get; set; }
        public DateTime? DataApp_Stamp { get; set; }
        [StringLength(15)]
        public string CodBenefFiscal { get; set; }
        public DateTime? SynchPS_Stamp { get; set; }
        public Guid Synch_ID { get; set; }

        public virtual C003_UnidadesDeMedida C003_UnidadesDeMedida { get; set; }
        public virtual C009_TabelasEFD_PISCOFINS C009_TabelasEFD_PIS { get; set; }
        public virtual C009_TabelasEFD_PISCOFINS C009_TabelasEFD_COFINS { get; set; }
        public virtual Grupos Grupos { get; set; }
        public virtual SubGrupos SubGrupos { get; set; }
        public virtual S017_CST_IBSCBS S017_CST_IBSCBS_Entrada { get; set; }
        public virtual S017_CST_IBSCBS S017_CST_IBSCBS_Saida { get; set; }
        public virtual S018_CT_IBSCBS S018_CT_IBSCBS_Entrada { get; set; }
        public virtual S018_CT_IBSCBS S018_CT_IBSCBS_Saida { get; set; }
        public virtual ICollection<Clientes_Valores_Personalizados> Clientes_Valores_Personalizados { get; set; }
        public virtual ICollection<Lista_Entradas_Combustiveis> Lista_Entradas_Combustiveis { get; set; }
        public virtual ICollection<Lista_Entradas_Produtos> Lista_Entradas_Produtos { get; set; }
        public virtual ICollection<L021_MC_Leituras> L021_MC_Leituras { get; set; }
        public virtual ICollection<L022_MC_Tanques> L022_MC_Tanques { get; set; }
        public virtual ICollection<L035_PersonalizacaoDePrecoNoBico> L035_PersonalizacaoDePrecoNoBico { get; set; }
        public virtual ICollection<R001_ProdutosComercializados_CFOP> R001_ProdutosComercializados_CFOP { get; set; }
        public virtual ICollection<S013_Produtos_ControleDeAlteracoes> S013_Produtos_ControleDeAlteracoes { get; set; }
        public virtual ICollection<Saldo_em_Estoque_Produtos> Saldo_em_Estoque_Produtos { get; set; }
        public virtual ICollection<Tanques> Tanques { get; set; }
    }
}
