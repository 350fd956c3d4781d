using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Informações adicionais de interesse da ANTT
    /// </summary>
    public class InfANTT
    {
        #region Propriedades

        /// <summary>
        /// RNTRC da empresa
        /// </summary>
        [XmlElement("RNTRC")]
        public string RNTRC { get; set; }

        /// <summary>
        /// Informações do CIOT (Código Identificador da Operação de Transporte)
        /// </summary>
        [XmlElement("infCIOT")]
        public List<InfANTT_InfCIOT> InfCIOT { get; set; }

        /// <summary>
        /// Informações do Vale Pedágio
        /// </summary>
        [XmlElement("valePed")]
        public InfANTT_ValePed ValePedagio { get; set; }

        /// <summary>
        /// Informações do Contratante do Serviço de Transporte. Este grupo deve ser preenchido se o registro do veículo no RNTRC for de "Proprietário de Carga (não TAC) / Carga Própria".
        /// </summary>
        [XmlElement("infContratante")]
        public List<InfANTT_InfContratante> InfContratante { get; set; }
        #endregion

        #region Construtor

        /// <summary>
        /// The parameterless constructor is required by XmlSerializer, which creates the object
        /// before filling its properties; removing it breaks deserialization.
        /// </summary>
        public InfANTT()
        {

        }

        #endregion
    }

    /// <summary>
    /// Informações do CIOT (Código Identificador da Operação de Transporte)
    /// </summary>
    public class InfANTT_InfCIOT
    {
        #region Propriedades

        /// <summary>
        /// Código identificador da operação de transporte
        /// </summary>
        [XmlElement("CIOT")]
        public string CIOT { get; set; }

        /// <summary>
        /// CPF do responsável pela emissão do CIOT. Obrigatório se CNPJ não for informado.
        /// </summary>
        [XmlElement("CPF")]
        public string Cpf { get; set; }

        /// <summary>
        /// CNPJ do responsável pela emissão do CIOT. Obrigatório se CPF não for informado.
        /// </summary>
        [XmlElement("CNPJ")]
        public string Cnpj { get; set; }

        #endregion

        #region Construtor
        
        /// <summary>
        /// Kept for XmlSerializer, which needs a public parameterless constructor. Only one of Cpf
        /// or Cnpj should be set; a null property produces no element, so leaving the other null
        /// keeps it out of the XML.
        /// </summary>
        public InfANTT_InfCIOT()
        {

        }

        #endregion
    }

    /// <summary>
    /// Informações do Vale Pedágio
    /// </summary>
    public class InfANTT_ValePed
    {
        #region Propriedades

        /// <summary>
        /// Dispositivos do Vale Pedágio
        /// </summary>
        [XmlElement("disp")]
        public List<InfANTT_ValePed_Dispositivos> disp { get; set; }
        #endregion

        #region Construtor

        /// <summary>
        /// Kept for XmlSerializer. Each item in disp is written as its own repeated "disp" element,
        /// with no wrapper element around the list.
        /// </summary>
        public InfANTT_ValePed()
        {

        }

        #endregion
    }

    /// <summary>
    /// Grupo informação dos dispositivos do Vale Pedágio
    /// </summary>
    public class InfANTT_ValePed_Dispositivos
    {
        #region Propriedades

        /// <summary>
        /// CNPJ da fornecedora do comprovante do Vale Pedágio
        /// </summary>
        [XmlElement("CNPJForn")]
        public string CnpjFornecedora { get; set; }

        /// <summary>
        /// CNPJ do responsável pelo pagamento do Vale Pedágio
        /// </summary>
        [XmlElement("CNPJPg")]
        public string CnpjPagamento { get; set; }

        /// <summary>
        /// CPF do responsável pelo pagamento do Vale Pedágio
        /// </summary>
        [XmlElement("CPFPg")]
        public string CpfPagamento { get; set; }

        /// <summary>
        /// Numero do Comprovante de compra emitido pela Administradora de Vale Pedágio
        /// </summary>
        [XmlElement("nCompra")]
        public string NumeroComprovanteCompra { get; set; }

        /// <summary>
        /// Valor do Vale Pedágio
        /// </summary>
        [XmlElement("vValePed")]
        public string ValorValePedagio { get; set; }

        #endregion

        #region Construtor

        /// <summary>
        /// Kept for XmlSerializer. ValorValePedagio is a string, so the value is written exactly as
        /// given, with no culture or decimal formatting applied here.
        /// </summary>
        public InfANTT_ValePed_Dispositivos()
        {

        }

        #endregion
    }

    /// <summary>
    /// Informações do Contratante do Serviço de Transporte. Este grupo deve ser preenchido se o registro do veículo no RNTRC for de "Proprietário de Carga (não TAC) / Carga Própria".
    /// </summary>
    public class InfANTT_InfContratante
    {
        #region Propriedades

        /// <summary>
        /// CPF do Contratante do Serviço de Transporte. Obrigatório se CNPJ não for informado.
        /// </summary>
        [XmlElement("CPF")]
        public string Cpf { get; set; }

        /// <summary>
        /// CNPJ do Contratante do Serviço de Transporte. Obrigatório se CPF não for informado.
        /// </summary>
        [XmlElement("CNPJ")]
        public string Cnpj { get; set; }

        #endregion

        #region Construtor

        /// <summary>
        /// Kept for XmlSerializer. As with the CIOT group, a null Cpf or Cnpj produces no element,
        /// so only the one that is set reaches the XML.
        /// </summary>
        public InfANTT_InfContratante()
        {

        }

        #endregion
    }
}
