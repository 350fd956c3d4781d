/*
 * Holds the root of an electronic invoice as a property bag that XmlSerializer maps to XML. Id and
 * versao become attributes. Each other property becomes a child element named by its XmlElement
 * attribute, or by the property name when it has none. Null properties are left out of the output.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.NF
{
    [System.Serializable()]
    public class NFe_A
    {
        [System.Xml.Serialization.XmlAttribute()]
        public String Id { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public String versao { get; set; }

        [System.Xml.Serialization.XmlElement("ide")]
        public NFe_B Identificacao { get; set; }

        [System.Xml.Serialization.XmlElement("emit")]
        public NFe_C Emitente { get; set; }

        [System.Xml.Serialization.XmlElement("dest")]
        public NFe_E Destinatario { get; set; }

        [System.Xml.Serialization.XmlElement("retirada")]
        public NFe_F LocalRetirada { get; set; }

        [System.Xml.Serialization.XmlElement("entrega")]
        public NFe_G LocalEntrega { get; set; }

        /// <summary>
        /// A list marked with XmlElement is written as one sibling autXML element per entry, with
        /// no wrapping element, so an empty or null list writes nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElement("autXML")]
        public List<NFe_GA01> autXML { get; set; }

        [System.Xml.Serialization.XmlElement("det")]
        public List<NFe_H> ProdutosServicos { get; set; }

        [System.Xml.Serialization.XmlElement("total")]
        public NFe_W Totais { get; set; }

        [System.Xml.Serialization.XmlElement("transp")]
        public NFe_X Transporte { get; set; }

        [System.Xml.Serialization.XmlElement("cobr")]
        public NFe_Y Cobranca { get; set; }

        /// <summary>
        /// pag310 and pag are independent, so a caller that fills both gets both groups in the
        /// output.
        /// </summary>
        [System.Xml.Serialization.XmlElement("pag310")]
        public List<NFe_YA> Pagamento310 { get; set; }

        [System.Xml.Serialization.XmlElement("pag")]
        public NFe_YA Pagamento { get; set; }

        [System.Xml.Serialization.XmlElement("infAdic")]
        public NFe_Z InformacoesAdicionais { get; set; }

        [System.Xml.Serialization.XmlElement("exporta")]
        public NFe_ZA Exportacao { get; set; }

        [System.Xml.Serialization.XmlElement("compra")]
        public NFe_ZB Compra { get; set; }

        [System.Xml.Serialization.XmlElement("cana")]
        public NFe_ZC AquisicaoCana { get; set; }

        [System.Xml.Serialization.XmlElement("infRespTec")]
        public NFe_ZD InformacoesRespTecnico { get; set; }

        /// <summary>
        /// With no XmlElement attribute, this string is written as an element named Signature, with
        /// the string as its escaped text.
        /// </summary>
        public string Signature { get; set; }
    }
}
