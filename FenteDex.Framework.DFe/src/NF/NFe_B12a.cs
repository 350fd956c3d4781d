/*
 * Groups a document reference: refNFe keeps its own name, while the others serialize as refNF,
 * refNFP and refECF, and two of them share NFe_B14.
 */
namespace FenteDex.Framework.DFe.NF
{
    public class NFe_B12a
    {
        public string refNFe { get; set; }

        [System.Xml.Serialization.XmlElement("refNF")]
        public NFe_B14 Modelo1A { get; set; }

        [System.Xml.Serialization.XmlElement("refNFP")]
        public NFe_B14 Produtor { get; set; }

        [System.Xml.Serialization.XmlElement("refECF")]
        public NFe_B20j ECF { get; set; }
    }
}
