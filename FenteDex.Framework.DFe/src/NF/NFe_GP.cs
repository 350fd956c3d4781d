/*
 * Maps the ConsCad request as a versao attribute and an infCons block, NFe_GP03, which holds the
 * service, state and identifier fields.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute("ConsCad", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class NFe_GP
    {
        [XmlAttribute("versao")]
        public string Versao { get; set; }

        [XmlElement("infCons")]
        public NFe_GP03 InfConsulta { get; set; }
    }

    public class NFe_GP03
    {
        [XmlElement("xServ")]
        public string Servico { get; set; }

        public string UF { get; set; }

        /// <summary>
        /// IE, CNPJ and CPF have no attribute and map to elements of the same name; any of them
        /// left null is not written.
        /// </summary>
        public string IE { get; set; }

        public string CNPJ { get; set; }

        public string CPF { get; set; }
    }
}
