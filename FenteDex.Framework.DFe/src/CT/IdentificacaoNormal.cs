/*
 * Holds the identification block of a CT-e as strings that XmlSerializer maps to the element names
 * in each XmlElement attribute, so values are copied to and from the XML text without parsing or
 * checking. Three read-only properties turn the codes in TipoCTe, Modal and TipoServico into
 * Portuguese labels. Because they have no setter, XmlSerializer does not write them. Tomador holds
 * either a tomaBase3 or a tomaBase4, and the element name used on write and read follows that
 * runtime type.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    public class IdentificacaoNormal
    {
        /// <summary>
        /// Código da UF emitente.
        /// </summary>
        [XmlElement("cUF")]
        public string CodigoUF { get; set; }

        [XmlElement("cCT")]
        public string CodigoCT { get; set; }

        [XmlElement("CFOP")]
        public string CFOP { get; set; }

        [XmlElement("natOp")]
        public string NaturezaOperacao { get; set; }

        [XmlElement("mod")]
        public string Modelo { get; set; }

        [XmlElement("serie")]
        public string Serie { get; set; }

        [XmlElement("nCT")]
        public string Numero { get; set; }

        /// <summary>
        /// Kept as the raw text of dhEmi; nothing here parses or validates the date.
        /// </summary>
        [XmlElement("dhEmi")]
        public string DataEmissao { get; set; }

        /// <summary>
        /// 1-Retrato;2-Paisagem.
        /// </summary>
        [XmlElement("tpImp")]
        public string TipoImpressao { get; set; }

        [XmlElement("tpEmis")]
        public string TipoEmissao { get; set; }

        [XmlElement("cDV")]
        public string DigitoVerificador { get; set; }

        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("tpCTe")]
        public string TipoCTe { get; set; }

        /// <summary>
        /// Reads only the first character of TipoCTe, so "1" and "12" both give the complement
        /// label, while "0" and "4" through "9" fall to "CT-e Normal". Null throws a
        /// NullReferenceException, empty throws from Substring, and a non-digit first character
        /// makes int.Parse throw a FormatException.
        /// </summary>
        public string NomeTipoCTe
        {
            get
            {
                switch (int.Parse(this.TipoCTe.Substring(0, 1)))
                {
                    case 1:
                        return "CT-e de Complemento de Valores";
                    case 2:
                        return "CT-e de Anulação de Valores";
                    case 3:
                        return "CT-e Substituto";
                    default:
                        return "CT-e Normal";
                }
            }
        }

        [XmlElement("procEmi")]
        public string ProcessoEmissao { get; set; }

        [XmlElement("verProc")]
        public string VersaoProcesso { get; set; }

        [XmlElement("indGlobalizado")]
        public string IndicadorCTeGlobalizado { get; set; }

        [XmlElement("cMunEnv")]
        public string CodigoMunicipioOrigem { get; set; }

        [XmlElement("xMunEnv")]
        public string NomeMunicipioOrigem { get; set; }

        [XmlElement("UFEnv")]
        public string UFOrigem { get; set; }

        [XmlElement("modal")]
        public string Modal { get; set; }

        /// <summary>
        /// Any number without a case, such as 1, 0 or 7, falls to the default label, so an
        /// out-of-range code still reads as road transport rather than failing.
        /// </summary>
        public string NomeModal
        {
            get
            {
                // The whole code is parsed, so "01" and "1" both give "Rodoviário" and "02" gives
                // "Aéreo". Null, empty or a non-numeric value throws.
                switch (int.Parse(this.Modal))
                {
                    case 2:
                        return "Aéreo";
                    case 3:
                        return "Aquaviário";
                    case 4:
                        return "Ferroviário";
                    case 5:
                        return "Dutoviário";
                    case 6:
                        return "Multimodal";
                    default:
                        return "Rodoviário";
                }
            }
        }
        [XmlElement("tpServ")]
        public string TipoServico { get; set; }

        /// <summary>
        /// Uses the same first-character scheme as NomeTipoCTe: "3" gives "Redespacho
        /// Intermediário", "0" or any digit above 4 gives "Normal", and null, empty or a non-digit
        /// start throws.
        /// </summary>
        public string NomeTipoServico
        {
            get
            {
                switch (int.Parse(this.TipoServico.Substring(0, 1)))
                {
                    case 1:
                        return "Subcontratação";
                    case 2:
                        return "Redespacho";
                    case 3:
                        return "Redespacho Intermediário";
                    case 4:
                        return "Serviço Vinculado Multimodal";
                    default:
                        return "Normal";
                }
            }
        }

        [XmlElement("cMunIni")]
        public string CodigoMunicipioInicial { get; set; }

        [XmlElement("xMunIni")]
        public string NomeMunicipioInicial { get; set; }

        [XmlElement("UFIni")]
        public string UFInicial { get; set; }

        [XmlElement("cMunFim")]
        public string CodigoMunicipioFinal { get; set; }

        [XmlElement("xMunFim")]
        public string NomeMunicipioFinal { get; set; }

        [XmlElement("UFFim")]
        public string UFFinal { get; set; }

        [XmlElement("retira")]
        public string RetiraNoDestino { get; set; }

        [XmlElement("xDetRetira")]
        public string DetalhesRetirada { get; set; }

        [XmlElement("indIEToma")]
        public string IndicadorIE { get; set; }

        /// <summary>
        /// XmlSerializer picks the element by the runtime type: a tomaBase3 is written as toma3 and
        /// a tomaBase4 as toma4, and on reading each element name creates the matching class.
        /// </summary>
        [XmlElement("toma3", typeof(tomaBase3))]
        [XmlElement("toma4", typeof(tomaBase4))]
        public tomaBase Tomador { get; set; }

        [XmlElement("dhCont")]
        public string DataHoraContingencia { get; set; }

        [XmlElement("xJust")]
        public string JustificativaContingencia { get; set; }
    }
}
