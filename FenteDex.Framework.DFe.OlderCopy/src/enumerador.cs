/*
 * Lists the event type codes for NF-e/NFC-e and for CT-e as enums. Each member's XML text and
 * integer value are the same code, so it round-trips through XmlSerializer as that number and
 * casts to it as an int.
 */
using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe
{
    [Serializable, XmlType(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public enum EventosNFeNFCe
    {
        [XmlEnum("110110")] CartaCorrecao = 110110,
        [XmlEnum("110111")] Cancelamento = 110111,
        [XmlEnum("110140")] EPEC = 110140,
        [XmlEnum("210200")] ManifestacaoDest_ConfirmacaoOperacao = 210200,
        [XmlEnum("210220")] ManifestacaoDest_DesconhecimentoOperacao = 210220,
        [XmlEnum("210240")] ManifestacaoDest_OperacaoNaoRealizada = 210240,
        [XmlEnum("210210")] ManifestacaoDest_CienciaOperacao = 210210,
    }
    /// <summary>
    /// This enum shares codes 110110 and 110111 with EventosNFeNFCe but sits in the cte namespace,
    /// which keeps the two types apart.
    /// </summary>
    [Serializable, XmlType(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public enum CteEventos
    {
        [XmlEnum("110110")] CartaCorrecao = 110110,
        [XmlEnum("110111")] Cancelamento = 110111,
        [XmlEnum("110160")] RegistroMultimodal = 110160,
        [XmlEnum("110170")] InformacoesGTV = 110170,
        [XmlEnum("110180")] ComprovanteEntrega = 110180,
        [XmlEnum("110181")] CancelamentoComprovante = 110181,
        [XmlEnum("610110")] ServicoEmDesacordo = 610110
    }
    
}
