/*
 * Maps NF-e event requests (envEvento) to XML through XmlSerializer attributes. envEventoNFe wraps
 * one EventoNFe, whose infEvento carries the identifying data and a detEvento block with the
 * event-specific fields, next to a Signature element. The HP17_* classes are alternative detail
 * shapes for cancellation, correction letter and recipient confirmation, and each one fixes its
 * own descEvento text. All values are kept as strings, so formatting dates, sequence numbers and
 * codes is up to the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Net.Sockets;
using FenteDex.Framework.DFe.SignXml;

namespace FenteDex.Framework.DFe.NF
{
    /// <summary>
    /// Serialized as one envEvento element holding a single evento child, with both in the NF-e
    /// namespace.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "envEvento", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class envEventoNFe
    {
        [XmlAttribute("versao")]
        public String Versao { get; set; }
        [XmlElement("idLote")]
        public String IdLote { get; set; }
        [XmlElement("evento", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public EventoNFe Evento { get; set; }
    }

    [XmlRoot(ElementName = ("evento"), Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class EventoNFe
    {
        [XmlAttribute("versao")]
        public String Versao { get; set; }
        [XmlElement("infEvento")]
        public InfEventoNFe infEvento { get; set; }
        [XmlElement("Signature")]
        public Signature Signature { get; set; }
    }

    public class InfEventoNFe
    {
        /// <summary>
        /// A bare XmlAttribute uses the property name, so this is written as an attribute called Id
        /// on infEvento.
        /// </summary>
        [XmlAttribute]
        public String Id { get; set; }
        [XmlElement("cOrgao")]
        public String Orgao { get; set; }
        [XmlElement("tpAmb")]
        public String Ambiente { get; set; }
        /// <summary>
        /// CNPJ and CPF are both mapped, and the serializer omits an element whose string is null.
        /// Setting only one of them therefore puts just that identifier in the output.
        /// </summary>
        [XmlElement("CNPJ")]
        public String CNPJ { get; set; }
        [XmlElement("CPF")]
        public String CPF { get; set; }
        [XmlElement("chNFe")]
        public String ChaveAcesso { get; set; }
        [XmlElement("dhEvento")]
        public String DataHora_Evento { get; set; }
        [XmlElement("tpEvento")]
        public String Tipo_Evento { get; set; }
        [XmlElement("nSeqEvento")]
        public String Sequencial { get; set; }
        [XmlElement("verEvento")]
        public String Versao { get; set; }
        [XmlElement("detEvento")]
        public DetEventoNFe detEvento { get; set; }
    }

    public class DetEventoNFe
    {
        [XmlAttribute("versao")]
        public String Versao { get; set; }
        [XmlElement("descEvento")]
        public String DescricaoEvento { get; set; }
        [XmlElement("verAplic")]
        public String VersaoAplicacao { get; set; }

        [XmlElement("nProt")]
        public String Protocolo { get; set; }
        [XmlElement("nProtEvento")]
        public String ProtocoloEvento { get; set; }
        [XmlElement("xJust")]
        public String Justificativa { get; set; }
        [XmlElement("xCorrecao")]
        public String TextoCorrecao { get; set; }
        [XmlElement("xCondUso")]
        public String CondicaoUso { get; set; }
        /// <summary>
        /// Each list item is written as its own detPag element directly under detEvento, with no
        /// wrapping list element. A null or empty list writes none.
        /// </summary>
        [XmlElement("detPag")]
        public List<NFe_P17> Pagamentos { get; set; }
    }

    /// <summary>
    /// Without mapping attributes, each property becomes a child element named exactly like the
    /// property, in declaration order, and null values are left out.
    /// </summary>
    public class NFe_P17
    {
        public String indPag { get; set; }
        public String tPag { get; set; }
        public String xPag { get; set; }
        public String vPag { get; set; }
        public String dPag { get; set; }
        public String CNPJPag { get; set; }
        public String UFPag { get; set; }
        public String CNPJIF { get; set; }
        public String tBand { get; set; }
        public String cAut { get; set; }
        public String CNPJReceb { get; set; }
        public String UFReceb { get; set; }
    }

    /// <summary>
    /// The description text is fixed, so only the version, protocol and justification are supplied
    /// by the caller.
    /// </summary>
    public class HP17_cancNFe : INFe_HP17
    {
        [XmlAttribute("versao")]
        public String Versao { get; set; }
        [XmlElement("descEvento", IsNullable = false)]
        public String DescricaoEvento
        {
            get { return "Cancelamento"; }
        }
        [XmlElement("nProt")]
        public String Protocolo { get; set; }
        [XmlElement("xJust")]
        public String Justificativa { get; set; }
    }

    public class HP17_envCCe : INFe_HP17
    {
        private StringBuilder szConUso;
        /// <summary>
        /// Builds the usage-conditions text once per instance in a fixed order of fragments.
        /// CondicaoUso reads from this builder, so every correction letter carries the same text.
        /// </summary>
        public HP17_envCCe()
        {
            szConUso = new StringBuilder();
            szConUso.Append("A Carta de Correção é disciplinada pelo § 1º-A do art. 7º do ");
            szConUso.Append("Convênio S/N, de 15 de dezembro de 1970 e ");
            szConUso.Append("pode ser utilizada para regularização de erro ocorrido na ");
            szConUso.Append("emissão de documento fiscal, desde que o erro não esteja ");
            szConUso.Append("relacionado com: I - as variáveis que determinam o valor ");
            szConUso.Append("do imposto tais como: base de cálculo, alíquota, diferença ");
            szConUso.Append("de preço, quantidade, valor da operação ou da prestação; ");
            szConUso.Append("II - a correção de dados cadastrais que implique mudança ");
            szConUso.Append("do remetente ou do destinatário; III - a data de emissão ou de saída.");
        }

        [XmlAttribute("versao")]
        public String Versao { get; set; }
        [XmlElement("descEvento", IsNullable = false)]
        public String DescricaoEvento
        {
            get { return "Carta de Correção"; }
        }

        [XmlElement("xCorrecao")]
        public String TextoCorrecao { get; set; }

        /// <summary>
        /// Whatever is assigned, the getter always yields the text built in the constructor.
        /// </summary>
        [XmlElement("xCondUso")]
        public String CondicaoUso
        {
            get { return szConUso.ToString(); }
            set { value = szConUso.ToString(); }
        }
    }

    public class HP17_envConfRecebto : INFe_HP17
    {
        private string _descricaoevento;

        /// <summary>
        /// Tipo is matched against four event type codes, and each one picks its description. Any
        /// other code, including null, matches no case and leaves DescricaoEvento null.
        /// </summary>
        public HP17_envConfRecebto(string Tipo)
        {
            switch (Tipo)
            {
                case "210200":
                    _descricaoevento = "Confirmacao da Operacao";
                    break;
                case "210210":
                    _descricaoevento = "Ciencia da Operacao";
                    break;
                case "210220":
                    _descricaoevento = "Desconhecimento da Operacao";
                    break;
                case "210240":
                    _descricaoevento = "Operação não Realizada";
                    break;
            }
        }

        [XmlAttribute("versao")]
        public String Versao { get; set; }
        [XmlElement("descEvento", IsNullable = false)]
        public String DescricaoEvento
        {
            get { return _descricaoevento; }
        }

        [XmlElement("xJust")]
        public String Justificativa { get; set; }
    }
}
