namespace FenteDex.DatabaseConversion.Model
{
    /// <summary>
    /// Gives a product its CFOP for sales inside (R001_IsDentroUF) or outside the state.
    /// </summary>
    public class R001_ProdutosComercializados_CFOP
    {
        public int R001_ID { get; set; }
        public string IDProduto { get; set; }
        public bool R001_IsDentroUF { get; set; }
        public string S010_ID { get; set; }

        public virtual Produtos Produtos { get; set; }
        public virtual S010_CFOP S010_CFOP { get; set; }
    }
}
