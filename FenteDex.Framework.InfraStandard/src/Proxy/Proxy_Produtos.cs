/*
 * Product record with no logic. Nullable stock figures and flags keep unknown apart from zero or
 * false, while QtdeEstoqueAtual defaults to 0 and price is a decimal.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Produtos
    {
        #region Propriedades
        public string Codigo { get; set; }
        public string CodigoDeBarra { get; set; }
        public bool? Decimais { get; set; }
        public string Descrição { get; set; }
        public string Descricao_Grupo { get; set; }
        public string Descricao_SubGrupo { get; set; }
        public bool IsForcaVendaCodigoBarra { get; set; }
        public int? Grupo { get; set; }
        /// <summary>
        /// Both QtdeEstoqueAtual and the nullable Qtde_Atual exist, and nothing here ties one to
        /// the other.
        /// </summary>
        public double QtdeEstoqueAtual { get; set; }
        public double? Qtde_Atual { get; set; }
        public double? Qtde_Vendida { get; set; }
        public string Unidade { get; set; }
        public decimal Valor { get; set; }
        #endregion
    }
}
