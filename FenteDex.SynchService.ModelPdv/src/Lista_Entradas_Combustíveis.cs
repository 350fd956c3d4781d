/*
 * Entity Framework mapping for table Lista Entradas Combustíveis. Each row holds quantity, costs,
 * stock before and after, and many tax bases, rates and amounts, linked to a product and a tank.
 * Rates are mostly double while bases and amounts are decimal, so any calculation that mixes them
 * needs an explicit cast.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Lista Entradas Combustíveis")]
    public partial class Lista_Entradas_Combustíveis
    {
        /// <summary>
        /// This is an identity key assigned by the database on insert. Note it is spelled Codigo,
        /// while Código_Entrada uses the accent.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Codigo { get; set; }
        public int? Código_Entrada { get; set; }
        public double? Qtde { get; set; }
        public double? Percentual_ICMS { get; set; }
        public double? Percentual_IPI { get; set; }
        public double? Percentual_Lucro { get; set; }
        public string Plano_Conta { get; set; }
        /// <summary>
        /// Tanque and IDProduto are plain strings. The Tanques and Produtos navigations further
        /// down have no ForeignKey attribute naming the column that joins them.
        /// </summary>
        public string Tanque { get; set; }
        public double Valor_Frete { get; set; }
        public double Valor_Pago { get; set; }
        public double Valor_Desconto { get; set; }
        public bool? Entrada_Interna { get; set; }
        public string CFOP { get; set; }
        public string Unidade { get; set; }
        public double? Estoque_Inicial { get; set; }
        public double? Estoque_Final { get; set; }
        public double Valor_Custo_Medio_Inicial { get; set; }
        public double Valor_Custo_Medio_Final { get; set; }
        public double Valor_Venda_Inicial { get; set; }
        public double Valor_Venda_Final { get; set; }
        public double Valor_Unitario { get; set; }
        public double Valor_ICMS_Retido { get; set; }
        public double Valor_Seguro { get; set; }
        public double Valor_Outras_Despesas_Acessorias { get; set; }
        public string S017_ID { get; set; }
        public string S018_ID { get; set; }
        /// <summary>
        /// C# has no implicit conversion between double and decimal. So BC_IBS times AL_IBS needs a
        /// cast, for example BC_IBS 100m times (decimal)AL_IBS 0.1 gives 10.0m.
        /// </summary>
        public double AL_IBS { get; set; }
        public decimal BC_IBS { get; set; }
        public decimal VL_IBS { get; set; }
        public double AL_CBS { get; set; }
        public decimal BC_CBS { get; set; }
        public decimal VL_CBS { get; set; }
        public double AL_IS { get; set; }
        public decimal BC_IS { get; set; }
        public decimal VL_IS { get; set; }
        public string CST { get; set; }
        public string Origem { get; set; }
        public double? Custo_Real { get; set; }
        public bool? Almoxarifado { get; set; }
        public decimal BC_ICMS { get; set; }
        public decimal BC_ICMS_Substituicao { get; set; }
        public decimal VL_ICMS { get; set; }
        public decimal VL_IPI { get; set; }
        public decimal AL_ICMS_Substituicao { get; set; }
        public string CST_PIS { get; set; }
        public string CST_COFINS { get; set; }
        public bool Bonificacao { get; set; }
        public decimal VL_PIS { get; set; }
        public decimal VL_COFINS { get; set; }
        public double AL_PIS { get; set; }
        public double AL_COFINS { get; set; }
        public decimal BC_IPI { get; set; }
        public decimal BC_COFINS { get; set; }
        public decimal BC_PIS { get; set; }
        public bool IsGeraFinanceiro { get; set; }
        public bool IsMovimentaEstoque { get; set; }
        public string IDProduto { get; set; }
        /// <summary>
        /// The SN rate is double, but AL_FCP and AL_FCPST below are decimal. Code must follow each
        /// property's own type.
        /// </summary>
        public double AL_ICMS_SN { get; set; }
        public decimal BC_ICMS_SN { get; set; }
        public decimal VL_ICMS_SN { get; set; }
        public bool IsCompraAtivoImobilizado { get; set; }
        public double AL_ICMS_DIF { get; set; }
        public decimal VL_ICMS_DIF { get; set; }
        public decimal BC_ICMS_DIF { get; set; }
        public decimal BC_FCP { get; set; }
        /// <summary>
        /// This is an FCP rate typed decimal, unlike most other rates on this entity.
        /// </summary>
        public decimal AL_FCP { get; set; }
        public decimal VL_FCP { get; set; }
        public decimal BC_FCPST { get; set; }
        public decimal AL_FCPST { get; set; }
        public decimal VL_FCPST { get; set; }
        /// <summary>
        /// This stamp is SynchPS_Stamp. The ModelPortal DBModel subclass names SynchExport_Stamp as
        /// its OtherStampColumn, so this entity carries only the Portal-side column.
        /// </summary>
        public DateTime? SynchPS_Stamp { get; set; }
        public Guid Synch_ID { get; set; }
        /// <summary>
        /// These are virtual so EF6 can lazy-load them through proxies. The related row is fetched
        /// on first access while the context is still open.
        /// </summary>
        public virtual Produtos Produtos { get; set; }
        public virtual Tanques Tanques { get; set; }
    }
}
