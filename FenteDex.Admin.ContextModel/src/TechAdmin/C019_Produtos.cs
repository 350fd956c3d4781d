/*
 * Entity for a product row, shaped by C019Configuration; the virtual navigation lets Entity
 * Framework lazy-load the linked C018_UnidadeMedida when proxies are enabled.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C019_Produtos
    {
        public int C018_ID { get; set; }
        public string C019_CodigoBarra { get; set; }
        public string C019_Descricao { get; set; }
        public int C019_ID { get; set; }
        public bool C019_IsDesativado { get; set; }
        public decimal C019_ValorVenda { get; set; }

        public virtual C018_UnidadeMedida C018_UnidadeMedida { get; set; }
        /// <summary>
        /// Returns null when no description has been set.
        /// </summary>
        public override string ToString() => C019_Descricao;
    }
}
