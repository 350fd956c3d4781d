/*
 * Defines the XML documents exchanged with an NFS-e web service as plain classes that
 * System.Xml.Serialization.XmlSerializer maps to and from elements. Each "Envio" class with an
 * XmlRoot is a request document built in code and then serialized. Each "Resposta" class is the
 * root that a returned document is deserialized into, and every one of them carries a
 * ListaMensagemRetorno for service messages next to its result. The tc* classes are nested blocks
 * shared by several roots, such as CPF/CNPJ identification, periods and the RPS declaration. Every
 * scalar value is a string, so the code that fills these objects must format dates, amounts and
 * codes, and a property left null is not written.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.NFS
{
    // ============================================================
    // CABEÇALHO
    // ============================================================

    public class NFSe_tcCabecalho
    {
        /// <summary>
        /// XmlAttribute makes versao an attribute of the header element, while versaoDados, which
        /// has no attribute, is written as a child element.
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }
        public string versaoDados { get; set; }
    }

    // ============================================================
    // ENVIO / RESPOSTA RPS
    // ============================================================

    [XmlRoot("GerarNfseEnvio")]
    [Serializable]
    public class NFSe_GerarNfseEnvio
    {
        /// <summary>
        /// The element is named Rps after this property, not after its type, and holds a single RPS
        /// declaration together with its raw signature.
        /// </summary>
        public NFSe_tcDeclaracaoPrestacaoServico Rps { get; set; }
    }

    /// <summary>
    /// A child element missing from the returned XML leaves its property null, so callers must test
    /// both ListaNfse and ListaMensagemRetorno before use.
    /// </summary>
    [XmlRoot("GerarNfseResposta")]
    [Serializable]
    public class NFSe_GerarNfseResposta
    {
        public NFSe_tcListaNfse ListaNfse { get; set; }
        public NFSe_tcListaMensagemRetorno ListaMensagemRetorno { get; set; }
    }

    // ============================================================
    // ENVIO / RESPOSTA CONSULTA POR RPS
    // ============================================================

    [XmlRoot("ConsultarNfseRpsEnvio")]
    [Serializable]
    public class NFSe_ConsultarNfseRpsEnvio
    {
        /// <summary>
        /// Together with Prestador, this identifies the RPS to look up, and Numero, Serie and Tipo
        /// are sent exactly as the strings that were set.
        /// </summary>
        public NFSe_tcIdentificacaoRps IdentificacaoRps { get; set; }

        public NFSe_tcIdentificacaoPrestador Prestador { get; set; }
    }

    [XmlRoot("ConsultarNfseRpsResposta")]
    [Serializable]
    public class NFSe_ConsultarNfseRpsResposta
    {
        /// <summary>
        /// This response holds one CompNfse directly, while the other query responses wrap theirs
        /// in a NFSe_tcListaNfse.
        /// </summary>
        public NFSe_tcCompNfse CompNfse { get; set; }
        public NFSe_tcListaMensagemRetorno ListaMensagemRetorno { get; set; }
    }

    // ============================================================
    // ENVIO / RESPOSTA CONSULTA SERVIÇO PRESTADO
    // ============================================================

    [XmlRoot("ConsultarNfseServicoPrestadoEnvio")]
    [Serializable]
    public class NFSe_ConsultarNfseServicoPrestadoEnvio
    {
        // Campo obrigatório 'Prestador' conforme item "1"
        public NFSe_tcIdentificacaoPrestador Prestador { get; set; }

        // Campo obrigatório conforme item "2" - informar número da NFS-e OU período
        public string NumeroNfse { get; set; }

        // Campo obrigatório conforme item "2" - informar período OU número da NFS-e
        public NFSe_tcPeriodo PeriodoEmissao { get; set; }

        // Campo opcional conforme item "3"
        public NFSe_tcPeriodo PeriodoCompetencia { get; set; }

        // Campo opcional conforme item "4"
        public NFSe_tcIdentificacaoTomador Tomador { get; set; }

        // Campo opcional conforme item "5"
        public NFSe_tcIdentificacaoIntermediario Intermediario { get; set; }

        // Campo opcional conforme item "6"
        public string Pagina { get; set; }
    }

    /// <summary>
    /// The request class above does not check the either-or rule between NumeroNfse and
    /// PeriodoEmissao, so setting both writes both elements, and Pagina is passed through unparsed.
    /// </summary>
    [XmlRoot("ConsultarNfseServicoPrestadoResposta")]
    [Serializable]
    public class NFSe_ConsultarNfseServicoPrestadoResposta
    {
        public NFSe_tcListaNfse ListaNfse { get; set; }
        public NFSe_tcListaMensagemRetorno ListaMensagemRetorno { get; set; }
    }

    // ============================================================
    // ENVIO / RESPOSTA CONSULTA SERVIÇO TOMADO
    // ============================================================

    [XmlRoot("ConsultarNfseServicoTomadoEnvio")]
    [Serializable]
    public class NFSe_ConsultarNfseServicoTomadoEnvio
    {
        // Campo obrigatório conforme item "1"
        public NFSe_tcIdentificacaoConsulente Consulente { get; set; }

        // Campo obrigatório conforme item "2" - informar número da NFS-e OU período
        public string NumeroNfse { get; set; }

        // Campo obrigatório conforme item "2" - informar período OU número da NFS-e
        public NFSe_tcPeriodo PeriodoEmissao { get; set; }

        // Campo opcional conforme item "3"
        public NFSe_tcPeriodo PeriodoCompetencia { get; set; }

        // Campo opcional conforme item "4"
        public NFSe_tcIdentificacaoPrestador Prestador { get; set; }

        // Campo opcional conforme item "5"
        public NFSe_tcIdentificacaoTomador Tomador { get; set; }

        // Campo opcional conforme item "6"
        public NFSe_tcIdentificacaoIntermediario Intermediario { get; set; }

        // Campo opcional conforme item "7"
        public string Pagina { get; set; }
    }

    [XmlRoot("ConsultarNfseServicoTomadoResposta")]
    [Serializable]
    public class NFSe_ConsultarNfseServicoTomadoResposta
    {
        /// <summary>
        /// The response shape matches the prestado query, so code that reads ListaNfse can be
        /// shared between the two.
        /// </summary>
        public NFSe_tcListaNfse ListaNfse { get; set; }
        public NFSe_tcListaMensagemRetorno ListaMensagemRetorno { get; set; }
    }

    // ============================================================
    // ENVIO / RESPOSTA CONSULTA FAIXA
    // ============================================================

    [XmlRoot("ConsultarNfseFaixaEnvio")]
    [Serializable]
    public class NFSe_ConsultarNfseFaixaEnvio
    {
        // Campo obrigatório 'Prestador' conforme item "1"
        public NFSe_tcIdentificacaoPrestador Prestador { get; set; }

        // Campo obrigatório conforme item "2"
        public NFSe_tcFaixa Faixa { get; set; }

        // Campo opcional conforme item "3"
        public string Pagina { get; set; }
    }

    /// <summary>
    /// NFSe_tcFaixa bounds are plain strings with no ordering check, so an inverted range reaches
    /// the service exactly as it was set.
    /// </summary>
    [XmlRoot("ConsultarNfseFaixaResposta")]
    [Serializable]
    public class NFSe_ConsultarNfseFaixaResposta
    {
        public NFSe_tcListaNfse ListaNfse { get; set; }
        public NFSe_tcListaMensagemRetorno ListaMensagemRetorno { get; set; }
    }

    // ============================================================
    // ENVIO / RESPOSTA CONSULTA LOTE
    // ============================================================

    [XmlRoot("ConsultarLoteRpsResposta")]
    [Serializable]
    public class NFSe_ConsultarLoteRpsResposta
    {
        /// <summary>
        /// Situacao is the batch state kept as raw text. Entries in ListaMensagemRetornoLote each
        /// carry an IdentificacaoRps, which ties a message to one RPS of the batch, while
        /// ListaMensagemRetorno holds messages without that link.
        /// </summary>
        public string Situacao { get; set; }
        public NFSe_tcListaNfse ListaNfse { get; set; }
        public NFSe_tcListaMensagemRetorno ListaMensagemRetorno { get; set; }
        public NFSe_tcListaMensagemRetornoLote ListaMensagemRetornoLote { get; set; }
    }

    // ============================================================
    // RETORNO CANCELAMENTO
    // ============================================================

    public class NFSe_tcRetCancelamento
    {
        /// <summary>
        /// This class has no XmlRoot, so if it is serialized on its own, the root element takes the
        /// class name rather than a schema name.
        /// </summary>
        public NFSe_tcCancelamentoNfse NfseCancelamento { get; set; }
    }

    // ============================================================
    // IDENTIFICACAO
    // ============================================================

    public class NFSe_tcIdentificacaoRps
    {
        /// <summary>
        /// The same identification type is reused for RpsSubstituido and for per-RPS batch
        /// messages, so any change here alters all of those elements.
        /// </summary>
        public string Numero { get; set; }
        public string Serie { get; set; }
        public string Tipo { get; set; }
    }

    // ============================================================
    // ENDERECO / CONTATO
    // ============================================================

    public class NFSe_tcContato
    {
        public string Telefone { get; set; }

        public string Email { get; set; }
    }

    // ============================================================
    // CPF CNPJ
    // ============================================================

    public class NFSe_tcCpfCnpj
    {
        /// <summary>
        /// Both properties are optional strings. Each one that is non-null is written, and since
        /// nothing here chooses between them, setting both writes both elements.
        /// </summary>
        public string Cpf { get; set; }

        public string Cnpj { get; set; }
    }

    // ============================================================
    // CONSULTA NFSe
    // ============================================================

    public class NFSe_tcIdentificacaoPrestador
    {
        /// <summary>
        /// The Intermediario, Tomador and Consulente identifications below have the same members
        /// but are separate types, so a value of one cannot be assigned to a property typed as
        /// another.
        /// </summary>
        public NFSe_tcCpfCnpj CpfCnpj { get; set; }

        public string InscricaoMunicipal { get; set; }
    }

    // ============================================================
    // INTERMEDIARIO
    // ============================================================

    public class NFSe_tcIdentificacaoIntermediario
    {
        public NFSe_tcCpfCnpj CpfCnpj { get; set; }

        public string InscricaoMunicipal { get; set; }
    }

    // ============================================================
    // CONSULTA NFSe
    // ============================================================

    public class NFSe_tcIdentificacaoTomador
    {
        public NFSe_tcCpfCnpj CpfCnpj { get; set; }

        public string InscricaoMunicipal { get; set; }
    }

    // ============================================================
    // CONSULTA NFSe
    // ============================================================

    public class NFSe_tcIdentificacaoConsulente
    {
        public NFSe_tcCpfCnpj CpfCnpj { get; set; }

        public string InscricaoMunicipal { get; set; }
    }

    /// <summary>
    /// Both values are strings with no length or format check.
    /// </summary>
    public class NFSe_tcIdentificacaoOrgaoGerador
    {
        public string CodigoMunicipio { get; set; }
        public string Uf { get; set; }
    }

    // ============================================================
    // FAIXA
    // ============================================================

    public class NFSe_tcFaixa
    {
        /// <summary>
        /// For a range of 10 to 15, set NumeroNfseInicial to "10" and NumeroNfseFinal to "15". Both
        /// go out unchanged.
        /// </summary>
        public string NumeroNfseInicial { get; set; }
        public string NumeroNfseFinal { get; set; }
    }

    // ============================================================
    // PERIODO
    // ============================================================

    public class NFSe_tcPeriodo
    {
        /// <summary>
        /// No DateTime conversion happens here, so the caller must write both dates in the format
        /// the service expects.
        /// </summary>
        public string DataInicial { get; set; }
        public string DataFinal { get; set; }
    }

    // ============================================================
    // DADOS PRESTADOR
    // ============================================================

    public class NFSe_tcDadosPrestador
    {
        public NFSe_tcIdentificacaoPrestador IdentificacaoPrestador { get; set; }
        public string RazaoSocial { get; set; }
        public string NomeFantasia { get; set; }
        public NFSe_tcEndereco Endereco { get; set; }
        public NFSe_tcContato Contato { get; set; }
    }

    // ============================================================
    // DADOS TOMADOR
    // ============================================================

    public class NFSe_tcDadosTomador
    {
        public NFSe_tcIdentificacaoTomador IdentificacaoTomador { get; set; }
        public string NifTomador { get; set; }
        public string RazaoSocial { get; set; }
        public NFSe_tcEndereco Endereco { get; set; }
        public NFSe_tcContato Contato { get; set; }
    }

    // ============================================================
    // DADOS INTERMEDIARIO
    // ============================================================

    public class NFSe_tcDadosIntermediario
    {
        public NFSe_tcIdentificacaoIntermediario IdentificacaoIntermediario { get; set; }
        public string RazaoSocial { get; set; }
        /// <summary>
        /// XmlSerializer names the element after the property, so this element is written as
        /// CodigoMunicpio, and renaming the property would rename the element.
        /// </summary>
        public string CodigoMunicpio { get; set; }
    }

    // ============================================================
    // NFSE E LISTAS
    // ============================================================

    public class NFSe_tcInfNfse
    {
        /// <summary>
        /// Written as an Id attribute on this element, and when it is null, no attribute appears.
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }
        public NFSe_tcDeclaracaoPrestacaoServico DeclaracaoPrestacaoServico { get; set; }
        public string Numero { get; set; }
        public string IdentificacaoRps { get; set; }
        public string CodigoVerificacao { get; set; }
        public string DataEmissao { get; set; }
        public string NfseSubstituida { get; set; }
        public string OutrasInformacoes { get; set; }
        public NFSe_tcValoresNfse ValoresNfse { get; set; }
        public string ValorCredito { get; set; }
        /// <summary>
        /// Full provider data, including name, address and contact, whereas the declaration inside
        /// only carries NFSe_tcIdentificacaoPrestador.
        /// </summary>
        public NFSe_tcDadosPrestador PrestadorServico { get; set; }
        public NFSe_tcIdentificacaoOrgaoGerador OrgaoGerador { get; set; }
    }

    // ============================================================
    // CANCELAMENTO
    // ============================================================

    [Serializable]
    public class NFSe_tcInfPedidoCancelamento
    {
        /// <summary>
        /// The cancellation request body names the note through IdentificacaoNfse and gives a
        /// CodigoCancelamento string.
        /// </summary>
        public NFSe_tcIdentificacaoNfse IdentificacaoNfse { get; set; }
        public string CodigoCancelamento { get; set; }
    }

    /// <summary>
    /// This type carries more than identification, and any of its members left null, such as
    /// DescricaoCancelamento, is simply omitted from the element.
    /// </summary>
    public class NFSe_tcIdentificacaoNfse
    {
        public string Id { get; set; }
        public string Numero { get; set; }
        public NFSe_tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        /// <summary>
        /// The element name follows the property spelling CodigoMunicpio, the same as in
        /// NFSe_tcDadosIntermediario.
        /// </summary>
        public string CodigoMunicpio { get; set; }
        public string CodigoVerificacao { get; set; }
        public string DescricaoCancelamento { get; set; }
    }

    /// <summary>
    /// Informa os dados da NFS-e cancelada.
    /// </summary>
    public class NFSe_tcCancelamentoNfse
    {
        /// <summary>
        /// Informar em caso de versão diferente do ‘2.03’.
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }

        /// <summary>
        /// Confirmacao nests the confirmed Pedido together with the DataHora string.
        /// </summary>
        public NFSe_tcConfirmacaoCancelamento Confirmacao { get; set; }

        public string Signature { get; set; }
    }

    public class NFSe_tcConfirmacaoCancelamento
    {
        /// <summary>
        /// Serialized as the Id attribute of Confirmacao.
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }
        public string DataHora { get; set; }
        public NFSe_tcPedidoCancelamento Pedido { get; set; }
    }

    /// <summary>
    /// This type is shared by NFSe_tcConfirmacaoCancelamento.Pedido and
    /// NFSe_SubstituicaoNfse.Pedido, so both carry the same request block with its raw signature
    /// element.
    /// </summary>
    public class NFSe_tcPedidoCancelamento
    {
        public NFSe_tcInfPedidoCancelamento InfPedidoCancelamento { get; set; }

        // The XML signature of the signed element above, kept as it came.
        [XmlAnyElement]
        public XmlElement Signature { get; set; }
    }

    /// <summary>
    /// Combines a cancellation request (Pedido) and a new RPS declaration (Rps) under one
    /// SubstituicaoNfse element, which has its own Id attribute.
    /// </summary>
    [XmlRoot("SubstituirNfseEnvio")]
    [Serializable]
    public class NFSe_SubstituirNfseEnvio
    {
        public NFSe_SubstituicaoNfse SubstituicaoNfse { get; set; }

        public string Signature { get; set; }
    }

    [Serializable]
    public class NFSe_SubstituicaoNfse
    {
        [XmlAttribute]
        public string Id { get; set; }
        public NFSe_tcPedidoCancelamento Pedido { get; set; }
        public NFSe_tcDeclaracaoPrestacaoServico Rps { get; set; }
    }

    [XmlRoot("SubstituirNfseResposta")]
    [Serializable]
    public class NFSe_SubstituirNfseResposta
    {
        /// <summary>
        /// RetSubstituicao pairs two NFSe_tcListaNfse values, NfseSubstituida and
        /// NfseSubstituidora, each with its own CompNfse list.
        /// </summary>
        public NFSe_RetSubstituicao RetSubstituicao { get; set; }
        public NFSe_tcListaMensagemRetorno ListaMensagemRetorno { get; set; }
    }

    [Serializable]
    public class NFSe_RetSubstituicao
    {
        public NFSe_tcListaNfse NfseSubstituida { get; set; }
        public NFSe_tcListaNfse NfseSubstituidora { get; set; }
    }

    // ============================================================
    // EMISSAO LOTE RPS
    // ============================================================

    [XmlRoot("EnviarLoteRpsEnvio")]
    [Serializable]
    public class NFSe_EnviarLoteRpsEnvio
    {
        /// <summary>
        /// The asynchronous send wraps one LoteRps, and its response returns only receipt data:
        /// NumeroLote, DataRecebimento, Protocolo and messages.
        /// </summary>
        public NFSe_tcLoteRps LoteRps { get; set; }

        public string Signature { get; set; }
    }

    [XmlRoot("EnviarLoteRpsResposta")]
    [Serializable]
    public class NFSe_EnviarLoteRpsResposta
    {
        public string NumeroLote { get; set; }
        public string DataRecebimento { get; set; }
        public string Protocolo { get; set; }
        public NFSe_tcListaMensagemRetorno ListaMensagemRetorno { get; set; }
    }

    /// <summary>
    /// QuantidadeRps is a string that nothing here derives from ListaRps.Rps, so the caller sets it
    /// to match; for a list of three declarations it would be "3".
    /// </summary>
    public class NFSe_tcLoteRps
    {
        /// <summary>
        /// Both versao and Id are written as attributes of LoteRps, and either one is omitted when
        /// null.
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }

        [XmlAttribute]
        public string Id { get; set; }

        public string NumeroLote { get; set; }

        public NFSe_tcCpfCnpj CpfCnpj { get; set; }

        public string InscricaoMunicipal { get; set; }

        public string QuantidadeRps { get; set; }

        public NFSe_tcLoteRpsLst ListaRps { get; set; }
    }

    public class NFSe_tcLoteRpsLst
    {
        /// <summary>
        /// Each declaration is written as a repeated Rps child directly under ListaRps, with no
        /// extra element for the list itself. For example, two entries produce ListaRps containing
        /// two Rps elements.
        /// </summary>
        [XmlElement("Rps")]
        public List<NFSe_tcDeclaracaoPrestacaoServico> Rps { get; set; }
    }

    // ============================================================
    // EMISSAO LOTE RPS SINCRONO
    // ============================================================

    [XmlRoot("EnviarLoteRpsSincronoEnvio")]
    [Serializable]
    public class NFSe_EnviarLoteRpsSincronoEnvio
    {
        /// <summary>
        /// The request body is identical to NFSe_EnviarLoteRpsEnvio, and only the root element name
        /// differs.
        /// </summary>
        public NFSe_tcLoteRps LoteRps { get; set; }

        public string Signature { get; set; }
    }

    /// <summary>
    /// This response combines the receipt fields of EnviarLoteRpsResposta with the ListaNfse and
    /// per-RPS messages also found in ConsultarLoteRpsResposta.
    /// </summary>
    [XmlRoot("EnviarLoteRpsSincronoResposta")]
    [Serializable]
    public class NFSe_EnviarLoteRpsSincronoResposta
    {
        public string NumeroLote { get; set; }
        public string DataRecebimento { get; set; }
        public string Protocolo { get; set; }
        public NFSe_tcListaNfse ListaNfse { get; set; }
        public NFSe_tcListaMensagemRetorno ListaMensagemRetorno { get; set; }
        public NFSe_tcListaMensagemRetornoLote ListaMensagemRetornoLote { get; set; }
    }

    /// <summary>
    /// This declaration type is reused by GerarNfseEnvio.Rps, ListaRps, SubstituicaoNfse.Rps and
    /// InfNfse.DeclaracaoPrestacaoServico, so any change here affects all of those documents.
    /// </summary>
    public class NFSe_tcDeclaracaoPrestacaoServico
    {
        public NFSe_tcInfDeclaracaoPrestacaoServico InfDeclaracaoPrestacaoServico { get; set; }

        // The XML signature of the signed element above, kept as it came.
        [XmlAnyElement]
        public XmlElement Signature { get; set; }
    }

    /// <summary>
    /// RpsSubstituido reuses NFSe_tcIdentificacaoRps, and Status and DataEmissao are raw strings.
    /// </summary>
    public class NFSe_tcInfRps
    {
        [XmlAttribute]
        public string Id { get; set; }

        public NFSe_tcIdentificacaoRps IdentificacaoRps { get; set; }

        public string DataEmissao { get; set; }

        public string Status { get; set; }

        public NFSe_tcIdentificacaoRps RpsSubstituido { get; set; }
    }

    public class NFSe_tcInfDeclaracaoPrestacaoServico
    {
        /// <summary>
        /// Written as an attribute of InfDeclaracaoPrestacaoServico, and when it is left null, no
        /// Id attribute is written.
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }

        public NFSe_tcInfRps Rps { get; set; }

        public string Competencia { get; set; }

        public NFSe_tcDadosServico Servico { get; set; }

        public NFSe_tcIdentificacaoPrestador Prestador { get; set; }

        public NFSe_tcDadosTomador Tomador { get; set; }

        /// <summary>
        /// The element takes the property name IdentificacaoIntermediario even though it holds the
        /// full NFSe_tcDadosIntermediario data, not just an identification.
        /// </summary>
        public NFSe_tcDadosIntermediario IdentificacaoIntermediario { get; set; }

        /// <summary>
        /// The element is written as ContrucaoCivil, exactly as the property is spelled, and
        /// CodigodaObra inside it follows the same rule.
        /// </summary>
        public NFSe_tcDadosConstrucaoCivil ContrucaoCivil { get; set; }

        public string RegimeEspecialTributacao { get; set; }

        public string OptanteSimplesNacional { get; set; }

        public string IncentivoFiscal { get; set; }
    }

    public class NFSe_tcDadosConstrucaoCivil
    {
        public string CodigodaObra { get; set; }

        public string Art { get; set; }
    }

    // ============================================================
    // CONSULTA DE NFSe POR RPS ----
    // ============================================================

    /// <summary>
    /// Informa os dados da NFS-e consultada.
    /// </summary>
    public class NFSe_tcCompNfse
    {
        /// <summary>
        /// Nfse appears once, while NfseCancelamento and NfseSubstituicao are repeated directly
        /// under CompNfse, so a note with neither has no such child elements.
        /// </summary>
        public NFSe_tcNfse Nfse { get; set; }

        [XmlElement("NfseCancelamento")]
        public List<NFSe_tcCancelamentoNfse> NfseCancelamento { get; set; }

        [XmlElement("NfseSubstituicao")]
        public List<NFSe_tcSubstituicaoNfse> NfseSubstituicao { get; set; }
    }

    /// <summary>
    /// Informa os dados da NFS-e.
    /// </summary>
    public class NFSe_tcNfse
    {
        /// <summary>
        /// Informar em caso de versão diferente do ‘2.03’.
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }

        public NFSe_tcInfNfse InfNfse { get; set; }

        public string Signature { get; set; }
    }

    // ============================================================
    // LISTA DE NFSe E MENSAGENS
    // ============================================================

    public class NFSe_tcListaNfse
    {
        /// <summary>
        /// Each CompNfse is a repeated sibling directly inside ListaNfse, with no wrapper, so
        /// several notes come back as several CompNfse elements.
        /// </summary>
        [XmlElement("CompNfse")]
        public List<NFSe_tcCompNfse> CompNfse { get; set; }

        // Campo "Alertas" na documentação 
        public NFSe_tcListaMensagemAlertaRetorno ListaMensagemAlertaRetorno { get; set; }

        /// <summary>
        /// ProximaPagina is kept as raw text and is never parsed here.
        /// </summary>
        public string ProximaPagina { get; set; }
    }

    public class NFSe_tcListaMensagemAlertaRetorno
    {
        /// <summary>
        /// Alert and error lists use the same MensagemRetorno element and entry type, so only the
        /// enclosing element name, taken from the property, tells them apart.
        /// </summary>
        [XmlElement("MensagemRetorno")]
        public List<NFSe_tcMensagemRetorno> MensagemRetorno { get; set; }
    }

    public class NFSe_tcListaMensagemRetorno
    {
        [XmlElement("MensagemRetorno")]
        public List<NFSe_tcMensagemRetorno> MensagemRetorno { get; set; }
    }

    public class NFSe_tcListaMensagemRetornoLote
    {
        /// <summary>
        /// This list uses the same MensagemRetorno element name, but its entries are
        /// NFSe_tcMensagemRetornoLote, which adds IdentificacaoRps and has no Correcao.
        /// </summary>
        [XmlElement("MensagemRetorno")]
        public List<NFSe_tcMensagemRetornoLote> MensagemRetorno { get; set; }
    }

    // ============================================================
    // MENSAGENS RETORNO
    // ============================================================

    public class NFSe_tcMensagemRetorno
    {
        /// <summary>
        /// Codigo, Mensagem and Correcao are all passed through as strings, with no mapping of
        /// codes.
        /// </summary>
        public string Codigo { get; set; }
        public string Mensagem { get; set; }
        public string Correcao { get; set; }
    }

    public class NFSe_tcMensagemRetornoLote
    {
        public NFSe_tcIdentificacaoRps IdentificacaoRps { get; set; }
        public string Codigo { get; set; }
        public string Mensagem { get; set; }
    }
    #region "SUBSTITUICAO"
    public class NFSe_tcInfSubstituicaoNfse
    {
        [XmlAttribute]
        public string Id { get; set; }
        /// <summary>
        /// NfseSubstituidora is a plain string here, whereas NFSe_RetSubstituicao carries full note
        /// lists under the same name.
        /// </summary>
        public string NfseSubstituidora { get; set; }
    }

    /// <summary>
    /// versao is an attribute, while Signature and SubstituicaoNfse are child elements, and each
    /// one is left out when null.
    /// </summary>
    public class NFSe_tcSubstituicaoNfse
    {
        [XmlAttribute]
        public string versao { get; set; }

        public string Signature { get; set; }

        public NFSe_tcInfSubstituicaoNfse SubstituicaoNfse { get; set; }
    }
    #endregion
}
