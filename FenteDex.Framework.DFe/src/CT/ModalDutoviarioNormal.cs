using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Pipeline mode; tariff and dates are strings, so their decimal and date formats must already
    /// match the schema before serializing.
    /// </summary>
    public class ModalDutoviarioNormal : BaseModalTransporte
    {
        /// <summary>
        /// Valor da tarifa (ANTT)
        /// </summary>
        [XmlElement("vTar")]
        public string ValorTarifa { get; set; }

        /// <summary>
        /// Data prevista de inicio da prestação do serviço
        /// </summary>
        [XmlElement("dIni")]
        public string DataInicio { get; set; }

        /// <summary>
        /// Data prevista de fim da prestação do serviço
        /// </summary>
        [XmlElement("dFim")]
        public string DataFim { get; set; }
    }
}
