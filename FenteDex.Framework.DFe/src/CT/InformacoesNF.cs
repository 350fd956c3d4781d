using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Plain invoice linked to the CTe; every value is kept as a string, so formatting and padding
    /// are the caller's job.
    /// </summary>
    public class InformacoesNF
    {
        /// <summary>
        /// [presença condicional] Série da nota
        /// </summary>
        [XmlElement("serie")]
        public string Serie { get; set; }

        /// <summary>
        /// [1] Número da nota
        /// </summary>
        [XmlElement("nDoc")]
        public string Numero { get; set; }

        /// <summary>
        /// [1] Unidade de medida com que as mercadorias foram materializadas
        /// </summary>
        [XmlElement("unidRat")]
        public string UnidadeRateio { get; set; }
    }
}
