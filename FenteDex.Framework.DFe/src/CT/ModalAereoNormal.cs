using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Modal Aereo.
    /// </summary>
    public class ModalAereoNormal : BaseModalTransporte
    {
        /// <summary>
        /// Air modal. Every field is a string, so dates and amounts must already be in the layout's
        /// text format.
        /// </summary>
        [XmlElement("nMinu")]
        public string NumeroMinuta { get; set; }

        [XmlElement("nOCA")]
        public string NumeroOCA { get; set; }

        [XmlElement("dPrevAereo")]
        public string DataPrevista { get; set; }

        /// <summary>
        /// Dimensions and handling codes are stored as raw text and are not checked.
        /// </summary>
        [XmlElement("natCarga")]
        public NaturezaCarga Carga { get; set; }

        [XmlElement("tarifa")]
        public InformacoesTarifa Tarifa { get; set; }

        /// <summary>
        /// Null leaves out the dangerous-goods group entirely. When present, it should be filled
        /// for hazardous cargo.
        /// </summary>
        [XmlElement("peri")]
        public InformacoesPerigoso Perigoso { get; set; }
    }

    /// <summary>
    /// Natureza da Carga Aérea.
    /// </summary>
    public class NaturezaCarga
    {
        [XmlElement("xDime")]
        public string Dimensao { get; set; }

        [XmlElement("cInfManu")]
        public string Manuseio { get; set; }
    }

    /// <summary>
    /// Informações da Tarifa Aéra.
    /// </summary>
    public class InformacoesTarifa
    {
        /// <summary>
        /// Classe da tarifa.
        /// </summary>
        [XmlElement("CL")]
        public string Classe { get; set; }

        /// <summary>
        /// Código da tarifa.
        /// </summary>
        [XmlElement("cTar")]
        public string Codigo { get; set; }

        /// <summary>
        /// Valor da tarifa.
        /// </summary>
        [XmlElement("vTar")]
        public string Valor { get; set; }
    }

    /// <summary>
    /// Informações do Perigoso.
    /// </summary>
    public class InformacoesPerigoso
    {
        [XmlElement("nONU")]
        public string NumeroONU { get; set; }

        [XmlElement("qTotEmb")]
        public string QuantidadeTotal { get; set; }

        /// <summary>
        /// The property name repeats its type name exactly, spelling included. Renaming one does
        /// not rename the other, and the XML name stays fixed by the attribute either way.
        /// </summary>
        [XmlElement("infTotAP")]
        public InformacoesArtigosPeriogo InformacoesArtigosPeriogo { get; set; }
    }

    /// <summary>
    /// Informações dos Artigos Perigosos.
    /// </summary>
    public class InformacoesArtigosPeriogo
    {
        [XmlElement("qTotProd")]
        public string QuantidadeTotal { get; set; }

        [XmlElement("uniAP")]
        public string UnidadeMedida { get; set; }
    }
}
