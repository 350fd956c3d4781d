using System;

namespace FenteDex.Framework.DFe.NF
{
    /// <summary>
    /// One invoice item. nItem is written as an attribute, everything else as child elements.
    /// </summary>
    public class NFe_H
    {
        [System.Xml.Serialization.XmlElement("prod")]
        public NFe_I Produto { get; set; }

        [System.Xml.Serialization.XmlElement("imposto")]
        public NFe_M Imposto { get; set; }

        //Devoluções
        [System.Xml.Serialization.XmlElement("impostoDevol")]
        public NFe_UA01 TributosDevolvidos { get; set; }

        /// <summary>
        /// Refere-se ao campo infAdProd coluna N10 Detalhamento de Produtos e Serviços da NF-e
        /// Informações adicionais que serão colocadas para este Item
        /// </summary>
        [System.Xml.Serialization.XmlElement("infAdProd")]
        public String InformacoesAdicionais { get; set; }

        /// <summary>
        /// Kept as a string, so formatting is the caller's job.
        /// </summary>
        [System.Xml.Serialization.XmlElement("vItem")]
        public string ValorItem { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public String nItem { get; set; }
    }
}
