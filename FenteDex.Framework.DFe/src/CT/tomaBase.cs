/*
 * Gives the CT-e service taker two shapes under one abstract, empty base so
 * IdentificacaoNormal.Tomador can hold either. tomaBase3 carries only the taker code, while
 * tomaBase4 adds identity, contact and an address object. Both decode the first character of the
 * code into a role label the same way. tomaBase4_Endereco also derives from tomaBase and holds the
 * address fields as strings.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    public abstract class tomaBase
    {
    }

    public class tomaBase3 : tomaBase
    {
        [XmlElement("toma")]
        public string TomadorServico { get; set; }

        /// <summary>
        /// Only the first character counts: "0" gives "Remetente", "3" gives "Destinatário", and
        /// any digit from 5 to 9 also falls to "Remetente". Null, empty or a non-digit start
        /// throws.
        /// </summary>
        public string NomeTomadorServico
        {
            get
            {
                switch (int.Parse(this.TomadorServico.Substring(0, 1)))
                {
                    case 1:
                        return "Expedidor";
                    case 2:
                        return "Recebedor";
                    case 3:
                        return "Destinatário";
                    case 4:
                        return "Outros";
                    default:
                        return "Remetente";
                }
            }
        }
    }

    public class tomaBase4 : tomaBase
    {
        /// <summary>
        /// XmlSerializer calls this constructor before reading, so a toma element in the XML
        /// overwrites the default, while a missing one leaves "4".
        /// </summary>
        public tomaBase4()
        {
            TomadorServico = "4"; //Outros
        }

        [XmlElement("toma")]
        public string TomadorServico { get; set; }

        public string NomeTomadorServico
        {
            get
            {
                switch (int.Parse(this.TomadorServico.Substring(0, 1)))
                {
                    case 1:
                        return "Expedidor";
                    case 2:
                        return "Recebedor";
                    case 3:
                        return "Destinatário";
                    case 4:
                        return "Outros";
                    default:
                        return "Remetente";
                }
            }
        }

        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement("CPF")]
        public string CPF { get; set; }

        [XmlElement("IE")]
        public string IE { get; set; }

        [XmlElement("xNome")]
        public string Nome { get; set; }

        [XmlElement("xFant")]
        public string Fantasia { get; set; }

        [XmlElement("fone")]
        public string Fone { get; set; }

        /// <summary>
        /// Virtual, so a subclass can override the address property; it is serialized as the
        /// enderToma element.
        /// </summary>
        [XmlElement("enderToma")]
        public virtual tomaBase4_Endereco Endereco { get; set; }

        [XmlElement("email")]
        public string Email { get; set; }
    }

    public class tomaBase4_Endereco : tomaBase
    {
        [XmlElement("xLgr")]
        public string Logradouro { get; set; }

        [XmlElement("nro")]
        public string Numero { get; set; }

        [XmlElement("xCpl")]
        public string Complemento { get; set; }

        [XmlElement("xBairro")]
        public string Bairro { get; set; }

        [XmlElement("cMun")]
        public string CodigoMunicipio { get; set; }

        [XmlElement("xMun")]
        public string NomeMunicipio { get; set; }

        [XmlElement("CEP")]
        public string CEP { get; set; }

        [XmlElement("UF")]
        public string UF { get; set; }

        [XmlElement("cPais")]
        public string CodigoPais { get; set; }

        [XmlElement("xPais")]
        public string NomePais { get; set; }
    }
}
