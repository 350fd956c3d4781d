/*
 * Builds the parts of an NF-e/NFC-e submission that depend on the emission record: it re-stamps
 * and re-signs a stored XML, builds the consumer QR-code query URL, and turns a sale's card
 * movements into payment groups. UpdateXml_Envia reads the envelope XML and the T008 record from
 * ParametersMakeXml and signs the result with the class's Certificado. QrCode uses the same
 * document data plus the CSC data. GetFormasPgtos_CartaoOld queries DbContext and throws when a
 * card's supplier or brand code is missing.
 */
using System;
using System.Collections.Generic;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using FenteDex.Services.Dfe.Communication.Utils;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce_v400 : ServiceController, IDocumento
    {
        #region Métodos Privados
        /// <summary>
        /// Re-stamps the stored submission XML from the T008 record and returns the newly signed
        /// string.
        /// </summary>
        private string UpdateXml_Envia(ParametersMakeXml parameters)
        {
            //Atribuir data-hora a NFe/NFCe
            var xml = XElement.Parse(parameters.NFeNFCe_Fiscal.Envio.Xml);

            // Removes the root's last child node so the document is signed again from its
            // remaining content at the end of the method.
            xml.LastNode.Remove();

            // Model "55" takes the TimeZoneNfe suffix and any other model takes TimeZoneNfce, so a
            // value becomes "yyyy-MM-ddTHH:mm:ss" followed by that suffix.
            var dataHora = parameters.T008.T008_DataHora.ToString("yyyy-MM-ddTHH:mm:ss") + (parameters.T008.T008_Modelo == "55" ? TimeZoneNfe : TimeZoneNfce);

            // Each step is null-conditional, so if infNFe, ide or dhEmi is absent the XML is left
            // unchanged rather than failing.
            xml.Element(ExtensionsUsage.GetXName("infNFe", Doc))?
                .Element(ExtensionsUsage.GetXName("ide", Doc))?
                .Element(ExtensionsUsage.GetXName("dhEmi", Doc))?.SetValue(dataHora);

            // The emission type is the single character at index 34 (the 35th) of the T008 access
            // key.
            xml.Element(ExtensionsUsage.GetXName("infNFe", Doc))?
                .Element(ExtensionsUsage.GetXName("ide", Doc))?
                .Element(ExtensionsUsage.GetXName("tpEmis", Doc))?.SetValue(parameters.T008.T008_ChaveAcesso.Substring(34, 1));

            // When a status-query protocol exists, its access key is compared with this document
            // before the Id is replaced.
            if (parameters.NFeNFCe_Fiscal.ProtocoloConsultaSituacao != null)
            {
                // Index 35 for 8 characters gives cNF and index 25 for 9 characters gives nNF;
                // int.Parse throws on non-digit text.
                var cNF = int.Parse(parameters.NFeNFCe_Fiscal.ProtocoloConsultaSituacao.ChaveAcesso.Substring(35, 8));
                var nNF = int.Parse(parameters.NFeNFCe_Fiscal.ProtocoloConsultaSituacao.ChaveAcesso.Substring(25, 9));

                // Values are compared as integers, so "00012345" and "12345" count as equal.
                if (cNF == int.Parse(parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Identificacao.cNF) &&
                    nNF == int.Parse(parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Identificacao.nNF))
                {
                    // Sets the first attribute of infNFe to "NFe" plus the T008 access key.
                    xml.Element(ExtensionsUsage.GetXName("infNFe", Doc)).FirstAttribute.SetValue("NFe" + parameters.T008.T008_ChaveAcesso);
                }
            }

            return XmlTools.Sign(xml.ToString(), Certificado, "infNFe", "NFe", IsCertificateBD);
        }

        /// <summary>
        /// Returns UrlConsulta with the "p" query parameter holding the payload from the QRCode
        /// builders.
        /// </summary>
        private string QrCode(ParametersMakeXml parameters, string DigVal, string UrlConsulta)
        {
            // Drops the first three characters of the document Id, leaving the key that goes into
            // the payload.
            var chNFe = parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Id.Substring(3);
            var versaoNota = SettingFileStatic.Config_Dfe_Ambiente.ToString();
            // Characters 8–9 of a "yyyy-MM-ddTHH:mm:ss" timestamp are the day, for example
            // "yyyy-MM-17T10:00:00" gives "17".
            var diaEmissao = parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Identificacao.dhEmi.Substring(8, 2);
            var valorTotal = parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Totais.ICMSTot.vNF;
            string tipoDoc = string.Empty;
            var documento = string.Empty;

            // CNPJ takes precedence over CPF: "1" marks a CNPJ, "2" a CPF, and with neither both
            // values stay empty.
            if (!string.IsNullOrEmpty(parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Destinatario?.CNPJ))
            {
                documento = parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Destinatario?.CNPJ?.RemoveIlegalChars() ?? string.Empty;
                tipoDoc = "1";
            }
            else if (!string.IsNullOrEmpty(parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Destinatario?.CPF))
            {
                documento = parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Destinatario?.CPF?.RemoveIlegalChars() ?? string.Empty;
                tipoDoc = "2";
            }

            string urlQrCode = string.Empty;
            // UF code "52" uses the v3 builders; every other UF uses v2.
            if (parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Identificacao.cUF == "52")
            {
                // tpEmis "1" needs only the key and version; any other value also passes day,
                // total, digest, recipient and the certificate.
                urlQrCode = (parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Identificacao.tpEmis == "1") ?
                    QRCode.GetUrlQrCode_NFCe_v3(chNFe, versaoNota)
                    :
                    QRCode.GetUrlQrCode_NFCe_v3(Certificado, chNFe, versaoNota, diaEmissao, valorTotal, tipoDoc, documento, DigVal, parameters.DadosCscNFce);
            }
            else
            {
                urlQrCode = (parameters.NFeNFCe_Fiscal.NFeNFCe.Dados.Identificacao.tpEmis == "1")
                    ? QRCode.GetUrlQrCode_NFCe_v2(chNFe, versaoNota, parameters.DadosCscNFce)
                    : QRCode.GetUrlQrCode_NFCe_v2(chNFe, versaoNota, diaEmissao, valorTotal, DigVal, parameters.DadosCscNFce);
            }

            // Avoids a doubled "?": ".../qrcode?" becomes ".../qrcode?p=..." and ".../qrcode" gets
            // "?p=" added.
            return UrlConsulta.EndsWith("?") ? UrlConsulta + "p=" + urlQrCode : UrlConsulta + "?p=" + urlQrCode;
        }

        /// <summary>
        /// Builds one payment group per card movement of the sale, in query order.
        /// </summary>
        private List<NFe_YA01> GetFormasPgtos_CartaoOld(int IdVenda)
        {
            List<NFe_YA01> _NFe_YA01 = new List<NFe_YA01>();

            // The inner join skips movements whose card code has no matching card row.
            var movtoCartoes = (from mcc in DbContext.Movimentacoes_em_Cartoes_de_Credito
                                where mcc.Código_Venda == IdVenda
                                join cc in DbContext.Cartoes_de_Credito on mcc.Cartão equals cc.Codigo
                                select new
                                {
                                    cc.IDFornecedor,
                                    cc.IsCartaoDeDebito,
                                    cc.IsCarteiraDigital,
                                    cc.IsPix,
                                    cc.OperadoraDigital,
                                    cc.S051_ID,
                                    cc.Rede,
                                    cc.IsFrota,
                                    cc.Descrição,
                                    mcc.CodigoAUT,
                                    mcc.CodigoNSU,
                                    mcc.Valor,
                                }).ToList();

            foreach (var MCC in movtoCartoes)
            {
                // Value.Value throws if the movement amount is null; it is formatted with two
                // decimals.
                NFe_YA01 _cartao = new NFe_YA01
                {
                    vPag = MCC.Valor.Value.FormatValue(2)
                };

                // One supplier lookup per movement; the supplier's CGC becomes the card CNPJ.
                var fornecedorCartao = DbContext.Fornecedores.FirstOrDefault(a => a.Codigo == MCC.IDFornecedor);

                if (fornecedorCartao == null)
                {
                    throw new Exception("Fornecedor do cartão de crédito/débito não informado.");
                }

                if (string.IsNullOrEmpty(MCC.S051_ID))
                {
                    throw new Exception("Código da Bandeira da operadora de cartão de crédito e/ou débito não informado.");
                }

                // Checks in order Pix, digital wallet, credit (not debit), then debit, and writes
                // the chosen code as two digits.
                if (MCC.IsPix)
                {
                    _cartao.tPag = ((int)TipoPagamento.PagamentoInstantaneo).ToString("00");
                }
                else if (MCC.IsCarteiraDigital)
                {
                    _cartao.tPag = ((int)TipoPagamento.CarteiraDigital).ToString("00");
                }
                else if (!MCC.IsCartaoDeDebito)
                {
                    _cartao.tPag = ((int)TipoPagamento.Credito).ToString("00");
                }
                else
                {
                    _cartao.tPag = ((int)TipoPagamento.Debito).ToString("00");
                }

                // Only the text before the first non-breaking space is kept from each code.
                var cAutBuff = MCC.CodigoAUT?.GetFirstValueBeforeNBSP();
                var cNSUBuff = MCC.CodigoNSU?.GetFirstValueBeforeNBSP();

                _cartao.card = new NFe_YA04
                {
                    CNPJ = fornecedorCartao.CGC.RemoveIlegalChars(),
                    tBand = MCC.S051_ID,
                    cAut = string.IsNullOrEmpty(cAutBuff) ? (string.IsNullOrEmpty(cNSUBuff) ? null : cNSUBuff) : cAutBuff,
                };

                // Only instant payment is marked as paid in cash; every other type is marked as
                // deferred.
                _cartao.indPag = (_cartao.tPag == ((int)TipoPagamento.PagamentoInstantaneo).ToString("00")) ? ((int)IndicaorPagamento.PagamentoAvista).ToString() : ((int)IndicaorPagamento.PagamentoAPrazo).ToString();

                // For example, "1000000123456789012345" (22 chars) drops its first char and
                // leading zeros, giving "123456789012345".
                if (_cartao.card.cAut?.Length >= 20)
                {
                    if (_cartao.card.cAut.Substring(1).StartsWith("00000"))
                    {
                        _cartao.card.cAut = _cartao.card.cAut.Substring(1).TrimStart('0');
                    }
                }

                // A code still at least 20 long loses its leading zeros and goes to FormatText
                // with width 20, right alignment and space padding.
                if (_cartao.card.cAut?.Length >= 20)
                {
                    _cartao.card.cAut = _cartao.card.cAut.TrimStart('0').FormatText(20, false, enum_Alignment.AlignRight, ' ');
                }

                // A description starting "TPPOS" marks POS integration; otherwise a non-empty Rede
                // means supplier automation, and anything else means local PDV automation.
                if (MCC.Descrição.StartsWith("TPPOS"))
                {
                    _cartao.card.tpIntegra = ((int)IntegracaoPagamento.IntegradaAoPOS).ToString();
                }
                else if (!string.IsNullOrEmpty(MCC.Rede))
                {
                    _cartao.card.tpIntegra = ((int)IntegracaoPagamento.IntegradoComAutomacaoDoFornecedor).ToString();
                }
                else
                {
                    _cartao.card.tpIntegra = ((int)IntegracaoPagamento.IntegradoComAutomacaoDoPDVLocal).ToString();
                }

                _NFe_YA01.Add(_cartao);
            }

            return _NFe_YA01;
        }
        #endregion
    }
}
