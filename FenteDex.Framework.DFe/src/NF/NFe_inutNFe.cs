/*
 * Maps the NF-e number-range voiding request (inutNFe) and its reply (retInutNFe) for
 * XmlSerializer. The request wraps one infInut built from inutNFe_DP, with state, year, issuer
 * CNPJ, model, series and the first and last numbers of the range. The reply's infInut echoes
 * those fields and adds status, processing time and protocol number. All fields are strings, so
 * padding and numeric formats are set by the caller.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Net.Sockets;

namespace FenteDex.Framework.DFe.NF
{
    public class inutNFe_DP
    {
        [XmlAttribute]
        public String Id { get; set; }
        [XmlElement("tpAmb")]
        public String Ambiente { get; set; }
        [XmlElement("xServ")]
        public String Servico { get; set; }
        [XmlElement("cUF")]
        public String UF { get; set; }
        [XmlElement("ano")]
        public String Ano { get; set; }
        [XmlElement("CNPJ")]
        public String CNPJ { get; set; }
        [XmlElement("mod")]
        public String Modelo { get; set; }
        [XmlElement("serie")]
        public String Serie { get; set; }
        /// <summary>
        /// Both ends of the range are plain text, and this class enforces no ordering between them.
        /// </summary>
        [XmlElement("nNFIni")]
        public String NFInicial { get; set; }
        [XmlElement("nNFFin")]
        public String NFFinal { get; set; }
        [XmlElement("xJust")]
        public String Justificativa { get; set; }
    }

    [Serializable]
    [XmlRoot("inutNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class inutNFe_Root
    {
        [XmlAttribute]
        public String versao { get; set; }
        [XmlElement("infInut")]
        public inutNFe_DP Dados { get; set; }
    }

    [Serializable]
    [XmlRoot("retInutNFe",Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class retInutNFe
    {
        [XmlAttribute]
        public String versao { get; set; }
        [XmlElement("infInut")]
        public infInut Dados { get; set; }
        /// <summary>
        /// Not mapped by any attribute, so it reads and writes as an element named XmlRetorno and
        /// stays null for replies without that element.
        /// </summary>
        public String XmlRetorno { get; set; }
    }

    public class infInut
    {
        [XmlElement("Id")]
        public String Identificador { get; set; }
        [XmlElement("tpAmb")]
        public String TipoAmbiente { get; set; }
        [XmlElement("verAplic")]
        public String VersaoAplicativo { get; set; }
        [XmlElement("cStat")]
        public String CodigoStatus { get; set; }
        [XmlElement("xMotivo")]
        public String Resposta { get; set; }
        [XmlElement("cUF")]
        public String CodigoUF { get; set; }
        [XmlElement("ano")]
        public String Ano { get; set; }
        [XmlElement("CNPJ")]
        public String CNPJ { get; set; }
        [XmlElement("mod")]
        public String ModeloDFe { get; set; }
        [XmlElement("serie")]
        public String SerieDFe { get; set; }
        [XmlElement("nNFIni")]
        public String NumeroInicial { get; set; }
        [XmlElement("nNFFin")]
        public String NumeroFinal { get; set; }
        [XmlElement("dhRecbto")]
        public String DataHoraProcessamento { get; set; }
        [XmlElement("nProt")]
        public String Protocolo { get; set; }
        [XmlElement("Signature")]
        public String Assinatura { get; set; }
    }
}
