/*
 * Maps the manifest's identification block. Most fields are raw strings; the loading
 * municipalities and route states are repeated-element lists. NomeModalidade is the only computed
 * member: it turns the modal code into a display name. Because it has no setter, XmlSerializer
 * neither reads nor writes it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class Identificacao
    {
        [XmlElement("cUF")]
        public string Uf { get; set; }

        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("tpEmit")]
        public string TipoEmitente { get; set; }

        [XmlElement("tpTransp")]
        public string TipoTransportador { get; set; }

        [XmlElement("mod")]
        public string Modelo { get; set; }

        [XmlElement("serie")]
        public string Serie { get; set; }

        [XmlElement("nMDF")]
        public string Numero { get; set; }

        [XmlElement("cMDF")]
        public string Codigo { get; set; }

        [XmlElement("cDV")]
        public string Digito { get; set; }

        [XmlElement("modal")]
        public string Modalidade { get; set; }

        /// <summary>
        /// Computed on each read from Modalidade, so Modalidade must be set before this is used.
        /// </summary>
        public string NomeModalidade
        {
            get
            {
                // int.Parse throws ArgumentNullException when Modalidade is null. It throws
                // FormatException for non-integer text, such as an empty string. Surrounding
                // whitespace is accepted, so " 3" parses as 3.
                switch (int.Parse(this.Modalidade))
                {
                    case 2:
                        return "Aéreo";
                    case 3:
                        return "Aquaviário";
                    case 4:
                        return "Ferroviário";
                    // Any integer other than 2, 3 or 4, for example 1 or 9, falls back to
                    // Rodoviário. For example, "3" gives Aquaviário.
                    default:
                        return "Rodoviário";
                }
            }
        }

        [XmlElement("dhEmi")]
        public string DataHoraEmissao { get; set; }

        [XmlElement("tpEmis")]
        public string TipoEmissao { get; set; }

        [XmlElement("procEmi")]
        public string ProcessoEmissao { get; set; }

        [XmlElement("verProc")]
        public string VersaoProcesso { get; set; }

        [XmlElement("UFIni")]
        public string UfCarregamento { get; set; }

        [XmlElement("UFFim")]
        public string UfDescarregamento { get; set; }

        /// <summary>
        /// Each infMunCarrega element becomes one list entry, in the order it appears in the
        /// document.
        /// </summary>
        [XmlElement("infMunCarrega")]
        public List<MunicipioCarregamento> MunicipioCarregamento { get; set; }

        [XmlElement("infPercurso")]
        public List<Percurso> Percurso { get; set; }

        [XmlElement("dhIniViagem")]
        public string DataHoraInicio { get; set; }

        [XmlElement("indCanalVerde")]
        public string IndicadorCanalVerde { get; set; }

        [XmlElement("indCarregaPosterior")]
        public string IndicadorCargaPosteriorEmissao { get; set; }
    }
}
