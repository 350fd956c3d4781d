using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Processed CTe wrapper. It can hold either CTeOS or CTe; each one that is set gets written.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("cteProc", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class CTeProc_Root
    {
        /// <summary>
        /// Version attribute of the wrapper.
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }

        /// <summary>
        /// CTeOS variant; a null value omits the element.
        /// </summary>
        [XmlElement("CTeOS", Namespace = "http://www.portalfiscal.inf.br/cte")]
        public CTeRootOS CTeOS { get; set; }

        /// <summary>
        /// Regular variant; a null value omits the element.
        /// </summary>
        [XmlElement("CTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
        public CTeRootNormal CTe { get; set; }

        /// <summary>
        /// Each authorization protocol becomes a repeated protCTe element.
        /// </summary>
        [XmlElement("protCTe")]
        public List<protCTe_Root> Protocolo { get; set; }

        /// <summary>
        /// Each processed event becomes a repeated procEventoCTe element.
        /// </summary>
        [XmlElement("procEventoCTe")]
        public List<procEventoCTe> Eventos { get; set; }
    }

    /// <summary>
    /// Tag de grupo para o protocolo de autorização de uso
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRoot(ElementName = "procEventoCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class procEventoCTe
    {
        /// <summary>
        /// Evento que foi enviado para o Sefaz
        /// </summary>
        [XmlElement("eventoCTe")]
        public eventoCTe Evento { get; set; }

        /// <summary>
        /// Response from the tax authority for the event sent.
        /// </summary>
        [XmlElement("retEventoCTe")]
        public retEventoCT RetornoEvento { get; set; }
    }

    /// <summary>
    /// Retorno do Sefaz relacionado ao evento enviado
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "retEventoCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class retEventoCT
    {
        /// <summary>
        /// Version attribute of the response.
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }

        /// <summary>
        /// Event information of the response.
        /// </summary>
        [XmlElement("infEvento")]
        public infEventoCT infEvento { get; set; }

        /// <summary>
        /// The authority's XML signature of the response, kept as it came.
        /// </summary>
        [XmlAnyElement("Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public XmlElement Signature { get; set; }

        /// <summary>
        /// Not marked XmlIgnore, so this is also serialized as an XmlRetorno element.
        /// </summary>
        public string XmlRetorno { get; set; }
    }

    /// <summary>
    /// Tag de identificação do evento
    /// </summary>
    public class infEventoCT
    {
        /// <summary>
        /// Id attribute of the event.
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }

        /// <summary>
        /// Código do Órgão de Recepção do Evento (código da UF do Ambiente Nacional - 90)
        /// Usar Código da Tabela do IBGE indicado nas Laterais
        ///
        /// 90 = Ambiente Nacional
        /// </summary>
        [XmlElement]
        public string cOrgao { get; set; }

        /// <summary>
        /// Identificação do Ambiente
        /// 1 = Produção
        /// 2 = Homologação
        /// </summary>
        [XmlElement]
        public string tpAmb { get; set; }

        /// <summary>
        /// Este campo só deve ser informado se a empresa optar por validar o certificado digital do transmissor e utilizará uma das seguintes regras:
        /// 1 – validar apenas CNPJ-Base;
        /// 2 – validar CNPJ completo.
        /// Se optar pela validação de seu certificado digital, o emitente deverá informar a sua razão social no campo xNome
        ///
        /// Se validando utilizar 1:
        /// Informar as 8 primeiras posições correspondentes ao CNPJ-Base
        /// Se validando utilizar 2:
        /// Informar os quatorze dígitos do CNPJ
        /// Se não validar o certificado digital, informar os quatorze dígitos do CNPJ do Autor do Evento
        /// </summary>
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        /// <summary>
        /// Este campo só deve ser informado se a empresa optar por validar o certificado digital do transmissor e utilizará uma das seguintes regras:
        /// 1 – validar apenas CNPJ-Base;
        /// 2 – validar CNPJ completo.
        /// Se optar pela validação de seu certificado digital, o emitente deverá informar a sua razão social no campo xNome
        ///
        /// Se validando utilizar 1:
        /// Informar as 8 primeiras posições correspondentes ao CNPJ-Base
        /// Se validando utilizar 2:
        /// Informar os quatorze dígitos do CNPJ
        /// Se não validar o certificado digital, informar os quatorze dígitos do CNPJ do Autor do Evento
        /// </summary>
        [XmlElement("CPF")]
        public string CPF { get; set; }

        /// <summary>
        /// Access key of the CTe the event refers to.
        /// </summary>
        [XmlElement]
        public string chCTe { get; set; }

        /// <summary>
        /// Data e hora do evento
        /// Formato AAAA-MM-DDTHH:MM:SSTZD (UTC)
        ///
        /// Obs: Verificar "Anexo II - Data e Hora no Projeto da NF-e".
        /// </summary>
        [XmlElement("dhEvento")]
        public string DataHora_Evento { get; set; }

        /// <summary>
        /// Event type code, passed through as the caller sets it.
        /// </summary>
        [XmlElement]
        public string tpEvento { get; set; }

        /// <summary>
        /// Enviar "1" exceto para:
        /// Carta de correção 1 até 20 (de 1 até o máximo de 20);
        /// Cancelamento por substituição "1" até maior nSeqEvento autorizado.
        /// </summary>
        [XmlElement]
        public string nSeqEvento { get; set; }

        /// <summary>
        /// Detail group. Each choice property that is set gets written, so only one should be
        /// filled.
        /// </summary>
        [XmlElement("detEvento")]
        public detEventoCT detEvento { get; set; }

        /// <summary>
        /// Versão do aplicativo que processou a CTe
        /// </summary>
        [XmlElement]
        public string verAplic { get; set; }

        /// <summary>
        /// Código do status da mensagem enviada
        /// </summary>
        [XmlElement]
        public string cStat { get; set; }

        /// <summary>
        /// Descrição literal do status da mensagem enviada
        ///
        /// Dentro da Nota devemos fazer um depara com a tabela disponibilizada no anexo VI do modelo, de forma que seja escrito nessa TAG o motivo que esta na tabela do anexo VI.
        /// </summary>
        public string xMotivo { get; set; }

        /// <summary>
        /// Evento
        ///
        /// "Cancelamento de CT-e autorizado"
        /// </summary>
        [XmlElement]
        public string xEvento { get; set; }

        /// <summary>
        /// Data e hora de registro do evento
        /// AAAA-MM-DDTHH:MM:SS
        /// </summary>
        [XmlElement]
        public string dhRegEvento { get; set; }

        /// <summary>
        /// Número do Protocolo de registro do evento
        /// </summary>
        [XmlElement]
        public string nProt { get; set; }
    }

    /// <summary>
    /// Grupo de informações de detalhamento do Evento.
    ///
    /// </summary>
    public class detEventoCT
    {
        /// <summary>
        /// Versão do evento
        /// </summary>
        [XmlAttribute]
        public string versaoEvento { get; set; }

        /// <summary>
        /// Informações do evento de cancelamento
        ///
        /// Posição do Choice: 1
        /// </summary>
        [XmlElement("evCancCTe")]
        public detEventoCT_Cancelamento CancelamentoEvento { get; set; }


           /// <summary>
        /// Informações do evento de GTV
        ///
        /// Posição do Choice: 1
        /// </summary>
        [XmlElement("evGTV")]
        public detEventoCT_Gtv GtvEvento { get; set; }

        /// <summary>
        /// Informações do evento de carta de correção
        ///
        /// Posição do Choice: 1
        /// </summary>
        [XmlElement("evCCeCTe")]
        public detEventoCT_CartaCorrecao CartaCorrecaoEvento { get; set; }

        /// <summary>
        /// Informações do Evento de Serviço em Desacordo
        ///
        /// Posição do Choice: 1
        /// </summary>
        [XmlElement("evPrestDesacordo")]
        public detEventoCT_ServicoDesacordo DesacordoEvento { get; set; }

        /// <summary>
        /// Informações do Evento de Concisão do Evento de Comprovante Entrega do CT-e (anulações)
        ///
        /// Posição do Choice: 1
        /// </summary>
        [XmlElement("evCECTe")]
        public detEventoCT_ComprovanteEntrega ComprovanteEntrega { get; set; }

        /// <summary>
        /// Informações do Evento de Concisão do Evento de Comprovante Entrega do CT-e (anulações)
        ///
        /// Posição do Choice: 1
        /// </summary>
        [XmlElement("evCancCECTe")]
        public detEventoCT_CancelamentoComprovanteEntrega ComprovanteEntregaCancelamento { get; set; }
    }

    /// <summary>
    /// Informações do evento de cancelamento
    /// </summary>
    public class detEventoCT_Cancelamento
    {
        /// <summary>
        /// Descrição do evento
        ///
        /// "Cancelamento de CT-e autorizado
        /// </summary>
        [XmlElement("descEvento")]
        public string Descricao { get; set; }

        /// <summary>
        /// Número do protocolo de autorização do CT que está sendo cancelado
        /// </summary>
        [XmlElement("nProt")]
        public string Protocolo { get; set; }

        /// <summary>
        /// Justificativa do cancelamento
        /// </summary>
        [XmlElement("xJust")]
        public string Justificativa { get; set; }
    }

    /// <summary>
    /// Informações do evento de GTV
    /// </summary>
    public class detEventoCT_Gtv
    {
        /// <summary>
        /// Descrição do evento
        ///
        /// "Guia de transporte de valores autorizado
        /// </summary>
        [XmlElement("descEvento")]
        public string Descricao { get; set; }

        /// <summary>
        /// Informações do Documento de Transporte de Valores - 1-300
        /// </summary>
        [XmlElement("infGTV")]
        public List<detEventoCT_Gtv_Info> Informacoes { get; set; }
    }

    /// <summary>
    /// GTV data for one transport document. Numero is the document number, and only one event is
    /// generated per GTV.
    /// </summary>
    public class detEventoCT_Gtv_Info {


        /// <summary>
        /// Número do Documento de Transporte de Valores
        /// Somente será gerado um evento por GTV
        /// </summary>
        [XmlElement("nDoc")]
        public string Numero { get; set; }

        /// <summary>
        /// Identifier of the document.
        /// </summary>
        [XmlElement("id")]
        public string ID { get; set; }

        /// <summary>
        /// Issue date.
        /// </summary>
        [XmlElement("dEmi")]
        public string DataEmissao { get; set; }

        /// <summary>
        /// Check digit.
        /// </summary>
        [XmlElement("nDV")]
        public string NumeroDigitoVerificador { get; set; }

        /// <summary>
        /// Cargo quantity.
        /// </summary>
        [XmlElement("qCarga")]
        public string QtdeCarga { get; set; }

        /// <summary>
        /// Vehicle plate.
        /// </summary>
        [XmlElement("placa")]
        public string Placa { get; set; }

        /// <summary>
        /// State of the vehicle.
        /// </summary>
        [XmlElement("UF")]
        public string Uf { get; set; }

        /// <summary>
        /// RNTRC registration.
        /// </summary>
        [XmlElement("RNTRC")]
        public string RNTRC { get; set; }

        /// <summary>
        /// Type and declared value of the cargo.
        /// </summary>
        [XmlElement("infEspecie")]
        public detEventoCT_Gtv_Info_Especie InformacaoEspecie { get; set; }

        /// <summary>
        /// Sender, using the same shape as the recipient.
        /// </summary>
        [XmlElement("rem")]
        public detEventoCT_Gtv_Info_RemetenteOuDestinatario Remetente { get; set; }

        /// <summary>
        /// Recipient, using the same shape as the sender.
        /// </summary>
        [XmlElement("dest")]
        public detEventoCT_Gtv_Info_RemetenteOuDestinatario Destinatario { get; set; }
    }

    /// <summary>
    /// Cargo type and declared value; the value is a string and is not checked here.
    /// </summary>
    public class detEventoCT_Gtv_Info_Especie
    {
        /// <summary>
        /// Descrição do tipo da GTV
        /// </summary>
        [XmlElement("tpEspecie")]
        public string Tipo { get; set; }

        /// <summary>
        /// Valor declarado da GTV
        /// </summary>
        [XmlElement("vEspecie")]
        public string Valor { get; set; }
    }

    /// <summary>
    /// Party shared by sender and recipient. CPF and CNPJ are two separate properties, and each one
    /// that is set gets written.
    /// </summary>
    public class detEventoCT_Gtv_Info_RemetenteOuDestinatario
    {
        /// <summary>
        /// CNPJ da filial dona
        /// </summary>
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        /// <summary>
        /// CPF da filial dona
        /// </summary>
        [XmlElement("CPF")]
        public string CPF { get; set; }

        /// <summary>
        /// Inscrição estadual da filial dona
        /// </summary>
        [XmlElement("IE")]
        public string Ie { get; set; }

        /// <summary>
        /// Sigla da UF que está localizada a filial
        /// </summary>
        [XmlElement("UF")]
        public string Uf { get; set; }

        /// <summary>
        /// Nome da filial
        /// </summary>
        [XmlElement("xNome")]
        public string Nome { get; set; }
    }

    /// <summary>
    /// Informações do Evento de Serviço em Desacordo
    /// </summary>
    public class detEventoCT_ServicoDesacordo
    {
        /// <summary>
        /// Descrição do evento
        ///
        /// "Prestação de Serviço em Desacordo"
        /// </summary>
        [XmlElement("descEvento")]
        public string Descricao { get; set; }

        /// <summary>
        /// Indica Desacordo na Operação de Prestação do Serviço
        ///
        /// 1 – Usar esta opção quando o desacordo no serviço for no prazo ou qualquer outro desacordo diferente da carga efetiva entregue.
        ///     Neste caso, deve-se indicar a observação informando que houve desacordo no Serviço
        /// 2 – Usar esta opção quando a carga do conhecimento for confirmada pelo tomador via Carta de Correção Eletrônica (CC-e).
        ///     Neste caso, deve-se indicar a observação informando que a carga do CT-e foi cancelada e substituída pela carga contida na CC-e vinculada
        ///
        /// Obs.: No evento, a observação é de preenchimento obrigatório, ou seja, na TAG do xObs deve conter a devida informação
        /// </summary>
        [XmlElement("indDesacordoOper")]
        public string IndicadorDesacordo { get; set; }

        /// <summary>
        /// Observação
        /// </summary>
        [XmlElement("xObs")]
        public string Observacao { get; set; }
    }

    /// <summary>
    /// informações do evento de carta de correção
    /// </summary>
    public class detEventoCT_CartaCorrecao
    {
        /// <summary>
        /// Descrição do evento
        ///
        /// "CC-e"
        /// </summary>
        [XmlElement("descEvento")]
        public string Descricao { get; set; }

        /// <summary>
        /// Informações de Correção - 1-1000
        /// </summary>
        [XmlElement("infCorrecao")]
        public List<detEventoCT_CartaCorrecao_Lista> Correcoes { get; set; }

        /// <summary>
        /// Condição de uso da Carta de Correção
        ///
        /// "A Carta de Correcao e disciplinada pelo Art. 58-B do CONVENIO/SINIEF 06/89: Fica permitida a utilização de carta de correção, para regularização de erro ocorrido na emissão de documentos fiscais relativos a prestação de serviço de transporte, desde que o erro nao esteja relacionado com:
        /// I - as variáveis que determinam o valor do imposto tais como: base de cálculo, alíquota, diferença de preço, quantidade, valor da prestação;
        /// II - a correção de dados cadastrais que implique mudança do emitente, tomador, remetente ou do destinatário;
        /// III - a data de emissão ou de saída."
        /// </summary>
        [XmlElement("xCondUso")]
        public string CondicaoDeUso { get; set; }
    }
}
