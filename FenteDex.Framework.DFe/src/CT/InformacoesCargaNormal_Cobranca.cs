/*
 * Represents the billing block. InformacoesCargaNormal_Cobranca holds at most one fatura and a
 * list of duplicatas, each list item written as its own dup element, and every amount or date
 * stays a string copied from or to the XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Dados da Fatura da Cobrança.
    /// </summary>
    public class InformacoesCargaNormal_Cobranca_Fatura
    {
        [XmlElement("nFat")]
        public string Numero { get; set; }

        /// <summary>
        /// Gross, discount and net values are stored independently; nothing here derives
        /// ValorLiquido from the other two.
        /// </summary>
        [XmlElement("vOrig")]
        public string ValorBruto { get; set; }

        [XmlElement("vDesc")]
        public string Desconto { get; set; }

        [XmlElement("vLiq")]
        public string ValorLiquido { get; set; }
    }

    /// <summary>
    /// Dados da Duplicata da Cobrança.
    /// </summary>
    public class InformacoesCargaNormal_Cobranca_Duplicata
    {
        [XmlElement("nDup")]
        public string Numero { get; set; }

        [XmlElement("dVenc")]
        public string Vencimento { get; set; }

        [XmlElement("vDup")]
        public string Valor { get; set; }
    }

    /// <summary>
    /// Informações de Cobrança.
    /// </summary>
    public class InformacoesCargaNormal_Cobranca
    {
        [XmlElement("fat")]
        public InformacoesCargaNormal_Cobranca_Fatura DadosFatura { get; set; }

        [XmlElement("dup")]
        public List<InformacoesCargaNormal_Cobranca_Duplicata> Duplicatas { get; set; }
    }
}
