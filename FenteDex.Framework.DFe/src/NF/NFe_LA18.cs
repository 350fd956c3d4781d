namespace FenteDex.Framework.DFe.NF
{
    /// <summary>
    /// The property names are the XML element names.
    /// </summary>
    public class NFe_LA18
    {
        /// <summary>
        /// Características de Nacionalidade do Produto
        /// 0 - Nacional, exceto as indicadas nos códigos 3,4,5 e 8;
        /// 1 – Estrangeira - Importação direta, exceto a indicada no código 6;
        /// 2 – Estrangeira - Adquirida no mercado interno, exceto a indicada no código 7;
        /// </summary>
        public string indImport { get; set; }

        /// <summary>
        /// Código de origem do produto
        /// </summary>
        public string cUFOrig { get; set; }

        /// <summary>
        /// Percentual de Conteúdo de Importação
        /// </summary>
        public string pOrig { get; set; }
    }
}
