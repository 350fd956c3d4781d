/*
 * One partial total: Nome and Valor strings, plus the product and service items nested under it in
 * Z23.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;
    #endregion

    [Serializable()]
    public class Z20
    {
        [XmlElement()]
        public string Nome { get; set; }

        [XmlElement()]
        public string Valor { get; set; }

        [XmlElement()]
        public Z23 ProdutosServicos { get; set; }
    }
}
