using System;

namespace FenteDex.Framework.DFe.NF
{
    /// <summary>
    /// Tax groups of one item. Groups left null are omitted from the serialized output.
    /// </summary>
    public partial class NFe_M
    {
        [System.Xml.Serialization.XmlElement("vTotTrib")]
        public String vTotTrib { get; set; }

        /// <summary>
        /// Tributação do ICMS
        /// Grupo não é obrigatório no caso de o item da NF-e não compor o valor total da NF-e
        /// </summary>
        [System.Xml.Serialization.XmlElement("ICMS")]
        public NFe_N ICMS { get; set; }

        /// <summary>
        /// Tributação do IPI
        /// </summary>
        public NFe_O IPI { get; set; }

        /// <summary>
        /// Tributação do Imposto de Impotação
        /// </summary>
        [System.Xml.Serialization.XmlElement("II")]
        public NFe_P Importacao { get; set; }

        /// <summary>
        /// Tag da NFS-e
        /// </summary>
        public NFe_U ISSQN { get; set; }

        /// <summary>
        /// Tributação do PIS
        /// </summary>
        public NFe_Q PIS { get; set; }

        /// <summary>
        /// Tributação do PIS ST
        /// </summary>
        public NFe_R PISST { get; set; }

        /// <summary>
        /// Tributação do COFINS
        /// </summary>
        public NFe_S COFINS { get; set; }

        /// <summary>
        /// Tributação do COFINS ST
        /// </summary>
        public NFe_T COFINSST { get; set; }

        /// <summary>
        /// Informações de comercialização interestadual de mercadoria
        /// </summary>
        public NFe_NA ICMSUFDest { get; set; }

        /// <summary>
        /// Imposto Seletivo para a NF-e
        /// </summary>
        public NFe_UB_01 IS { get; set; }

        /// <summary>
        /// Grupo de Tributação do Imposto sobre Bens e Serviços
        /// </summary>
        public NFe_UB_12 IBSCBS { get; set; }
    }
}
