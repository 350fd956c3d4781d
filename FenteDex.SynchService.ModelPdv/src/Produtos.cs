/*
 * Maps one row of the Produtos table for Entity Framework. The key is the string Código, and a
 * separate database-generated ID sits beside it. Each row carries stock quantities, prices, tax
 * codes and rates, balance and barcode settings, and synch stamps. Reference navigations lead to
 * units, EFD tables, groups and subgroups, and collection navigations lead to composite products,
 * unit conversions and CFOP rows. The class has no behaviour. Its non-nullable value columns must
 * hold data in every row, while its nullable ones load NULL as null.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Produtos")]
    public partial class Produtos
    {
        /// <summary>
        /// String key with no generation option, so the caller sets it before insert. Two tracked
        /// rows with the same Código make the save fail.
        /// </summary>
        [Key] public string Código { get; set; }
        /// <summary>
        /// Alíquota, the Qtde_* quantities and Valor_Custo are double?, while Valor_Venda is
        /// decimal?. Comparing or subtracting them needs an explicit cast, for example
        /// (decimal)Valor_Custo.Value.
        /// </summary>
        public double? Alíquota { get; set; }
        public string Aplicação { get; set; }
        public bool? Composto { get; set; }
        public DateTime? Data_Última_Entrada { get; set; }
        public DateTime? Data_Última_Venda { get; set; }
        public bool? Decimais { get; set; }
        public bool? Desconto { get; set; }
        public string Descrição { get; set; }
        public int? Grupo { get; set; }
        public string Impressão { get; set; }
        public string OBS { get; set; }
        public double? Percentual_Desconto { get; set; }
        public double? Qtde_Atual { get; set; }
        public double? Qtde_Máxima { get; set; }
        public double? Qtde_Mínima { get; set; }
        public double? Qtde_Vendida { get; set; }
        public bool? Serviço { get; set; }
        public string Situação_Tributária { get; set; }
        public int? SubGrupo { get; set; }
        public string Unidade { get; set; }
        public double? Valor_Custo { get; set; }
        public double? Valor_Custo_Médio { get; set; }
        public decimal? Valor_Venda { get; set; }
        public double? Venda_Média_Trimestral { get; set; }
        public string Grupo_Ticket_Card_Smart { get; set; }
        public bool? Arquivo_Morto { get; set; }
        public int? QtdeMaximaPorItemECF { get; set; }
        public double? Qtde_Almoxarifado { get; set; }
        public double? QtdeFixaPrateleira { get; set; }
        public bool IsSomenteDeUsoInterno { get; set; }
        public string IAT { get; set; }
        public string IPPT { get; set; }
        public string CST_Entrada { get; set; }
        public string CST_Saida { get; set; }
        public string TipoTributacao_PISCOFINS { get; set; }
        /// <summary>
        /// OrigemDaCompra, MargemDeLucro, IsCombustivel and the other non-nullable columns that
        /// follow save as 0 or false when unset, and they fail to load from NULL.
        /// </summary>
        public int OrigemDaCompra { get; set; }
        public double MargemDeLucro { get; set; }
        public bool IsCombustivel { get; set; }
        public string PISCOFINS_CST_Entrada { get; set; }
        public string PISCOFINS_CST_Saida { get; set; }
        public string TipoDeItemParaSPEDFISCAL { get; set; }
        public decimal ValorDePauta { get; set; }
        public double TaxaDoICMSDePauta { get; set; }
        public string NCM { get; set; }
        public string BonificacaoBrinde_Tipo { get; set; }
        public int BonificacaoBrinde_Qtde { get; set; }
        public int BonificacaoBrinde_Pontos { get; set; }
        public bool BonificacaoBrinde_IsPermitir { get; set; }
        public string S017_ID_Entrada { get; set; }
        public string S017_ID_Saida { get; set; }
        public string S018_ID_Entrada { get; set; }
        public string S018_ID_Saida { get; set; }
        public double AL_IBS { get; set; }
        public double AL_CBS { get; set; }
        public double AL_IS { get; set; }
        public string COFINS_CST_Entrada { get; set; }
        public string COFINS_CST_Saida { get; set; }
        public int? C009_ID_PIS { get; set; }
        public int? C009_ID_COFINS { get; set; }
        public string CodigoDeBarra { get; set; }
        public int BalancaCB_CasasDecimais { get; set; }
        public bool IsBalancaCB_Qtde { get; set; }
        public bool IsBalancaCB_Valor { get; set; }
        public string IDANP { get; set; }
        /// <summary>
        /// Identity but not the key. The database fills ID on insert and Entity Framework reads it
        /// back, while the entity itself is identified by the string Código.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int ID { get; set; }
        public bool IsPermitirAlterarPVEmEntradaNF { get; set; }
        public string CEST { get; set; }
        public int Codigo_PlacarEletronico { get; set; }
        public bool IsOcultarLMC { get; set; }
        public bool IsForcaVendaCodigoBarra { get; set; }
        public string UnidadeTributada { get; set; }
        public double? UnidadeTributada_Equivale { get; set; }
        public bool IsConverterParaUnidadeTributavelVendaPorDFe { get; set; }
        public DateTime? DataApp_Stamp { get; set; }
        public string CodBenefFiscal { get; set; }
        public DateTime? SynchPS_Stamp { get; set; }
        public Guid Synch_ID { get; set; }
        /// <summary>
        /// Virtual reference navigations. No attribute on this class ties the two
        /// C009_TabelasEFD_PISCOFINS properties to C009_ID_PIS or C009_ID_COFINS, or ties
        /// C003_UnidadesDeMedida to a column.
        /// </summary>
        public virtual C003_UnidadesDeMedida C003_UnidadesDeMedida { get; set; }
        public virtual C009_TabelasEFD_PISCOFINS C009_TabelasEFD_PISCOFINS { get; set; }
        public virtual C009_TabelasEFD_PISCOFINS C009_TabelasEFD_PISCOFINS1 { get; set; }
        /// <summary>
        /// A collection navigation typed ICollection; this class body does not instantiate it.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<C010_Produtos_TabelaDePara_UnidadesDeMedida> C010_Produtos_TabelaDePara_UnidadesDeMedida { get; set; }
        /// <summary>
        /// The Grupos navigation and the int? Grupo column are separate properties, and no
        /// attribute here links them.
        /// </summary>
        public virtual Grupos Grupos { get; set; }
        public virtual System.Collections.Generic.ICollection<ProdutosCompostos> ProdutosCompostos { get; set; }
        public virtual System.Collections.Generic.ICollection<R001_ProdutosComercializados_CFOP> R001_ProdutosComercializados_CFOP { get; set; }
        public virtual SubGrupos SubGrupos { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        /// <summary>
        /// A bool?, so Comissão can be true, false or null. A test written as == true treats null
        /// as false.
        /// </summary>
        public bool? Comissão { get; set; }
    }
}
