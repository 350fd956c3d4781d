namespace FenteDex.Framework.DFe.NF
{
    /// <summary>
    /// Element names come from property names where no XmlElement is given.
    /// </summary>
    public class NFe_I50
    {
        /// <summary>
        /// Número do ato concessório de Drawback
        /// </summary>
        public string nDraw { get; set; }

        /// <summary>
        /// Exportação indireta
        /// </summary>
        [System.Xml.Serialization.XmlElement("exportInd")]
        public NFe_I52 ExportacaoIndireta { get; set; }
    }
}
