/*
 * Holds the mutual-traffic group of a railway CT-e, which ModalFerroviarioNormal reads from
 * trafMut. All values stay strings exactly as written in the XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    public class InformacoesTrafegoMutuo
    {
        /// <summary>
        /// [0] Rodagem
        /// [1] Ferroviário
        /// </summary>
        [XmlElement("respFat")]
        public string ResponsavelFaturamento { get; set; }

        /// <summary>
        /// Ferrovia emitente do CTe
        /// </summary>
        [XmlElement("ferrEmi")]
        public string FerroviaEmitente { get; set; }

        /// <summary>
        /// Valor do frete
        /// </summary>
        [XmlElement("vFrete")]
        public string ValorFrete { get; set; }

        [XmlElement("chCTeFerroOrigem")]
        public string ChaveAcesso { get; set; }

        /// <summary>
        /// Each railway in the list becomes its own ferroEnv element, with no wrapper element.
        /// </summary>
        [XmlElement("ferroEnv")]
        public List<EntidadeFerroviaria> Ferrovias { get; set; }
    }
}
