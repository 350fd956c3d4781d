/*
 * Turns SAT coupon XML (a sale or a cancellation) into a print view model and lays it out as a
 * narrow receipt PDF. ReadXml first rebuilds the PDF file, document and default style, then picks
 * one of two private readers by looking for a cancellation element in the raw text. Each reader
 * fills the view model in a fixed order so that later steps, such as the QR query string, find the
 * key, date, total and consumer already set. Bloco_Todos and Bloco_Produtos then build the layout
 * blocks from that model using the style that ReadXml created. The nested block classes decide
 * which rows appear, and they switch between sale and cancellation content on IsCancelada.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Elementos;
using org.pdfclown.documents;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Framework.DFe
{
    #region Documento Auxiliar Sat
    /// <summary>
    /// Implements IDocAux for the SAT coupon. The PDF file, the document and the style are instance
    /// state, replaced on each RecreatePdfDocument call, so one instance renders one coupon at a
    /// time.
    /// </summary>
    public class IDocAux_Sat : IDocAux
    {
        #region Fields, Properties
        /// <summary>
        /// The layouts this document type accepts. A new list is built on every read, so changing
        /// the returned list has no lasting effect. Bloco_Todos rejects any other orientation.
        /// </summary>
        public List<Orientacao> OrientacaosDisponiveis => new List<Orientacao> { Orientacao.Continuo_80mm, Orientacao.Continuo_80mmEmA4 };

        /// <summary>
        /// Set only by RecreatePdfDocument. The constructor leaves it null, so the block builders
        /// need ReadXml or RecreatePdfDocument to have run first.
        /// </summary>
        private Estilo EstiloPadrao { get; set; }

        /// <summary>
        /// The pdfclown file that holds the current coupon's document. It is replaced each time
        /// RecreatePdfDocument runs.
        /// </summary>
        public org.pdfclown.files.File File { get; private set; }

        /// <summary>
        /// Document taken from File, used to create the fonts in EstiloPadrao.
        /// </summary>
        public Document PdfDocument { get; private set; }

        /// <summary>
        /// XML kinds offered for the simulator. Evento is left out, and Xml returns an empty string
        /// for it.
        /// </summary>
        public List<StatusXML> XmlsDisponiveis => new List<StatusXML> { StatusXML.Autorizacao, StatusXML.Cancelamento };
        #endregion

        public IDocAux_Sat()
        {
        }

        #region Blocos
        /// <summary>
        /// Builds the three stacked blocks of the receipt in print order: identification, totals
        /// and payment, then key/barcode/QR. Only the identification block is created with the
        /// extra true flag. Any orientation outside OrientacaosDisponiveis throws
        /// InvalidOperationException.
        /// </summary>
        public List<Blocos.BlocoBase> Bloco_Todos(Modelo.DanfeViewModel viewModel, float widhtFolha)
        {
            if (OrientacaosDisponiveis.Contains(viewModel.Orientacao))
            {
                var ret = new List<Blocos.BlocoBase>
                {
                    Utils.AdicionarBloco<CFe_BlocoIdentificacao>(viewModel,EstiloPadrao,widhtFolha,true),
                    Utils.AdicionarBloco<CFe_BlocoCalculoImposto>(viewModel,EstiloPadrao,widhtFolha),
                    Utils.AdicionarBloco<CFe_BlocoDadosAdicionais>(viewModel,EstiloPadrao,widhtFolha)
                };
                return ret;
            }
            throw new InvalidOperationException("Orientação de Documento Auxiliar não existente para essa modalidade {}!");
        }

        /// <summary>
        /// This document type has no stub (canhoto) section, so callers get null rather than a
        /// block.
        /// </summary>
        public Blocos.BlocoBase Bloco_Canhoto(Modelo.DanfeViewModel viewModel, float widhtFolha)
        {
            return null;
        }

        /// <summary>
        /// The product table is a separate element rather than one of the Bloco_Todos blocks. The
        /// sheet width is not used here.
        /// </summary>
        public ElementoBase Bloco_Produtos(Modelo.DanfeViewModel viewModel, float widhtFolha)
        {
            return new CFe_BlocoTabelaProdutosServicos(viewModel,EstiloPadrao);
        }

        /// <summary>
        /// There is no event block for SAT; calling this always throws.
        /// </summary>
        public ElementoBase Bloco_Eventos(Modelo.DanfeViewModel viewModel, float widhtFolha)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region Parse XML
        /// <summary>
        /// Entry point that produces the view model. The PDF document and style are rebuilt before
        /// parsing so the blocks built later draw into a fresh file.
        /// </summary>
        public Modelo.DanfeViewModel ReadXml(string xml, Orientacao orientacao)
        {
            RecreatePdfDocument(orientacao);

            // Dispatch is a plain substring test on the raw XML. Any text containing "CFeCanc"
            // goes to the cancellation reader, which expects the root to hold both the
            // cancellation and the original coupon.
            if (xml.Contains("CFeCanc"))
            {
                // Deserialized as Sat_Root, whose CFeCanc and CFe parts feed the cancellation and
                // the original-coupon QR string.
                var cfeCancel = Utils.UnSerializer<DFe.Sat.Sat_Root>(xml);
                return new CFeCancel_ReadXml().ReadXml(cfeCancel, orientacao);
            }

            // Everything else is read as a sale coupon envelope.
            var cfe = Utils.UnSerializer<Sat.Sat_Root_Envio>(xml);
            return new CFe_ReadXml().ReadXml(cfe, orientacao);
        }

        /// <summary>
        /// Replaces File, PdfDocument and EstiloPadrao together. Fonts from an older style belong
        /// to the discarded document, so all three are swapped as a set. The boolean passed to
        /// CriarEstiloNew is whether the orientation belongs to Utils.Orientacao80mm.
        /// </summary>
        public void RecreatePdfDocument(Orientacao orientacao)
        {
            File = new org.pdfclown.files.File();
            PdfDocument = File.Document;
            EstiloPadrao = Utils.CriarEstiloNew(PdfDocument, Utils.Orientacao80mm.Contains(orientacao), 6, 8);
        }
        #endregion

        #region XML para Simulador, Testes e Demonstração
        /// <summary>
        /// Returns sample XML for the simulator, tests and demonstrations. Evento and any unlisted
        /// status give an empty string.
        /// </summary>
        public string Xml(StatusXML status)
        {
            switch (status)
            {
                case StatusXML.Autorizacao: return Xml_Autorizacao();
                case StatusXML.Cancelamento: return Xml_Cancelamento();
                case StatusXML.Evento: return Xml_Evento();
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Sample sale coupon with a CFe root and no cancellation element, so ReadXml sends it down
        /// the CFe_ReadXml path.
        /// </summary>
        private string Xml_Autorizacao()
        {
            return $@"<?xml version=""1.0""?><CFe><infCFe Id=""CFe35161261099008000141599000026310003024947916"" versao=""0.08"" versaoDadosEnt=""0.08"" versaoSB=""010300""><ide><cUF>35</cUF><cNF>494791</cNF><mod>59</mod><nserieSAT>900002631</nserieSAT><nCFe>000302</nCFe><dEmi>20161220</dEmi><hEmi>095111</hEmi><cDV>6</cDV><tpAmb>2</tpAmb><CNPJ>08427847000169</CNPJ><signAC>SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT</signAC><assinaturaQRCODE>EKP6q5FOMSxPfTr4yf2LHBw4UTp6vsFsJ6cM3c6Lc0AjLExZ63tERLucVgp5Ao69fzmS103/PiTyw2XdweVebq1hfLiK7vbPRqgVWJySxjcLUCzMJacVlPCJyOwTxDL34tyvbW6Vr+c2+jBB3HsqO3zxW9ZsrzBWhhkxx9zWgFC6CSf5wOZe88+cTU+JVpWN6pPUEKIoeO3Z0/1+WZz1ESoU+kGfpVu+z45j70AZu0bIRjFT6bqs65BUDtUKRtMsq72vocnSD9yQgYHwNpZglCGkREyF2qQu18oqN0RQvi9L8DBSFhxf8QW2RC13XpqfmLWwFXc8sjp1VjjgDH6CYQ==</assinaturaQRCODE><numeroCaixa>001</numeroCaixa></ide><emit><CNPJ>61099008000141</CNPJ><xNome>DIMAS DE MELO PIMENTA SISTEMAS DE PONTO E ACESSO LTDA</xNome><xFant>DIMEP Teste para quebrar linha</xFant><enderEmit><xLgr>AVENIDA MOFARREJ</xLgr><nro>840</nro><xCpl>908</xCpl><xBairro>VL. LEOPOLDINA</xBairro><xMun>SAO PAULO</xMun><CEP>05311000</CEP></enderEmit><IE>111111111111</IE><IM>12345</IM><cRegTrib>3</cRegTrib><cRegTribISSQN>3</cRegTribISSQN><indRatISSQN>N</indRatISSQN></emit><dest><CPF>01234567890</CPF><xNome>Cliente Exemplo</xNome></dest><entrega><xLgr>Rua Exemplo</xLgr><nro>840</nro><xCpl>Ao lado otica</xCpl><xBairro>Centro</xBairro><xMun>Rio Verde</xMun><UF>GO</UF></entrega><det nItem=""1""><prod><cProd>00000000000116</cProd><cEAN>9990000001163</cEAN><xProd>Etanol Hidratado C - Comum</xProd><CFOP>5405</CFOP><uCom>LT</uCom><qCom>0.5000</qCom><vUnCom>4.00</vUnCom><vDesc>0.12</vDesc><vOutro>0.12</vOutro><vProd>2.00</vProd><indRegra>A</indRegra><vItem>2.00</vItem></prod><imposto><vItem12741>0.39</vItem12741><ICMS><ICMSSN102><Orig>0</Orig><CSOSN>500</CSOSN></ICMSSN102></ICMS><PIS><PISSN><CST>49</CST></PISSN></PIS><COFINS><COFINSSN><CST>49</CST></COFINSSN></COFINS></imposto></det><det nItem=""2""><prod><cProd>00000000000116</cProd><cEAN>9990000001163</cEAN><xProd>Gasolina C - Comum</xProd><CFOP>5405</CFOP><uCom>LT</uCom><qCom>1.0000</qCom><vUnCom>2.00</vUnCom><vProd>2.00</vProd><indRegra>A</indRegra><vItem>2.00</vItem></prod><imposto><vItem12741>0.59</vItem12741><ICMS><ICMSSN102><Orig>0</Orig><CSOSN>500</CSOSN></ICMSSN102></ICMS><PIS><PISSN><CST>49</CST></PISSN></PIS><COFINS><COFINSSN><CST>49</CST></COFINSSN></COFINS></imposto></det><total><ICMSTot><vICMS>0.00</vICMS><vProd>4.00</vProd><vDesc>0.00</vDesc><vPIS>0.00</vPIS><vCOFINS>0.00</vCOFINS><vPISST>0.00</vPISST><vCOFINSST>0.00</vCOFINSST><vOutro>0.00</vOutro></ICMSTot><vCFe>4.00</vCFe></total><pgto><MP><cMP>01</cMP><vMP>5.00</vMP></MP><vTroco>1.00</vTroco></pgto><infAdic><infCpl>Teste para checagem de Inf Adicional em geral</infCpl></infAdic></infCFe><Signature xmlns=""http://www.w3.org/2000/09/xmldsig#""><SignedInfo><CanonicalizationMethod Algorithm=""http://www.w3.org/TR/2001/REC-xml-c14n-20010315""/><SignatureMethod Algorithm=""http://www.w3.org/2001/04/xmldsig-more#rsa-sha256""/><Reference URI=""#CFe35161261099008000141599000026310003024947916""><Transforms><Transform Algorithm=""http://www.w3.org/2000/09/xmldsig#enveloped-signature""/><Transform Algorithm=""http://www.w3.org/TR/2001/REC-xml-c14n-20010315""/></Transforms><DigestMethod Algorithm=""http://www.w3.org/2001/04/xmlenc#sha256""/><DigestValue>3sW0ay6BB4wbJUVnp9B1SQpqCka+ga8gwxHy/ViCXuw=</DigestValue></Reference></SignedInfo><SignatureValue>G9hWhCmhaFn4FYNU+ukYm4a8OfvFR5fZz9CYGj0XN5ayr43p2ugho7oCY1ySlwhrl0dTfnvQrE6S1IvD/W7LcS8PSnCx4G7X4wzZpTQojDAwbAZBBHjEe4Xhj7gIHRKhHvwiHwBsuBF64zZgUCcs91SgVJNFc1pfor/RP37pfwfFNQtobhvvFak99J0aPsHsmYoPeQBH2HzrmGfqLvZvpZQX7xJlpgU/D/wPxWpSTjHUOr2UegT0LYMPudpUQ96rBLgByvwx2rkJ+fmXz94T9WNPQxRyhJduDjChCFkwqFZ+3Ik4+s3LiQDVM/MonHvXB9BPIYRJOjiN3C6Nc3WMSA==</SignatureValue><KeyInfo><X509Data><X509Certificate>MIIG7zCCBNegAwIBAgIQPYgMyeNxYCOCHVsMXFBvODANBgkqhkiG9w0BAQsFADBnMQswCQYDVQQGEwJCUjE1MDMGA1UEChMsU2VjcmV0YXJpYSBkYSBGYXplbmRhIGRvIEVzdGFkbyBkZSBTYW8gUGF1bG8xITAfBgNVBAMTGEFDIFNBVCBkZSBUZXN0ZSBTRUZBWiBTUDAeFw0xNTA0MjkwMDAwMDBaFw0yMDA0MjYyMzU5NTlaMIHsMQswCQYDVQQGEwJCUjESMBAGA1UECBMJU2FvIFBhdWxvMREwDwYDVQQKFAhTRUZBWi1TUDEPMA0GA1UECxQGQUMtU0FUMSgwJgYDVQQLFB9BdXRlbnRpY2FkbyBwb3IgQVIgU0VGQVogU1AgU0FUMRwwGgYDVQQLFBMxNDMwMzM3MzM1MTQ3NTExNjUxMRIwEAYDVQQFEwk5MDAwMDI2MzExSTBHBgNVBAMTQERJTUFTIERFIE1FTE8gUElNRU5UQSBTSVNURU1BUyBERSBQT05UTyBFIEFDRVNTTyA6NjEwOTkwMDgwMDAxNDEwggEiMA0GCSqGSIb3DQEBAQUAA4IBDwAwggEKAoIBAQCC9Suy7jPw4ahFJem/Sg4cOokkV7WYxRjxFLNJEnFb3n31kmhlqICAAYRTazeJuaR/qkuvc5MjyVmI5cMR+GWhvrOK7Dm4y8kpMyJ/Kqo8A887jUlqpUs4aJ+TwUnK0w8Hf7SUYofwteKPlfXsEHbpn3kJHVoUyNMnIu8nkqdlhnYXWwPBbn56Xc2aZgJS4IQFd/z/C4T01KC5f31jehZTc+ColHsvG6xgH9dEx9Bk9NVaPBMYBuNNOJOEOWw+Lh1cc8Jn1UOOOTDyiOy8vfzCVIeMRVncY1mKFtHy4DmIXg+1dYgYLaEYd3WQxtq1AXuPk9cDfZw3hXbBkp6lH7HHAgMBAAGjggIPMIICCzAkBgNVHREEHTAboBkGBWBMAQMDoBAEDjYxMDk5MDA4MDAwMTQxMAkGA1UdEwQCMAAwDgYDVR0PAQH/BAQDAgXgMB8GA1UdIwQYMBaAFI45QQBc8rgF2qhtmLkBRm1uY98CMGsGA1UdHwRkMGIwYKBeoFyGWmh0dHA6Ly9hY3NhdC10ZXN0ZS5pbXByZW5zYW9maWNpYWwuY29tLmJyL3JlcG9zaXRvcmlvL2xjci9hY3NhdHNlZmF6c3AvYWNzYXRzZWZhenNwY3JsLmNybDB7BgNVHSAEdDByMHAGCSsGAQQBgewtAzBjMGEGCCsGAQUFBwIBFlVodHRwOi8vYWNzYXQuaW1wcmVuc2FvZmljaWFsLmNvbS5ici9yZXBvc2l0b3Jpby9kcGMvYWNzYXRzZWZhenNwL2RwY19hY3NhdHNlZmF6c3AucGRmMBMGA1UdJQQMMAoGCCsGAQUFBwMCMIGnBggrBgEFBQcBAQSBmjCBlzBfBggrBgEFBQcwAoZTaHR0cHM6Ly9hY3NhdC10ZXN0ZS5pbXByZW5zYW9maWNpYWwuY29tLmJyL3JlcG9zaXRvcmlvL2NlcnRpZmljYWRvcy9hY3NhdC10ZXN0ZS5wN2MwNAYIKwYBBQUHMAGGKGh0dHA6Ly9vY3NwLXBpbG90LmltcHJlbnNhb2ZpY2lhbC5jb20uYnIwDQYJKoZIhvcNAQELBQADggIBAMPeBgVj5JdK7Zy0fzLVUXuJB5HLWXmziimAn7QOEzg/1Mjqi0+SV82g2mf7gbKNvEV9w5gKrTGw6rkTTYf5HpqPtb3KNxsCeKpAfkdupT8WkRM9FANfW0kPH2adHdcNOdEfEiSmOIjFVnTDfoIcb83LCGxqtaNGOlEzvkTSGpJjYOgP8GXXBdE/eTVbzflwqhBpAXzyYWN2bCZDqlFNAhib1vIe/cz8i6OHYrXk602qw4vnAcOpB0rlHtZCXIUiCZCanBjdn5PmSZVh88bzpJd3ltMd116YFAyShSJXCi8SqOLRVzQXkXvbL0iUqg6TO2gMCqRfin7prc/mCvTQCuuDq4EGljXW1FAy8rS732r4BKzJ7xWo5BGZKZp4jANo62cECSJhApwzQBnfiDWil353rtxGUweTP92dJGcGraiLHP7wuil+ucQSlZOpEmrmGMIZYWqdlh6ubBIAIMz+7Q5fxF5Wkr/hRAUiDpliiQZaBaXsKxVk4uxFKn7/86BB4GTqTQMW4XXzE6hG4PhwriPiG9cPYDt68hR2LK1vHZXzBc6P3QxGlh/rdiJMpzt6RY5luEciP1+LI8YCZVIvqY0YZwoCG3vVkDYwpNpHnlZVct2ugYBCd9cDgXRUD3kO0GU2P+xnaiAMfsLSo3JhfXzi5fU48KjmZRi6xGot+08s</X509Certificate></X509Data></KeyInfo></Signature></CFe>";
        }
        /// <summary>
        /// Sample cancellation: an infSat root that wraps the original CFe and the CFeCanc. Both
        /// parts are needed because CFeCancel_ReadXml reads the cancellation data and also the
        /// original coupon for its QR string.
        /// </summary>
        private string Xml_Cancelamento()
        {
            return @"<?xml version=""1.0"" encoding=""utf-8""?><infSat><CFe><infCFe Id=""CFe35190645170289000125599000112150000266992727"" versao=""0.08"" versaoDadosEnt=""0.08"" versaoSB=""010000""><ide><cUF>35</cUF><cNF>699272</cNF><mod>59</mod><nserieSAT>900011215</nserieSAT><nCFe>000026</nCFe><dEmi>20190628</dEmi><hEmi>140255</hEmi><cDV>7</cDV><tpAmb>2</tpAmb><CNPJ>16716114000172</CNPJ><signAC>SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT</signAC><assinaturaQRCODE>cTac8lvRDvB8RNd83SSDBMYtPBJbsGVXEc9XKaM77azgHRTym0zOPxgqpNV/UCsRvdnKgnKvwRVXuMysc6r5pj6xA876TmhEWu9argZaj5gf1Alj9Z2JQHYpRS2jenvGtaygXCi3bPNdFAeudj3B5iZruuwSBOtbH8fwlPyudhZ3K2XBKtVwppq+ndAiZSeCyZ/WfOhnYBG14RRlIPd0VLSvs2gFh4oHKQzSt42wMEp+FRuFsIi4PdLmUqv0CqV61KsDi1rF/KcEDNPSRFA0W2yczDdYzjcbrLyP/2fKEShiLcW0yjx6cp27jIjccazZX38b7r9PkssIyE9fYSh6hw==</assinaturaQRCODE><numeroCaixa>001</numeroCaixa></ide><emit><CNPJ>45170289000125</CNPJ><xNome>DARUMA TELECOMUNICACOES E INFORMATICA S/A</xNome><xFant>URMET DARUMA</xFant><enderEmit><xLgr>AVENIDA INDEPENDENCIA</xLgr><nro>3500</nro><xBairro>LOT INDUSTRIAL</xBairro><xMun>TAUBATE</xMun><CEP>12032000</CEP></enderEmit><IE>688023460111</IE><cRegTrib>3</cRegTrib><indRatISSQN>N</indRatISSQN></emit><dest /><det nItem=""1""><prod><cProd>00000000000001</cProd><xProd>GASOLINA C COMUM</xProd><NCM>27101259</NCM><CFOP>5656</CFOP><uCom>LT</uCom><qCom>3.3400</qCom><vUnCom>4.490</vUnCom><vProd>15.00</vProd><indRegra>A</indRegra><vItem>15.00</vItem></prod><imposto><vItem12741>6.23</vItem12741><ICMS><ICMS40><Orig>0</Orig><CST>60</CST></ICMS40></ICMS><PIS><PISNT><CST>04</CST></PISNT></PIS><COFINS><COFINSNT><CST>04</CST></COFINSNT></COFINS></imposto></det><total><ICMSTot><vICMS>0.00</vICMS><vProd>15.00</vProd><vDesc>0.00</vDesc><vPIS>0.00</vPIS><vCOFINS>0.00</vCOFINS><vPISST>0.00</vPISST><vCOFINSST>0.00</vCOFINSST><vOutro>0.00</vOutro></ICMSTot><vCFe>15.00</vCFe></total><pgto><MP><cMP>01</cMP><vMP>15.02</vMP></MP><vTroco>0.02</vTroco></pgto><infAdic /></infCFe></CFe><CFeCanc><infCFe versao=""0.08"" Id=""CFe35190645170289000125599000112150000279868272"" chCanc=""CFe35190645170289000125599000112150000266992727""><dEmi>20190628</dEmi><hEmi>140255</hEmi><ide><cUF>35</cUF><cNF>986827</cNF><mod>59</mod><nserieSAT>900011215</nserieSAT><nCFe>000027</nCFe><dEmi>20190628</dEmi><hEmi>140509</hEmi><cDV>2</cDV><CNPJ>16716114000172</CNPJ><signAC>SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT</signAC><assinaturaQRCODE>B3YzBHAX81kqKKsPkVUJa7WKbjrJ0/JFKoUZbK9JbgbPsZU9pNpMkb5k2ECqunttpX7Lm1cwoHWpwYtVs7kBuoKfI0kecrcplcH2XVWPwD6i1+QiUnlGM6LOixXc5I/SXaC9FIW4yck1whWR7wB9ySNVdcRNjdtDlrYPClRiFADbTHdmWzk9PeRmRPpmDMSnYKpbXMdTc5nm1TaAmZnGhb0N34ErV/ZSLj9xVZTDXnm13IOBSxRWHX20PS+ldZh8J/rwsk7DBpo/s6+DbUxmN3uBJPJb7GPGZLy7JDp8zVlLmaGuR2miJFz6ZQ5ZQSfdIGk8cUQRjI6rwILzfMndEA==</assinaturaQRCODE><numeroCaixa>001</numeroCaixa></ide><emit><CNPJ>45170289000125</CNPJ><xNome>DARUMA TELECOMUNICACOES E INFORMATICA S/A</xNome><xFant>URMET DARUMA</xFant><enderEmit><xLgr>AVENIDA INDEPENDENCIA</xLgr><nro>3500</nro><xBairro>LOT INDUSTRIAL</xBairro><xMun>TAUBATE</xMun><CEP>12032000</CEP></enderEmit><IE>688023460111</IE></emit><dest /><total><vCFe>15.00</vCFe></total><infAdic><obsFisco><xTexto>xTexto1</xTexto></obsFisco></infAdic></infCFe></CFeCanc></infSat>";
        }
        /// <summary>
        /// No event sample exists for SAT.
        /// </summary>
        private string Xml_Evento()
        {
            return string.Empty;
        }
        #endregion

        #region Classes Auxiliares
        /// <summary>
        /// Maps a deserialized sale coupon onto DanfeViewModel.Vm_Sat. The step methods mutate the
        /// same vm_Sat, and some of them read fields that earlier steps wrote.
        /// </summary>
        private class CFe_ReadXml
        {
            /// <summary>
            /// The fill order matters. The ISSQN block reads Emitente.IM, so Emitente must come
            /// before CalculoImposto. The QR string reads ChaveAcesso, DataHoraEmissao, the total
            /// and the consumer document, so it is assembled last.
            /// </summary>
            public Modelo.DanfeViewModel ReadXml(DFe.Sat.Sat_Root_Envio Documento, Orientacao orientacao)
            {
                var ret = new Modelo.DanfeViewModel(orientacao);

                // The view model is created before this null check, but an empty deserialization
                // result still stops here with NotSupportedException.
                if (Documento == null)
                {
                    throw new NotSupportedException("Não há objeto de XML Serializado par o SAT.");
                }
                // Only model "59" is accepted; any other ide/mod value throws.
                if (!new string[] { "59" }.Contains(Documento.Sat.Identificacao.Modelo))
                {
                    throw new NotSupportedException("Somente o modelo igual a 59(Sat) está implementado.");
                }

                var proc = Documento.Sat;

                // TpAmb must be numeric, or int.Parse throws FormatException.
                ret.TipoAmbiente = int.Parse(proc.Identificacao.TpAmb);

                Identificacao_SAT_From(ret.Vm_Sat, proc);
                Emitente_SAT_From(ret.Vm_Sat, proc, proc.Emitente);
                Destinatario_SAT_From(ret.Vm_Sat, proc.Destinatario, proc.Entrega);
                Produto_SAT_From(ret.Vm_Sat, proc.Produtos);
                CalculoImposto_SAT_From(ret.Vm_Sat, proc.Total);
                Pagamentos_SAT_From(ret.Vm_Sat, proc.Pagto);
                InformaçõesAdicionais_SAT_From(ret.Vm_Sat, proc.InfAdicional);

                // Must run before the QR string below, which reads DataHoraEmissao.Value and would
                // throw if the date were still unset.
                ExtrairDatas_SAT_From(ret.Vm_Sat, proc);

                // The QR payload is five fields joined by "|": access key, emission date-time as
                // yyyyMMddHHmmss, total with two decimals, consumer CNPJ/CPF (empty when absent),
                // and the signature from ide. Any comma in the formatted total becomes a dot, so
                // "4,00" turns into "4.00".
                ret.Vm_Sat.UrlConsultaQrCode = ret.Vm_Sat.ChaveAcesso + "|" +
                    $"{ret.Vm_Sat.DataHoraEmissao.Value:yyyyMMddHHmmss}|" +
                    $"{ret.Vm_Sat.CalculoImposto.ValorTotalNota.FormatarCasaDecimal(2).Replace(",", ".")}|" +
                    $"{(string.IsNullOrEmpty(ret.Vm_Sat.Destinatario.CnpjCpf) ? string.Empty : ret.Vm_Sat.Destinatario.CnpjCpf)}|" +
                    $"{proc.Identificacao.AssinaturaQrcode}";

                return ret;
            }

            /// <summary>
            /// Coupon number and SAT serial come from digit strings, and int.Parse drops leading
            /// zeros, so "000302" becomes 302. The access key is the Id without its first three
            /// characters, the "CFe" prefix seen in the sample ids.
            /// </summary>
            private void Identificacao_SAT_From(Modelo.vm_Sat model, DFe.Sat.Sat_A proc)
            {
                model.NfNumero = int.Parse(proc.Identificacao.NumeroCFe);
                model.NfSerie = int.Parse(proc.Identificacao.NumeroSerieSAT);
                model.ChaveAcesso = proc.Id.Substring(3);
            }

            /// <summary>
            /// Copies the issuer's identity. The address fields are filled only when EnderEmit is
            /// present, so a coupon without one keeps an issuer with empty address fields.
            /// </summary>
            private void Emitente_SAT_From(Modelo.vm_Sat model, DFe.Sat.Sat_A proc, Sat.Sat_C empresa)
            {
                model.Emitente = new Modelo.EmpresaViewModel
                {
                    RazaoSocial = empresa.XNome,
                    CnpjCpf = empresa.CNPJ,
                    Ie = empresa.IE,
                    IM = empresa.IM,
                    NomeFantasia = empresa.XFant,
                };

                var end = empresa.EnderEmit;
                if (end != null)
                {
                    model.Emitente.EnderecoLogadrouro = end.Logradouro;
                    model.Emitente.EnderecoNumero = end.Numero;
                    model.Emitente.EnderecoBairro = end.Bairro;
                    model.Emitente.Municipio = end.Municipio;
                    // The state comes from the ide UF code, not from the address element. "35" is
                    // printed as "SP", and any other code is printed as it stands.
                    model.Emitente.EnderecoUf = proc.Identificacao.UF == "35" ? "SP" : proc.Identificacao.UF;
                    model.Emitente.EnderecoCep = end.CEP;
                    model.Emitente.EnderecoComplemento = end.Complemento;
                }
            }

            /// <summary>
            /// Uses CNPJ when it has non-blank text and otherwise falls back to CPF, so a consumer
            /// with neither ends up with a null or empty CnpjCpf. The receipt later hides the
            /// consumer lines in that case.
            /// </summary>
            private void Destinatario_SAT_From(Modelo.vm_Sat model, Sat.Sat_E destinatario, Sat.Sat_G entrega)
            {
                model.Destinatario = new Modelo.EmpresaViewModel()
                {
                    RazaoSocial = destinatario.Nome,
                    CnpjCpf = (!string.IsNullOrWhiteSpace(destinatario.CNPJ) ? destinatario.CNPJ : destinatario.CPF),
                };

                // The delivery address (entrega) fills the consumer's address fields. The totals
                // block prints it as the delivery address through EnderecoLinhaCompleto.
                if (entrega != null)
                {
                    model.Destinatario.EnderecoLogadrouro = entrega.XLgr;
                    model.Destinatario.EnderecoNumero = entrega.Nro;
                    model.Destinatario.EnderecoBairro = entrega.XBairro;
                    model.Destinatario.Municipio = entrega.XMun;
                    model.Destinatario.EnderecoUf = entrega.UF;
                    model.Destinatario.EnderecoComplemento = entrega.XCpl;
                }
            }

            /// <summary>
            /// Builds one ProdutoViewModel per det element, in document order. Each item's
            /// approximate tax is added to the coupon-wide total that the totals block prints.
            /// </summary>
            private void Produto_SAT_From(Modelo.vm_Sat model, List<Sat.Sat_H> produtos)
            {
                foreach (var prod in produtos)
                {
                    var produto = new Modelo.ProdutoViewModel
                    {
                        CodigoItem = int.Parse(prod.nItem),
                        Codigo = prod.Produto.cProd,
                        Descricao = prod.Produto.xProd,
                        Cest = prod.Produto.CEST,
                        Ncm = prod.Produto.NCM,
                        Cfop = int.Parse(prod.Produto.CFOP),
                        Unidade = prod.Produto.uCom,
                        Quantidade = prod.Produto.qCom.ToDouble(),
                        ValorUnitario = prod.Produto.vUnCom.ToDouble(),
                        ValorTotal = prod.Produto.vProd.ToDouble(),
                        ValorDesconto = prod.Produto.vDesc.ToDouble(),
                        ValorAcrescimo = prod.Produto.vOutro.ToDouble(),
                        InformacoesAdicionais = prod.InformacoesAdicionais?.InformacoesAdicionaisdoProduto,
                        ValorAproximadoTributos = string.IsNullOrEmpty(prod.Imposto.ValorTributos) ? 0.0 : prod.Imposto.ValorTributos.ToDouble(),
                    };

                    model.CalculoImposto.ValorAproximadoTributos += produto.ValorAproximadoTributos.Value;

                    var prodImposto = prod.Imposto;
                    // The branches are checked in order and only the first ICMS group found is
                    // used. OCst joins origin and CST or CSOSN as text, so origin "0" and CSOSN
                    // "500" give "0500". Only ICMS00 and ICMSSN900 carry a value and a rate. Other
                    // groups leave those empty.
                    if (prodImposto != null && prodImposto.ICMS != null)
                    {
                        if (prodImposto.ICMS.ICMS00 != null)
                        {
                            produto.ValorIcms = prodImposto.ICMS.ICMS00.vICMS.ToDouble();
                            produto.AliquotaIcms = prodImposto.ICMS.ICMS00.pICMS.ToDouble();
                            produto.OCst = prodImposto.ICMS.ICMS00.Origem + prodImposto.ICMS.ICMS00.CST;
                        }
                        else if (prodImposto.ICMS.ICMS40 != null)
                        {
                            produto.OCst = prodImposto.ICMS.ICMS40.Origem + prodImposto.ICMS.ICMS40.CST;
                        }
                        else if (prodImposto.ICMS.ICMSSN102 != null)
                        {
                            produto.OCst = prodImposto.ICMS.ICMSSN102.Origem + prodImposto.ICMS.ICMSSN102.CSOSN;
                        }
                        else if (prodImposto.ICMS.ICMSSN900 != null)
                        {
                            produto.ValorIcms = prodImposto.ICMS.ICMSSN900.vICMS.ToDouble();
                            produto.AliquotaIcms = prodImposto.ICMS.ICMSSN900.pICMS.ToDouble();
                            produto.OCst = prodImposto.ICMS.ICMSSN900.Origem + prodImposto.ICMS.ICMSSN900.CSOSN;
                        }
                    }

                    model.Produtos.Add(produto);
                }
            }

            /// <summary>
            /// Copies the coupon totals. vCFe is the printed "Total R$" and is also the amount used
            /// in the QR strings.
            /// </summary>
            private void CalculoImposto_SAT_From(Modelo.vm_Sat model, Sat.Sat_W total)
            {
                var icmstot = total.ICMSTot;
                var issqnTot = total.ISSQNtot;

                model.CalculoImposto.ValorTotalNota = total.vCFe.ToDouble();
                model.CalculoImposto.ValorIcms = icmstot.vICMS.ToDouble();
                model.CalculoImposto.ValorTotalProdutos = icmstot.vProd.ToDouble();
                model.CalculoImposto.Desconto = icmstot.vDesc.ToDouble();
                model.CalculoImposto.ValorPis = icmstot.vPIS.ToDouble();
                model.CalculoImposto.ValorCofins = icmstot.vCOFINS.ToDouble();
                model.CalculoImposto.OutrasDespesas = icmstot.vOutro.ToDouble();

                // The ISSQN section is switched on only when the coupon has an ISSQNtot group. Its
                // municipal registration comes from the issuer that Emitente_SAT_From already set.
                if (issqnTot != null)
                {
                    model.CalculoIssqn.InscricaoMunicipal = model.Emitente.IM;
                    model.CalculoIssqn.BaseIssqn = issqnTot.vBC.ToDouble();
                    model.CalculoIssqn.ValorIssqn = issqnTot.vISS.ToDouble();
                    model.CalculoIssqn.Mostrar = true;
                }
            }

            /// <summary>
            /// A coupon without a pgto group leaves change at its default and adds no payments. The
            /// totals block then prints neither.
            /// </summary>
            private void Pagamentos_SAT_From(Modelo.vm_Sat model, Sat.Sat_WA pagamentos)
            {
                if (pagamentos != null)
                {
                    model.valorTroco = pagamentos.vTroco.ToDouble();
                    foreach (var mp in pagamentos.MP)
                    {
                        var pagto = new Modelo.PagamentoViewModel { valorPagto = mp.vMP.ToDouble() };
                        // Payment and card-issuer codes are converted to labels only when present.
                        // An empty cMP or cAdmC leaves FormaPgto or Bandeira unset, and a
                        // non-numeric code makes int.Parse throw.
                        if (!string.IsNullOrEmpty(mp.cMP))
                        {
                            pagto.FormaPgto = pagto.Get_FormaPgto(int.Parse(mp.cMP));
                        }
                        if (!string.IsNullOrEmpty(mp.cAdmC))
                        {
                            pagto.Bandeira = pagto.Get_BandeiraSat(int.Parse(mp.cAdmC));
                        }
                        model.Pagamentos.Add(pagto);
                    }
                }
            }

            /// <summary>
            /// Only infCpl is carried over. Without infAdic the observations stay unset and the
            /// totals block skips that section.
            /// </summary>
            private void InformaçõesAdicionais_SAT_From(Modelo.vm_Sat model, Sat.Sat_Z infAdic)
            {
                if (infAdic != null)
                {
                    model.InformacoesComplementares = infAdic.infCpl;
                }
            }

            /// <summary>
            /// dEmi arrives as eight digits, year then month then day. Inserting at index 6 first
            /// keeps index 4 valid for the second insert, giving "yyyy/MM/dd" for DateTime.Parse
            /// under the current culture.
            /// </summary>
            private void ExtrairDatas_SAT_From(Modelo.vm_Sat model, Sat.Sat_A infSat)
            {
                model.DataHoraEmissao = DateTime.Parse(infSat.Identificacao.DataEmissao.Insert(6, "/").Insert(4, "/"));
                // hEmi such as "143005" becomes "1430:05" and then "14:30:05", and the time
                // replaces the midnight time of the parsed date. A blank hEmi leaves the time at
                // midnight.
                if (!string.IsNullOrWhiteSpace(infSat.Identificacao.HoraEmissao))
                {
                    var _hr = TimeSpan.Parse(infSat.Identificacao.HoraEmissao.Insert(4, ":").Insert(2, ":"));
                    model.DataHoraEmissao = new DateTime(model.DataHoraEmissao.Value.Year, model.DataHoraEmissao.Value.Month, model.DataHoraEmissao.Value.Day, _hr.Hours, _hr.Minutes, _hr.Seconds);
                }
            }
        }

        /// <summary>
        /// Maps a cancellation document onto Vm_Sat. The cancellation part supplies keys, issuer,
        /// consumer, total, date and fiscal notes. The original coupon supplies only the
        /// authorization QR string.
        /// </summary>
        private class CFeCancel_ReadXml
        {
            public Modelo.DanfeViewModel ReadXml(DFe.Sat.Sat_Root Documento, Orientacao orientacao)
            {
                var ret = new Modelo.DanfeViewModel(orientacao);
                // Every step reads the cancellation part. Documento.CFe is touched only at the
                // end, for MontaQrCodeAutorizacao.
                var proc = Documento.CFeCanc.Sat;

                if (!new string[] { "59" }.Contains(proc.Identificacao.Modelo))
                {
                    throw new NotSupportedException("Somente o modelo igual a 59(Sat) está implementado.");
                }

                // The layout blocks switch to their cancellation content on this flag.
                ret.IsCancelada = true;

                Identificacao_SAT_From(ret.Vm_Sat, proc);
                Emitente_SAT_From(ret.Vm_Sat, proc, proc.Emitente);
                Destinatario_SAT_From(ret.Vm_Sat, proc.Destinatario);
                CalculoImposto_SAT_From(ret.Vm_Sat, proc.Total);
                InformaçõesAdicionais_SAT_From(ret.Vm_Sat, proc.InfAdicional);

                ExtrairDatas_SAT_From(ret.Vm_Sat, proc);

                // The QR string for the cancellation uses the same five-field layout as the sale,
                // built from the cancellation's own date and signature. CalculoImposto and
                // Destinatario must already be filled.
                ret.Vm_Sat.UrlConsultaQrCodeCancelado = ret.Vm_Sat.ChaveAcesso + "|" +
                    ret.Vm_Sat.DataHoraEmissao.Value.ToString("yyyyMMddHHmmss") + "|" +
                    ret.Vm_Sat.CalculoImposto.ValorTotalNota.FormatarCasaDecimal(2).Replace(",", ".") + "|" +
                    (string.IsNullOrEmpty(ret.Vm_Sat.Destinatario.CnpjCpf) ? string.Empty : ret.Vm_Sat.Destinatario.CnpjCpf) + "|" +
                    proc.Identificacao.AssinaturaQrcode;

                // Runs last because it reuses the total and consumer document that the
                // cancellation steps set. Only the date, key and signature come from the original
                // coupon.
                MontaQrCodeAutorizacao(ret.Vm_Sat, Documento.CFe.Sat);
                return ret;
            }

            /// <summary>
            /// Two keys are kept. ChaveAcesso comes from chCanc, the key of the cancelled coupon,
            /// and ChaveAcessoCancelamento from the cancellation's own Id. Both drop the first
            /// three characters, as in the sale reader.
            /// </summary>
            private void Identificacao_SAT_From(Modelo.vm_Sat model, DFe.Sat.CancSat_A proc)
            {
                model.NfNumero = int.Parse(proc.Identificacao.NumeroCFe);
                model.NfSerie = int.Parse(proc.Identificacao.NumeroSerieSAT);
                model.ChaveAcessoCancelamento = proc.Id.Substring(3);
                model.ChaveAcesso = proc.chCanc.Substring(3);
            }

            /// <summary>
            /// Same issuer mapping as the sale reader, except that no address complement is copied
            /// for a cancellation.
            /// </summary>
            private void Emitente_SAT_From(Modelo.vm_Sat model, DFe.Sat.CancSat_A proc, Sat.CancSat_C empresa)
            {
                model.Emitente = new Modelo.EmpresaViewModel
                {
                    RazaoSocial = empresa.XNome,
                    CnpjCpf = empresa.CNPJ,
                    Ie = empresa.IE,
                    IM = empresa.IM,
                    NomeFantasia = empresa.XFant,
                };

                var end = empresa.EnderEmit;
                if (end != null)
                {
                    model.Emitente.EnderecoLogadrouro = end.Logradouro;
                    model.Emitente.EnderecoNumero = end.Numero;
                    model.Emitente.EnderecoBairro = end.Bairro;
                    model.Emitente.Municipio = end.Municipio;
                    model.Emitente.EnderecoUf = proc.Identificacao.UF == "35" ? "SP" : proc.Identificacao.UF;
                    model.Emitente.EnderecoCep = end.CEP;
                }
            }

            /// <summary>
            /// A cancellation carries only the consumer's document, with no name or address. So the
            /// receipt shows no delivery address, and the consumer name line never prints.
            /// </summary>
            private void Destinatario_SAT_From(Modelo.vm_Sat model, Sat.CancSat_E destinatario)
            {
                model.Destinatario = new Modelo.EmpresaViewModel()
                {
                    CnpjCpf = (!string.IsNullOrWhiteSpace(destinatario.CNPJ) ? destinatario.CNPJ : destinatario.CPF),
                };
            }

            /// <summary>
            /// Only the coupon total exists on a cancellation. Items, taxes and payments stay empty
            /// in the model.
            /// </summary>
            private void CalculoImposto_SAT_From(Modelo.vm_Sat model, Sat.CancSat_W total)
            {
                model.CalculoImposto.ValorTotalNota = total.vCFe.ToDouble();
            }

            /// <summary>
            /// Each obsFisco entry is appended as "field - text" plus a newline. Concatenating onto
            /// a null string in C# starts from empty text. An infAdic with no entries leaves the
            /// observations unset.
            /// </summary>
            private void InformaçõesAdicionais_SAT_From(Modelo.vm_Sat model, Sat.CancSat_Z infAdic)
            {
                if (infAdic != null)
                {
                    foreach (var obs in infAdic.obsFisco)
                    {
                        model.InformacoesComplementares += obs.xCampo + " - " + obs.xTexto + "\n";
                    }
                }
            }

            /// <summary>
            /// Same yyyyMMdd and hhmmss handling as the sale reader, here applied to the
            /// cancellation's own emission date and time.
            /// </summary>
            private void ExtrairDatas_SAT_From(Modelo.vm_Sat model, Sat.CancSat_A infSat)
            {
                model.DataHoraEmissao = DateTime.Parse(infSat.Identificacao.DataEmissao.Insert(6, "/").Insert(4, "/"));
                if (!string.IsNullOrWhiteSpace(infSat.Identificacao.HoraEmissao))
                {
                    var _hr = TimeSpan.Parse(infSat.Identificacao.HoraEmissao.Insert(4, ":").Insert(2, ":"));
                    model.DataHoraEmissao = new DateTime(model.DataHoraEmissao.Value.Year, model.DataHoraEmissao.Value.Month, model.DataHoraEmissao.Value.Day, _hr.Hours, _hr.Minutes, _hr.Seconds);
                }
            }

            /// <summary>
            /// Builds the sale QR string for the cancelled coupon from the original's Id, date,
            /// time and signature. The same "|" layout lets the cancellation receipt also print the
            /// original coupon's QR code.
            /// </summary>
            private void MontaQrCodeAutorizacao(Modelo.vm_Sat model, Sat.Sat_A infSat)
            {
                var _data = DateTime.Parse(infSat.Identificacao.DataEmissao.Insert(6, "/").Insert(4, "/"));
                if (!string.IsNullOrWhiteSpace(infSat.Identificacao.HoraEmissao))
                {
                    var _hr = TimeSpan.Parse(infSat.Identificacao.HoraEmissao.Insert(4, ":").Insert(2, ":"));
                    _data = new DateTime(_data.Year, _data.Month, _data.Day, _hr.Hours, _hr.Minutes, _hr.Seconds);
                }

                // The key is taken straight from the original Id, minus three characters. It
                // should match the ChaveAcesso derived from chCanc.
                model.UrlConsultaQrCode = infSat.Id.Substring(3) + "|" +
                    $"{_data:yyyyMMddHHmmss}|" +
                    $"{model.CalculoImposto.ValorTotalNota.FormatarCasaDecimal(2).Replace(",", ".")}|" +
                    $"{(string.IsNullOrEmpty(model.Destinatario.CnpjCpf) ? string.Empty : model.Destinatario.CnpjCpf)}|" +
                    $"{infSat.Identificacao.AssinaturaQrcode}";
            }
        }
        #endregion

        #region CFe_BlocoIdentificacao
        /// <summary>
        /// Header block at the top of the receipt with the issuer and a centred title. The title
        /// line switches between the coupon number for a sale and a cancellation caption.
        /// </summary>
        private class CFe_BlocoIdentificacao : Blocos.BlocoBase
        {
            #region Constantes
            public const float LarguraCampoChaveNFe = 93;
            public const float AlturaLinha1 = 30;
            #endregion

            #region Variáveis
            /// <summary>
            /// Built alongside the issuer element in the constructor, though only idEmitente goes
            /// into the vertical stack.
            /// </summary>
            private CFe_NumeroEmitente ifdNfe;
            private CFe_IdentificacaoEmitente idEmitente;
            #endregion

            #region Propriedades
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            public override bool VisivelSomentePrimeiraPagina => false;
            #endregion

            #region Construtor
            public CFe_BlocoIdentificacao(Modelo.DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha)
                : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                // Both elements get the block's Estilo and ViewModel, set by the base constructor,
                // rather than the raw arguments.
                idEmitente = new CFe_IdentificacaoEmitente(Estilo, ViewModel);
                ifdNfe = new CFe_NumeroEmitente(Estilo, ViewModel);

                // The issuer element fills one row 23.25 units high. ComLarguras(0) is called with
                // a single value for its single element.
                MainVerticalStack.Add(new FlexibleLine(viewModel)
                {
                    Height = 23.25f,

                }.ComElemento(idEmitente).ComLarguras(0));

                // Sale and cancellation are checked separately, and since IsCancelada is a single
                // flag exactly one title line is added.
                if (!ViewModel.IsCancelada)
                {
                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, $"Extrato No {ViewModel.Vm_Sat.NfNumero} CUPOM FISCAL ELETRÔNICO-SAT", Estilo, AlinhamentoHorizontal.Centro) { Height = 3 });
                }
                if (ViewModel.IsCancelada)
                {
                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, "CANCELAMENTO", Estilo, AlinhamentoHorizontal.Centro) { Height = 3 });
                }
            }
            #endregion

            #region Classes Auxiliares
            /// <summary>
            /// Draws the issuer header: an optional square logo on the left, then centred lines for
            /// the trade name, legal name, registrations and three address lines.
            /// </summary>
            private class CFe_IdentificacaoEmitente : ElementoBase
            {
                public CFe_IdentificacaoEmitente(Estilo estilo, Modelo.DanfeViewModel viewModel) : base(estilo, viewModel)
                {
                }

                #region Impressão
                public override void Draw(Gfx gfx)
                {
                    base.Draw(gfx);

                    // Every measurement below works from this inset of the bounding box.
                    RectangleF rct = BoundingBox.InflatedRetangle(0.75f);
                    Fonte fDestaque = Estilo.CriarFonteNegrito(12);                    
                    Fonte fenderecoBold = Estilo.CriarFonteNegrito(8);
                    Fonte fenderecoNormal = Estilo.CriarFonteRegular(8);

                    #region Logo marca
                    // The logo is a square whose side equals the box height. CutLeft then moves
                    // the text area to the right of it, so without a logo the text uses the full
                    // width.
                    if (ViewModel.LogoMarca != null)
                    {
                        var logoRect = new RectangleF(rct.X, rct.Y, rct.Height, rct.Height);
                        rct = rct.CutLeft(rct.Height);

                        gfx.ShowXObject(Utils.LoadImageFile(ViewModel), logoRect);
                    }
                    #endregion
                    var t = new TextStack(ViewModel, rct) { LineHeightScale = 1 };
               
                    // Names are capitalized and broken at 35 characters. Each resulting piece
                    // becomes its own line, so long names wrap instead of overflowing the narrow
                    // roll.
                    var nomeFantasia = ViewModel.Vm_Sat.Emitente.NomeFantasia.ToUpperFirstLetter().ToLineBreaks(35);
                    if (nomeFantasia.Contains("\n"))
                    {
                        foreach (var text in nomeFantasia.Split('\n'))
                        {
                            t.AddLine(text, fDestaque);
                        }
                    }
                    else
                    {
                        t.AddLine(nomeFantasia, fDestaque);
                    }

                    var razaoSocial = ViewModel.Vm_Sat.Emitente.RazaoSocial.ToUpperFirstLetter().ToLineBreaks(35);
                    if (razaoSocial.Contains("\n"))
                    {
                        foreach (var text in razaoSocial.Split('\n'))
                        {
                            t.AddLine(text, fenderecoBold);
                        }
                    }
                    else
                    {
                        t.AddLine(razaoSocial, fenderecoBold);
                    }

                    // The "|" separates lines. With all three present the output is "CNPJ: …" on
                    // one line and "IM: … IE: …" on the next. Without an IM, the IE stays on the
                    // CNPJ line. With none, Split returns one empty string and a blank line is
                    // added.
                    var sbCnpjIm = new System.Text.StringBuilder();
                    if (!string.IsNullOrEmpty(ViewModel.Vm_Sat.Emitente.CnpjCpf))
                    {
                        sbCnpjIm.Append("CNPJ: " + ViewModel.Vm_Sat.Emitente.CnpjCpf.Trim().ToCPFCNPJ());
                    }
                    if (!string.IsNullOrEmpty(ViewModel.Vm_Sat.Emitente.IM))
                    {
                        sbCnpjIm.Append("|IM: " + ViewModel.Vm_Sat.Emitente.IM.Trim());
                    }
                    if (!string.IsNullOrEmpty(ViewModel.Vm_Sat.Emitente.Ie))
                    {
                        sbCnpjIm.Append(" IE: " + ViewModel.Vm_Sat.Emitente.Ie.Trim());
                    }
                    foreach (var cnpjIm in sbCnpjIm.ToString().Split('|'))
                    {
                        t.AddLine(cnpjIm, fenderecoBold);
                    }                   

                    // The three preformatted address lines are trimmed and always added, even when
                    // empty.
                    t.AddLine(ViewModel.Vm_Sat.Emitente.EnderecoLinha1.Trim(), fenderecoNormal)
                        .AddLine(ViewModel.Vm_Sat.Emitente.EnderecoLinha2.Trim(), fenderecoNormal)
                        .AddLine(ViewModel.Vm_Sat.Emitente.EnderecoLinha3.Trim(), fenderecoNormal);

                    // The alignment is set after the lines are added and applies to the whole
                    // stack when it is drawn.
                    t.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                    t.AlinhamentoVertical = AlinhamentoVertical.Centro;
                    t.Draw(gfx);
                    #endregion
                }
            }

            /// <summary>
            /// Draws a box titled "DACFE" with an entry/exit legend, a framed TipoNF digit, and the
            /// number and series at the bottom. It also records a strip for a page count.
            /// </summary>
            private class CFe_NumeroEmitente : ElementoBase
            {
                public RectangleF RetanguloNumeroFolhas { get; private set; }

                public CFe_NumeroEmitente(Estilo estilo, Modelo.DanfeViewModel viewModel) : base(estilo, viewModel)
                {
                }

                #region Impressão
                public override void Draw(Gfx gfx)
                {
                    base.Draw(gfx);

                    // The padded rectangle keeps the vertical padding of 5. rct is cut down from
                    // the top as each section is drawn, while rctPadded stays fixed for the
                    // bottom-anchored parts.
                    float paddinV = 5;
                    RectangleF rctPadded = BoundingBox.InflatedRetangle(1, 0.5f, paddinV);
                    RectangleF rct = rctPadded;

                    Fonte fDestaque = Estilo.CriarFonteNegrito(12);
                    float fDestAltura = fDestaque.AlturaLinha;
                    gfx.DrawString("DACFE", rct, fDestaque, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Topo);
                    rct = rct.CutTop(fDestAltura + 0.5f);

                    Fonte fRegular = Estilo.CriarFonteRegular(8);
                    float fRegularAltura = fRegular.AlturaLinha;

                    new TextStack(ViewModel, rct) { AlinhamentoVertical = AlinhamentoVertical.Topo }
                        .AddLine("Documento Auxiliar de", fRegular)
                        .AddLine("Cupom Fiscal Eletrônico", fRegular)
                        .Draw(gfx);
                    // Skips two regular lines plus 1.5 units of gap so the legend starts below the
                    // two-line description.
                    rct = rct.CutTop((fRegularAltura * 2) + 1.5f);

                    new TextStack(ViewModel, rct) { AlinhamentoVertical = AlinhamentoVertical.Topo, AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda }
                        .AddLine("0 - ENTRADA", fRegular)
                        .AddLine("1 - SAÍDA", fRegular)
                        .Draw(gfx);

                    #region Tipo NF
                    // The framed box is 1.75 regular line heights square, placed on the right
                    // edge. Its top sits at (2h − 1.75h)/2 = 0.125h below the legend top, which
                    // centres it against the two legend lines.
                    float widthHeightRetTipoNF = fRegularAltura * 1.75f;
                    RectangleF rctTipoNFF = new RectangleF(rct.Right - widthHeightRetTipoNF, rct.Y + ((fRegularAltura * 2) - widthHeightRetTipoNF) / 2, widthHeightRetTipoNF, widthHeightRetTipoNF);
                    gfx.StrokeRectangle(rctTipoNFF, 0.25f);
                    gfx.DrawString(ViewModel.TipoNF.ToString(), rctTipoNFF, Estilo.FonteNumeroFolhas, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Centro);
                    #endregion

                    var fNumero = Estilo.FonteNumeroFolhas;
                    var fNumeroAltura = Estilo.FonteNumeroFolhas.AlturaLinha;
                    // The number area holds two lines at 1.25 spacing plus one regular line, and
                    // it is anchored to the bottom of the padded box, not placed after the legend.
                    rct.Height = fNumeroAltura * 2 * 1.25f + fRegularAltura;
                    rct.Y = rctPadded.Bottom - rct.Height;
                    // The escaped dots are literal, so number 302 prints as "000.000.302".
                    new TextStack(ViewModel, rct) { AlinhamentoVertical = AlinhamentoVertical.Topo, AlinhamentoHorizontal = AlinhamentoHorizontal.Centro }
                        .AddLine("Nº.: " + ViewModel.Vm_Sat.NfNumero.ToString("000\\.000\\.000"), fNumero)
                        .AddLine($"Série: { ViewModel.Vm_Sat.NfSerie}", fNumero)
                        .Draw(gfx);

                    // A strip one page-number line high along the bottom of the padded box, kept
                    // for callers that need to know where the number area is.
                    RetanguloNumeroFolhas = new RectangleF(rctPadded.Left, rctPadded.Bottom - Estilo.FonteNumeroFolhas.AlturaLinha,
                        rctPadded.Width, Estilo.FonteNumeroFolhas.AlturaLinha);
                    #endregion
                }
            }
            #endregion
        }
        #endregion

        #region CFe_BlocoCalculoImposto
        /// <summary>
        /// Totals and payment block. A cancelled coupon gets no rows here, because its data are
        /// shown in the additional-data block.
        /// </summary>
        private class CFe_BlocoCalculoImposto : Blocos.BlocoBase
        {
            #region Propriedades
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            public override string Cabecalho => "Cálculo do Imposto";
            #endregion

            #region Construtor
            public CFe_BlocoCalculoImposto(Modelo.DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                if (!ViewModel.IsCancelada)
                {
                    // Empty Campo rows of height 3 act as vertical spacers throughout this block.
                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });

                    MainVerticalStack.Add(new CampoAlinhado(viewModel, "Total bruto de itens", ViewModel.Vm_Sat.CalculoImposto.ValorTotalProdutos.FormatarCasaDecimal(2),
                        Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 });

                    // Item discounts and surcharges are summed together. The line appears only
                    // when that sum is above zero, so a coupon with no item adjustments skips it.
                    var totalDescontoAcrescimoSobreItem = ViewModel.Vm_Sat.Produtos.Sum(a => a.ValorAcrescimo + a.ValorDesconto);
                    if (totalDescontoAcrescimoSobreItem > 0)
                    {
                        MainVerticalStack.Add(new CampoAlinhado(viewModel, "Total de desconto/acréscimo sobre item", totalDescontoAcrescimoSobreItem.FormatarCasaDecimal(2),
                            Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 });
                    }

                    // Subtotal discount and surcharge come from the coupon totals, not the items.
                    // Each prints only when positive, marked "(-)" or "(+)".
                    if (ViewModel.Vm_Sat.CalculoImposto.Desconto > 0)
                    {
                        MainVerticalStack.Add(new CampoAlinhado(viewModel, "Desconto sobre subtotal", "(-) " + ViewModel.Vm_Sat.CalculoImposto.Desconto.FormatarCasaDecimal(2),
                            Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 });
                    }

                    if (ViewModel.Vm_Sat.CalculoImposto.OutrasDespesas > 0)
                    {
                        MainVerticalStack.Add(new CampoAlinhado(viewModel, "Acrescimo sobre subtotal", "(+) " + ViewModel.Vm_Sat.CalculoImposto.OutrasDespesas.FormatarCasaDecimal(2),
                            Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 });
                    }

                    MainVerticalStack.Add(new CampoAlinhado(viewModel, "Total R$", ViewModel.Vm_Sat.CalculoImposto.ValorTotalNota.FormatarCasaDecimal(2),
                        Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3, IsNegrito = true });

                    // The spacer before payments appears only if at least one payment or some
                    // change will follow.
                    if (ViewModel.Vm_Sat.Pagamentos.Any() || ViewModel.Vm_Sat.valorTroco > 0)
                    {
                        MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                    }

                    // Each payment shows its method label, with the card issuer appended after " -
                    // " when one was mapped, and the amount on the right.
                    foreach (var pagto in ViewModel.Vm_Sat.Pagamentos)
                    {
                        var formaPagto = pagto.FormaPgto;
                        if (!string.IsNullOrEmpty(pagto.Bandeira))
                        {
                            formaPagto += " - " + pagto.Bandeira;
                        }
                        MainVerticalStack.Add(new CampoAlinhado(viewModel, formaPagto, pagto.valorPagto.FormatarCasaDecimal(2),
                              Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 });
                    }

                    if (ViewModel.Vm_Sat.valorTroco > 0)
                    {
                        MainVerticalStack.Add(new CampoAlinhado(viewModel, "Troco R$", ViewModel.Vm_Sat.valorTroco.FormatarCasaDecimal(2),
                            Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 });
                    }

                    // The sale code section, framed by spacers, is printed only when IDVenda has
                    // text.
                    if (!string.IsNullOrEmpty(ViewModel.Vm_Sat.IDVenda))
                    {
                        MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                        MainVerticalStack.Add(new Campo(viewModel, string.Empty, "Código de Venda: " + ViewModel.Vm_Sat.IDVenda, Estilo, AlinhamentoHorizontal.Direita) { Height = 3 });
                        MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                    }                    

                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, "Comete crime quem sonega", Estilo, AlinhamentoHorizontal.Esquerda) { Height = 3, IsConteudoNegrito = false });
                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 1, IsConteudoNegrito = false });

                    // Printed only when the delivery address built from entrega produced text.
                    if (!string.IsNullOrEmpty(ViewModel.Vm_Sat.Destinatario.EnderecoLinhaCompleto))
                    {
                        MainVerticalStack.Add(new CampoMultilinha(viewModel, "ENDEREÇO DE ENTREGA:", ViewModel.Vm_Sat.Destinatario.EnderecoLinhaCompleto, Estilo, AlinhamentoHorizontal.Esquerda) { IsConteudoNegrito = false });
                    }

                    // Prints infCpl for a sale. For a cancellation the notes are built from
                    // obsFisco, but this block has no rows then.
                    if (!string.IsNullOrEmpty(ViewModel.Vm_Sat.InformacoesComplementares))
                    {
                        MainVerticalStack.Add(new CampoMultilinha(viewModel, "OBSERVAÇÕES DO CONTRIBUINTE:", ViewModel.Vm_Sat.InformacoesComplementares, Estilo, AlinhamentoHorizontal.Esquerda) { IsConteudoNegrito = false });
                    }

                    // The sum accumulated item by item in Produto_SAT_From, always printed even
                    // when zero.
                    MainVerticalStack.Add(new CampoAlinhado(viewModel, "Valor aproximado dos tributos deste cupom R$", ViewModel.Vm_Sat.CalculoImposto.ValorAproximadoTributos.FormatarCasaDecimal(2),
                            Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 });

                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, "(conforme Lei Fed. 12.741/2012)", Estilo, AlinhamentoHorizontal.Esquerda) { Height = 3, IsConteudoNegrito = false });

                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                }
            }
            #endregion
        }
        #endregion

        #region CFe_BlocoDadosAdicionais
        /// <summary>
        /// Closing block with the access key, its Code 128 barcode and the QR code with consumer
        /// and SAT details. A cancellation prints this set twice, for the cancelled coupon and for
        /// the cancellation, split by a dashed line. The footer is always added last.
        /// </summary>
        private class CFe_BlocoDadosAdicionais : Blocos.BlocoBase
        {
            #region Constantes
            public const float AlturaMinima = 25;
            public const float InfComplementaresLarguraPorcentagem = 75;
            #endregion

            #region Propriedades
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;
            public override bool VisivelSomentePrimeiraPagina => false;

            public override string Cabecalho => "Dados adicionais";
            #endregion

            #region Construtor
            public CFe_BlocoDadosAdicionais(Modelo.DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                if (!ViewModel.IsCancelada)
                {
                    // The formatted access key is printed above its barcode. Both use ChaveAcesso,
                    // taken from the coupon Id.
                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, ViewModel.Vm_Sat.ChaveAcesso.FormatarChaveAcesso(), Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });

                    MainVerticalStack.Add(new Barcode128C(viewModel, ViewModel.Vm_Sat.ChaveAcesso, Estilo, 69) { Height = 16 });

                    // The QR element fills a 37-unit row, matching the 37×37 square it draws.
                    MainVerticalStack.Add(new FlexibleLine(viewModel)
                    {
                        Height = 37
                    }.ComElemento(new CFe_BlocoDadosAdicionais_QrCodeSat(ViewModel, ViewModel.Vm_Sat.UrlConsultaQrCode, Estilo)).ComLarguras(0));

                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                }
                else
                {
                    //blocos da nota cfe
                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                    // Cancellation layout: first the cancelled coupon, with its total, key,
                    // barcode and the authorization QR string that MontaQrCodeAutorizacao built.
                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, "DADOS DO CUPOM FISCAL ELETRÔNICO CANCELADO", Estilo, AlinhamentoHorizontal.Esquerda) { Height = 3 });
                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, "TOTAL R$ " + ViewModel.Vm_Sat.CalculoImposto.ValorTotalNota.FormatarCasaDecimal(2), Estilo, AlinhamentoHorizontal.Esquerda)
                    {
                        Height = 3
                    });

                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, ViewModel.Vm_Sat.ChaveAcesso.FormatarChaveAcesso(), Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });

                    MainVerticalStack.Add(new Barcode128C(viewModel, ViewModel.Vm_Sat.ChaveAcesso, Estilo, 69) { Height = 16 });

                    MainVerticalStack.Add(new FlexibleLine(viewModel)
                    {
                        Height = 37
                    }.ComElemento(new CFe_BlocoDadosAdicionais_QrCodeSat(ViewModel, ViewModel.Vm_Sat.UrlConsultaQrCode, Estilo)).ComLarguras(0));

                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });

                    MainVerticalStack.Add(new LinhaTracejada(viewModel));

                    // Then the cancellation itself, using its own key and the cancellation QR
                    // string. The true flag makes the QR element show only the series and date
                    // beside the code.
                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, "DADOS DO CUPOM FISCAL ELETRÔNICO CANCELAMENTO", Estilo, AlinhamentoHorizontal.Centro) { Height = 3 });

                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, ViewModel.Vm_Sat.ChaveAcessoCancelamento.FormatarChaveAcesso(), Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });

                    MainVerticalStack.Add(new Barcode128C(viewModel, ViewModel.Vm_Sat.ChaveAcessoCancelamento, Estilo, 69) { Height = 16 });

                    MainVerticalStack.Add(new FlexibleLine(viewModel)
                    {
                        Height = 37
                    }.ComElemento(new CFe_BlocoDadosAdicionais_QrCodeSat(ViewModel, ViewModel.Vm_Sat.UrlConsultaQrCodeCancelado, Estilo, true)).ComLarguras(0));

                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                }

                // Dashed separator and footer, added for both layouts. The footer rectangle comes
                // from the bounding box at construction time.
                MainVerticalStack.Add(new LinhaTracejada(viewModel));
                MainVerticalStack.Add(Utils.CreateRodape(viewModel, BoundingBox.InflatedRetangle(0.75f), Estilo.CriarFonteNegrito(6)));
            }
            #endregion

            #region Impressão
            public override void Draw(Gfx gfx)
            {
                base.Draw(gfx);
            }
            #endregion

            #region Classes Auxiliares
            /// <summary>
            /// Draws a QR code of Code at a fixed 37×37 size with text to its right.
            /// IsGeneratedCanc picks between the full consumer and app text and the short
            /// series-and-date text used for the cancellation part.
            /// </summary>
            private class CFe_BlocoDadosAdicionais_QrCodeSat : ElementoBase
            {
                public string Code { get; private set; }
                public bool IsGeneratedCanc { get; private set; }

                public CFe_BlocoDadosAdicionais_QrCodeSat(Modelo.DanfeViewModel viewModel, string code, Estilo estilo, bool isGeneratedCanc = false) : base(estilo, viewModel)
                {
                    Code = code;
                    IsGeneratedCanc = isGeneratedCanc;
                }

                public override void Draw(Gfx gfx)
                {
                    base.Draw(gfx);
                    RectangleF rct = BoundingBox.InflatedRetangle(0);

                    // An empty Code draws no image and leaves the text at full width. If QrCode
                    // gives no Logo image, nothing is drawn and the width is not cut either.
                    if (!string.IsNullOrEmpty(Code))
                    {
                        var qrCodeOutput = new QrCode(ViewModel, Code, Estilo, true);
                        if (qrCodeOutput.Logo != null)
                        {
                            // The QR square is placed at x = 2 on the page and the text area is
                            // cut by the same 37 units.
                            RectangleF rctQrCode = new RectangleF(2, rct.Y, 37, 37);
                            rct = rct.CutLeft(37);

                            gfx.ShowXObject(qrCodeOutput.Logo, rctQrCode);
                        }
                    }

                    // Full text for a sale, and for the cancelled-coupon section of a
                    // cancellation.
                    if (!IsGeneratedCanc)
                    {
                        Fonte fRegular = Estilo.CriarFonteRegular(8);
                        var tsText = new TextStack(ViewModel, new RectangleF(rct.X, rct.Y, rct.Width, 37)) { LineHeightScale = 1 };
                        // The consumer line needs a document. The name is added only with a
                        // document and non-empty text, and cancellations never carry a name.
                        if (!string.IsNullOrEmpty(ViewModel.Vm_Sat.Destinatario.CnpjCpf))
                        {
                            tsText.AddLine($"Consumidor: {ViewModel.Vm_Sat.Destinatario.CnpjCpf.ToCPFCNPJ()} -", fRegular);

                            if (!string.IsNullOrEmpty(ViewModel.Vm_Sat.Destinatario.RazaoSocial))
                            {
                                tsText.AddLine(ViewModel.Vm_Sat.Destinatario.RazaoSocial ?? "", fRegular);
                            }
                        }

                        tsText.AddLine($"No. Serie do SAT: {ViewModel.Vm_Sat.NfSerie}", fRegular)
                          .AddLine(ViewModel.Vm_Sat.DataHoraEmissao.FormatarDataHora(), fRegular)
                          .AddLine(string.Empty, fRegular);

                        tsText.AddLine("Consulte o QR Code pelo Aplicativo", fRegular)
                           .AddLine("'De olho na nota', Disponível na", fRegular)
                           .AddLine("AppStore (Apple) e Play Store", fRegular)
                           .AddLine("(Android)", fRegular);

                        // The tax footnote explains the values in brackets in the item rows. A
                        // cancellation has no item rows, so it is left out.
                        if (!ViewModel.IsCancelada)
                        {
                            tsText.AddLine(string.Empty, fRegular)
                            .AddLine("*valor aprox. dos tributos do item", fRegular);
                        }

                        tsText.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                        tsText.AlinhamentoVertical = AlinhamentoVertical.Centro;
                        tsText.Draw(gfx);
                    }

                    // Short text for the cancellation's own QR code: SAT series and emission
                    // date-time only.
                    if (ViewModel.IsCancelada && IsGeneratedCanc)
                    {
                        Fonte fRegular = Estilo.CriarFonteRegular(8);
                        var tsText = new TextStack(ViewModel, new RectangleF(rct.X, rct.Y, rct.Width, 37)) { LineHeightScale = 1 };
                        tsText.AddLine($"No. Serie do SAT: {ViewModel.Vm_Sat.NfSerie}", fRegular)
                            .AddLine(ViewModel.Vm_Sat.DataHoraEmissao.FormatarDataHora(), fRegular);

                        tsText.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                        tsText.AlinhamentoVertical = AlinhamentoVertical.Centro;
                        tsText.Draw(gfx);
                    }
                }
            }
            #endregion

        }
        #endregion

        #region CFe_BlocoTabelaProdutosServicos
        /// <summary>
        /// Product table element. Rows are built once in the constructor, and Draw places the table
        /// under a header strip. Paging relies on CompletamenteDesenhada.
        /// </summary>
        private class CFe_BlocoTabelaProdutosServicos : ElementoBase
        {
            #region Variaveis
            public CabecalhoBloco CabecalhoBloco { get; private set; }

            #endregion

            #region Propriedades
            public override Blocos.Tabela Tabela { get; set; }

            /// <summary>
            /// The table area is the bounding box minus the header height at the top, recomputed on
            /// each access.
            /// </summary>
            public RectangleF RetanguloTabela => BoundingBox.CutTop(CabecalhoBloco.Height);

            /// <summary>
            /// True once the table's current row equals the number of products, which tells the
            /// pager that no more pages are needed for this element.
            /// </summary>
            public override bool CompletamenteDesenhada => Tabela.LinhaAtual == ViewModel.Vm_Sat.Produtos.Count;
            #endregion

            #region Construtor
            public CFe_BlocoTabelaProdutosServicos(Modelo.DanfeViewModel viewModel, Estilo estilo) : base(estilo, viewModel)
            {
                Tabela = new Blocos.Tabela(viewModel, Estilo);
                CabecalhoBloco = new CabecalhoBloco(viewModel, Estilo, string.Empty, AlinhamentoHorizontal.Esquerda);

                // Only sale coupons get columns and rows. A cancellation leaves the table empty.
                if (!ViewModel.IsCancelada)
                {
                    // Six columns in pairs: a left-aligned text column and a right-aligned value
                    // column for the item line, the discount line and the surcharge line. The
                    // first header holds the item-line field legend.
                    Tabela.ComColuna(0, AlinhamentoHorizontal.Esquerda, 0, false, new string[] { "  # | COD | DESC | QTD | UN | VL UN R$ | (VL TR R$)* |" })
                        .ComColuna(19.8f, AlinhamentoHorizontal.Direita, 0, true, new string[] { "VL ITEM R$" })
                        .ComColuna(80, AlinhamentoHorizontal.Esquerda, 1, false, new string[] { string.Empty })
                        .ComColuna(20, AlinhamentoHorizontal.Direita, 1, false, new string[] { string.Empty })
                        .ComColuna(80, AlinhamentoHorizontal.Esquerda, 2, false, new string[] { string.Empty })
                        .ComColuna(20, AlinhamentoHorizontal.Direita, 2, false, new string[] { string.Empty });

                    // Column widths are fitted after all columns are declared and before any rows
                    // are added.
                    Tabela.AjustarLarguraColunas();

                    foreach (var produto in this.ViewModel.Vm_Sat.Produtos)
                    {
                        // One row per product, with six cells matching the six columns. Item 1
                        // prints as "001", quantity and unit price with three decimals, and the
                        // approximate tax in brackets. The discount and surcharge cells are empty
                        // when the value is not positive.
                        Tabela.AdicionarLinha(new List<string>()
                        {
                            $"{produto.CodigoItem:000} {produto.Codigo} {produto.DescricaoCompleta} {produto.Quantidade.FormatarCasaDecimal(3)} {produto.Unidade}X{produto.ValorUnitario.FormatarCasaDecimal(3)} ({produto.ValorAproximadoTributos.FormatarCasaDecimal(2)})",
                            produto.ValorTotal.FormatarCasaDecimal(2),
                            produto.ValorDesconto > 0 ? "desconto sobre item: " : string.Empty,
                            produto.ValorDesconto > 0 ? "- " + produto.ValorDesconto.FormatarCasaDecimal(2) : string.Empty,
                            produto.ValorAcrescimo > 0? "acréscimo sobre item: " : string.Empty,
                            produto.ValorAcrescimo > 0 ? produto.ValorAcrescimo.FormatarCasaDecimal(2) : string.Empty
                        });
                    }
                }
            }
            #endregion

            #region Impressão
            /// <summary>
            /// The table is drawn before the header strip. The header then goes at the element's
            /// own X and Y across its full width, over the strip that RetanguloTabela left free.
            /// </summary>
            public override void Draw(Gfx gfx)
            {
                base.Draw(gfx);
                Tabela.SetPosition(RetanguloTabela.Location);
                Tabela.SetSize(RetanguloTabela.Size);
                Tabela.Draw(gfx);

                CabecalhoBloco.SetPosition(X, Y);
                CabecalhoBloco.Width = Width;
                CabecalhoBloco.Draw(gfx);
            }
            #endregion
        }
        #endregion
    }
    #endregion
}
