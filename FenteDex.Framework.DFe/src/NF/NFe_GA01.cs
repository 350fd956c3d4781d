/*
 * One autXML entry: CNPJ and CPF are each written only when not null.
 */
using System;

namespace FenteDex.Framework.DFe.NF
{
    public class NFe_GA01
    {
        [System.Xml.Serialization.XmlElement("CNPJ")]
        public String CNPJ { get; set; }

        [System.Xml.Serialization.XmlElement("CPF")]
        public String CPF { get; set; }
    }
}
