/*
 * XmlSerializer shapes for the detail groups of three CT-e events: a correction-letter item, the
 * cancellation of a delivery proof, and a delivery proof whose infEntrega children list NF-e
 * access keys. Every value is bound as a string, including dates, coordinates and item numbers, so
 * the text passes through with no parsing or format check. None of the classes has an XmlRoot, so
 * each takes its element name from the property that holds it.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    public class detEventoCT_CartaCorrecao_Lista
    {
        #region Public Properties

        [System.Xml.Serialization.XmlElement("grupoAlterado")]
        public string GrupoAlterado { get; set; }

        [System.Xml.Serialization.XmlElement("campoAlterado")]
        public string CampoAlterado { get; set; }

        [System.Xml.Serialization.XmlElement("valorAlterado")]
        public string ValorAlterado { get; set; }

        /// <summary>
        /// nroItemAlterado is a string, so when the element is absent the property stays null
        /// rather than becoming zero.
        /// </summary>
        [System.Xml.Serialization.XmlElement("nroItemAlterado")]
        public string NumeroItemAlterado { get; set; }

        #endregion
    }
}

namespace FenteDex.Framework.DFe.CT
{
    public class detEventoCT_CancelamentoComprovanteEntrega
    {
        #region Public Properties

        [System.Xml.Serialization.XmlElement("descEvento")]
        public string Descricao { get; set; }

        [System.Xml.Serialization.XmlElement("nProt")]
        public string Protocolo { get; set; }

        [System.Xml.Serialization.XmlElement("nProtCE")]
        public string ProtocoloComprovanteEntrega { get; set; }

        #endregion
    }
}

namespace FenteDex.Framework.DFe.CT
{
    public class detEventoCT_ComprovanteEntrega
    {
        #region Public Properties

        [System.Xml.Serialization.XmlElement("descEvento")]
        public string Descricao { get; set; }

        [System.Xml.Serialization.XmlElement("nProt")]
        public string Protocolo { get; set; }

        [System.Xml.Serialization.XmlElement("dhEntrega")]
        public string DataHoraEntrega { get; set; }

        [System.Xml.Serialization.XmlElement("nDoc")]
        public string Numero { get; set; }

        [System.Xml.Serialization.XmlElement("xNome")]
        public string Nome { get; set; }

        [System.Xml.Serialization.XmlElement("latitude")]
        public string Latitude { get; set; }

        [System.Xml.Serialization.XmlElement("longitude")]
        public string Longitude { get; set; }

        [System.Xml.Serialization.XmlElement("hashEntrega")]
        public string HashEntrega { get; set; }

        [System.Xml.Serialization.XmlElement("dhHashEntrega")]
        public string DataHoraHashEntrega { get; set; }
        
        /// <summary>
        /// XmlElement on a list writes each entry as its own infEntrega element directly under the
        /// parent, with no wrapping element; a null list writes no infEntrega at all.
        /// </summary>
        [System.Xml.Serialization.XmlElement("infEntrega")]
        public List<detEventoCT_ComprovanteEntrega_Informacoes> InformacaoEntrega { get; set; }

        #endregion
    }

    public class detEventoCT_ComprovanteEntrega_Informacoes
    {
        #region Public Properties
        
        [System.Xml.Serialization.XmlElement("chNFe")]
        public string ChaveAcessoNFe { get; set; }

        #endregion
    }
}
