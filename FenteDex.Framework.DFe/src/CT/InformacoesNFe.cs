using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Electronic invoice linked to the CTe, identified by its access key rather than by series and
    /// number.
    /// </summary>
    public class InformacoesNFe
    {
        /// <summary>
        /// [10000] Chave de acesso da NFe vinculada
        /// </summary>
        [XmlElement("chave")]
        public string Chave { get; set; }

        /// <summary>
        /// [0100] Unidade de medida com que as mercadorias foram materializadas
        /// </summary>
        [XmlElement("unidRat")]
        public string UnidadeRateio { get; set; }
    }
}
