using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Normal-document data for the CTeOS: service, referenced documents, insurance, mode and the
    /// substitution of a CTe.
    /// </summary>
    public class InformacoesCargaNormalOS
    {
        /// <summary>
        /// Service description and quantity.
        /// </summary>
        [XmlElement("infServico")]
        public InformacoesCargaNormalOS_InformacoesServico infServico { get; set; }

        /// <summary>
        /// Each referenced document becomes a repeated infDocRef element.
        /// </summary>
        [XmlElement(ElementName = "infDocRef")]
        public List<InformacoesCargaNormalOS_DocumentoReferenciado> infDocumentosReferenciados { get; set; }

        /// <summary>
        /// Each insurance entry becomes a repeated seg element.
        /// </summary>
        [XmlElement(ElementName = "seg")]
        public List<InformacoesCargaNormalOS_Seguro> InformacoesSeguro { get; set; }

        /// <summary>
        /// Mode group carrying the versaoModal attribute.
        /// </summary>
        [XmlElement("infModal")]
        public InformacoesCargaNormalOS_Modal InformacoesModal { get; set; }

        /// <summary>
        /// Data of a CTe replaced by substitution.
        /// </summary>
        [XmlElement("infCteSub")]
        public BaseInformacoesCteSubstituicao InformacoesCteSubtituido { get; set; }
    }

    /// <summary>
    /// Service description and quantity.
    /// </summary>
    public class InformacoesCargaNormalOS_InformacoesServico
    {
        /// <summary>
        /// Descrição do serviço a ser prestado
        /// </summary>
        [XmlElement("xDescServ")]
        public string DescricaoServico { get; set; }

        /// <summary>
        /// Quantity group.
        /// </summary>
        [XmlElement(ElementName = "infQ")]
        public InformacoesCargaNormalOS_InformacoesServico_Quantidade InformacaoQuantidade { get; set; }
    }

    /// <summary>
    /// QuantidadeCarga is a string, so the caller keeps it within 12 integer and 4 decimal places,
    /// e.g. "1500.2500".
    /// </summary>
    public class InformacoesCargaNormalOS_InformacoesServico_Quantidade
    {
        /// <summary>
        /// Quantidade (peso) a ser prestado o serviço
        ///
        /// 12 inteiros e 4 decimais
        /// </summary>
        [XmlElement("qCarga")]
        public string QuantidadeCarga { get; set; }
    }

    /// <summary>
    /// Referenced document data. ValorDocumento follows the 13 integer, 2 decimal format, e.g.
    /// "1234.50".
    /// </summary>
    public class InformacoesCargaNormalOS_DocumentoReferenciado
    {
        /// <summary>
        /// Número do documento
        /// </summary>
        [XmlElement("nDoc")]
        public string Numero { get; set; }

        /// <summary>
        /// Série do documento
        /// </summary>
        [XmlElement("serie")]
        public string Serie { get; set; }

        /// <summary>
        /// Subsérie do documento
        /// </summary>
        [XmlElement("subserie")]
        public string Subserie { get; set; }

        /// <summary>
        /// Data de emissão
        /// Formato: AAAA-MM-DD
        /// </summary>
        [XmlElement("dEmi")]
        public string DataEmissao { get; set; }

        /// <summary>
        /// Valor do CTe
        /// 13 inteiros e 2 decimais
        /// </summary>
        [XmlElement("vDoc")]
        public string ValorDocumento { get; set; }
    }

    /// <summary>
    /// Insurance entry for the CTeOS, with its responsibility code, insurer and policy.
    /// </summary>
    public class InformacoesCargaNormalOS_Seguro
    {
        /// <summary>
        /// Responsável pelo seguro
        /// 0 - Emitente
        /// 1 - Tomador
        /// </summary>
        [XmlElement("respSeg")]
        public string Responsavel { get; set; }

        /// <summary>
        /// Nome da seguradora
        /// </summary>
        [XmlElement("xSeg")]
        public string Seguradora { get; set; }

        /// <summary>
        /// Número da apólice
        /// </summary>
        [XmlElement("nApol")]
        public string Apolice { get; set; }
    }



    /// <summary>
    /// Mode wrapper for the CTeOS. Only ModalRodoviarioOS is mapped, so any other
    /// BaseModalTransporte subtype makes serialization throw.
    /// </summary>
    public class InformacoesCargaNormalOS_Modal
    {
        /// <summary>
        /// Version of the mode layout, written as an attribute.
        /// </summary>
        [XmlAttribute("versaoModal")]
        public string Versao { get; set; }

        /// <summary>
        /// The element name rodoOS comes from the mapped runtime type.
        /// </summary>
        [XmlElement("rodoOS", Type = typeof(ModalRodoviarioOS))]
        public BaseModalTransporte ModalTransporte { get; set; }
    }

    /// <summary>
    /// Road mode of the CTeOS.
    /// </summary>
    public class ModalRodoviarioOS : BaseModalTransporte
    {
        /// <summary>
        /// TAF - Termo de Autorização de Fretamento
        /// </summary>
        [XmlElement("TAF")]
        public string TermoAutorizacaoFretamento { get; set; }

        /// <summary>
        /// Número do registro estadual
        /// Pode conter até 12 dígitos.
        /// </summary>
        [XmlElement("NroRegEstadual")]
        public string NumeroRegistroEstadual { get; set; }

        /// <summary>
        /// A single vehicle only; the element appears at most once.
        /// </summary>
        [XmlElement("veic")]
        public Veiculo Veiculos { get; set; }
    }

    /// <summary>
    /// Vehicle data; its UF follows the IBGE table.
    /// </summary>
    public class Veiculo
    {
        /// <summary>
        /// Placa do veículo
        /// </summary>
        [XmlElement("placa")]
        public string Placa { get; set; }

        /// <summary>
        /// RENAVAM do veículo
        /// </summary>
        [XmlElement("RENAVAM")]
        public string Renavam { get; set; }

        /// <summary>
        /// Dados do proprietário do veículo
        /// </summary>
        [XmlElement("prop")]
        public DadosProprietario Proprietario { get; set; }

        /// <summary>
        /// Estado onde o veículo está licenciado
        /// Utilizar a Tabela do IBGE
        /// </summary>
        [XmlElement("UF")]
        public string UF { get; set; }
    }

    /// <summary>
    /// Owner data. CPF and CNPJ are two separate properties, and each one that is set gets written.
    /// </summary>
    public class DadosProprietario
    {
        /// <summary>
        /// CPF do proprietário do veículo
        /// </summary>
        [XmlElement("CPF")]
        public string CPF { get; set; }

        /// <summary>
        /// CNPJ do proprietário do veículo
        /// </summary>
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        /// <summary>
        /// TAF do proprietário do veículo
        /// </summary>
        [XmlElement("TAF")]
        public string Registro { get; set; }

        /// <summary>
        /// Número do registro estadual do proprietário do veículo
        /// </summary>
        [XmlElement("NroRegEstadual")]
        public string NumeroRegistroEstadual { get; set; }

        /// <summary>
        /// Nome do proprietário do veículo
        /// </summary>
        [XmlElement("xNome")]
        public string Nome { get; set; }

        /// <summary>
        /// Inscrição estadual do proprietário do veículo
        /// </summary>
        [XmlElement("IE")]
        public string IE { get; set; }

        /// <summary>
        /// Estado do proprietário do veículo
        /// Utilizar a tabela do IBGE
        /// </summary>
        [XmlElement("UF")]
        public string UF { get; set; }

        /// <summary>
        /// Tipo do proprietário do veículo
        ///
        /// 0 – TAC Agregado
        /// 1 – TAC Independente
        /// 2 – Outros
        /// </summary>
        [XmlElement("tpProp")]
        public string Tipo { get; set; }
    }
}
