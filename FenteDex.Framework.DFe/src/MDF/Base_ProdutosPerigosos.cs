/*
 * Describes one dangerous product entry, shared by the CT-e, NF-e and MDF-e document entries
 * through their peri lists. All six fields, quantities included, stay raw XML text, so nothing is
 * parsed or formatted here.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class Base_ProdutosPerigosos
    {
        [XmlElement("nONU")]
        public string NumeroONU { get; set; }

        [XmlElement("xNomeAE")]
        public string NomeEmbarque { get; set; }

        [XmlElement("xClaRisco")]
        public string ClasseRisco { get; set; }

        [XmlElement("grEmb")]
        public string GrupoEmbalagem { get; set; }

        [XmlElement("qTotProd")]
        public string QtdeTotalProduto { get; set; }

        [XmlElement("qVolTipo")]
        public string QtdeVolumeTipo { get; set; }
    }
}
