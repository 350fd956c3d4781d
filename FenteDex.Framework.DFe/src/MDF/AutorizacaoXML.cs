/*
 * Holds one party authorized to access the manifest XML, given by CNPJ or CPF. A null property
 * writes no element.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class AutorizacaoXML
    {
        /* =====================================================================
          * Autorização
          * ===================================================================== */
        [XmlElement("CNPJ")]
        public string Cnpj { get; set; }

        [XmlElement("CPF")]
        public string Cpf { get; set; }
    }
}
