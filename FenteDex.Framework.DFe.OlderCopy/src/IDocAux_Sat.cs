/*
 * Turns the XML of a model 59 electronic fiscal coupon into a DanfeViewModel and lays that model
 * out as a narrow receipt. ReadXml picks one of two nested readers by looking for the text
 * CFeCanc. CFe_ReadXml fills Vm_Sat from a sale, and CFeCancel_ReadXml fills it from a
 * cancellation and sets IsCancelada. The caller then asks Bloco_Todos for the header, totals and
 * keys blocks and Bloco_Produtos for the item table, and each block reads the same filled view
 * model and the EstiloPadrao of the lazily created BaseDoc, so ReadXml must run before any block
 * is built. IsCancelada is the switch every block checks to choose between the sale and
 * cancellation layouts, and Xml returns fixed sample documents for the two supported statuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Drawing;

using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.DFe.Transmissao;
using FenteDex.Framework.Infra.Extensions;

using static FenteDex.Framework.DFe.BaseDocAux;
using org.pdfclown.documents;
using System.Text;
using System.Xml.Linq;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Apart from the base document, instances keep no document state; every block is built from
    /// the view model passed into each call, so one instance can render several coupons in turn.
    /// </summary>
    public class IDocAux_Sat : IDocAux
    {
        #region Membros de IDocumentoAuxiliar

        /// <summary>
        /// Backing field for BaseDoc. It is null until the property is first read, and after that
        /// the same object, and so the same style, serves every block this instance creates.
        /// </summary>
        private BaseDocAux _BaseDoc;

        /// <summary>
        /// A new list is built on every read, so a caller that changes it does not affect
        /// Bloco_Todos, which calls Contains on its own fresh copy. Both entries are continuous 80
        /// mm layouts.
        /// </summary>
        public List<Orientacao> OrientacaosDisponiveis
        {
            get
            {
                return new List<Orientacao>()
                {
                    Orientacao.Continuo_80mm,
                    Orientacao.Continuo_80mmEmA4
                };
            }
        }

        /// <summary>
        /// Only these two statuses have a sample in Xml. Xml also accepts Evento but returns an
        /// empty string for it, and Evento is not in this list.
        /// </summary>
        public List<StatusXML> XmlsDisponiveis
        {
            get
            {
                return new List<StatusXML>()
                {
                    StatusXML.Autorizacao,
                    StatusXML.Cancelamento
                };
            }
        }

        public BaseDocAux BaseDoc
        {
            get
            {
                // The base document is created on first use and then reused, so every block shares
                // the same EstiloPadrao.
                if (_BaseDoc == null)
                    _BaseDoc = new BaseDocAux(true);

                return _BaseDoc;
            }
        }

        public bool IsExist_Evento => true;

        /// <summary>
        /// Construtor padrão do DocAux Sat
        /// </summary>
        public IDocAux_Sat()
        {
            _BaseDoc = null;
        }

        /// <summary>
        /// The view model must already hold a parsed coupon, because each block constructor reads
        /// Vm_Sat straight away to build its rows. Every call creates new block objects, so blocks
        /// are never shared between coupons. The item table is not in this list and comes from
        /// Bloco_Produtos instead.
        /// </summary>
        public List<BlocoBase> Bloco_Todos(DanfeViewModel viewModel)
        {
            #region OrientacaosDisponiveis

            // Only the continuous 80 mm layouts are supported; any other orientation throws below.
            if (OrientacaosDisponiveis.Contains(viewModel.Orientacao))
            {
                // Block order sets the printed order: header, then totals and payments, then keys
                // and QR codes.
                return new List<BlocoBase>()
                {
                { Utils.AdicionarBloco<CFe_BlocoIdentificacao>     (viewModel, BaseDoc.EstiloPadrao)},
                { Utils.AdicionarBloco<CFe_BlocoCalculoImposto>    (viewModel, BaseDoc.EstiloPadrao)},
                { Utils.AdicionarBloco<CFe_BlocoDadosAdicionais>   (viewModel, BaseDoc.EstiloPadrao)}
                };
            }

            #endregion

            #region Orientacao

            throw new InvalidOperationException("Orientação de Documento Auxiliar não existente para essa modalidade {}!");

            #endregion
        }

        /// <summary>
        /// Garante o bloco horizontal do canhoto
        /// </summary>
        /// <returns></returns>
        public BlocoBase Bloco_Canhoto(DanfeViewModel viewModel)
        {
            // Null tells the caller that no stub block exists for this document.
            return null; //CFe não possuí canhoto!
        }

        /// <summary>
        /// Garante o bloco horizontal com as tabelas de produtos e serviços
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>        
        public ElementoBase Bloco_Produtos(DanfeViewModel viewModel)
        {
            // A new table element is created on each call. For a sale its constructor already adds
            // one row per product; for a cancellation it declares no columns and adds no rows.
            return (new CFe_BlocoTabelaProdutosServicos(viewModel, BaseDoc.EstiloPadrao));
        }

        /// <summary>
        /// Garante o bloco horizontal com a tabela de Eventos da NFe
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>               
        public ElementoBase Bloco_Eventos(DanfeViewModel viewModel)
        {
            // Every call throws, so callers must not request an events table for this document
            // type.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Efetua a leitura da string XML do documento, retornando o ViewModel do Documento Auxiliar
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public DanfeViewModel ReadXml(string xml)
        {
            // Cancellation XML is told apart by the text "CFeCanc" anywhere in the string, not by
            // its root element. A sale coupon containing that text would be read as a
            // cancellation.
            if (xml.Contains("CFeCanc"))
            {
                Sat.Sat_Root SatRoot;
                // A cancellation document holds both the original CFe and the CFeCanc under one
                // root, so it is read into a different root type than a sale.
                SatRoot = Utils.UnSerializer<Sat.Sat_Root>(xml);
                // The cancellation reader takes its fields from Documento.CFeCanc and then builds
                // the original sale's QR from Documento.CFe, so the root must carry both parts.
                return new CFeCancel_ReadXml().ReadXml(SatRoot);
            }
            else
            {
                Sat.Sat_Root_Envio SatRootSerializer;
                // A sale is deserialized into Sat_Root_Envio instead. A null result is rejected by
                // CFe_ReadXml with NotSupportedException rather than failing later.
                SatRootSerializer = Utils.UnSerializer<Sat.Sat_Root_Envio>(xml);
                // CFe_ReadXml throws NotSupportedException both for a null document and for a
                // model other than 59, so either failure surfaces from this call.
                return new CFe_ReadXml().ReadXml(SatRootSerializer);
            }
        }

        public string Xml(StatusXML status)
        {
            // Evento returns an empty string, and any unknown status does too.
            switch (status)
            {
                case StatusXML.Autorizacao:
                    return Xml_Autorizacao();
                case StatusXML.Cancelamento:
                    return Xml_Cancelamento();
                case StatusXML.Evento:
                    return Xml_Evento();
                default:
                    return string.Empty;
            }
        }

        string Xml_Autorizacao()
        {
            // Fixed sample sale. It has no CFeCanc text, so ReadXml sends it down the sale path.
            // Its first item has an item discount and surcharge of 0.12 each, it has a consumer
            // document and a delivery block, and its payment leaves change, so it fills the
            // item-adjustment, consumer, delivery and change lines of the receipt.
            return @"<?xml version=""1.0""?><CFe><infCFe Id=""CFe35161261099008000141599000026310003024947916"" versao=""0.08"" versaoDadosEnt=""0.08"" versaoSB=""010300""><ide><cUF>35</cUF><cNF>494791</cNF><mod>59</mod><nserieSAT>900002631</nserieSAT><nCFe>000302</nCFe><dEmi>20161220</dEmi><hEmi>095111</hEmi><cDV>6</cDV><tpAmb>2</tpAmb><CNPJ>08427847000169</CNPJ><signAC>SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT</signAC><assinaturaQRCODE>EKP6q5FOMSxPfTr4yf2LHBw4UTp6vsFsJ6cM3c6Lc0AjLExZ63tERLucVgp5Ao69fzmS103/PiTyw2XdweVebq1hfLiK7vbPRqgVWJySxjcLUCzMJacVlPCJyOwTxDL34tyvbW6Vr+c2+jBB3HsqO3zxW9ZsrzBWhhkxx9zWgFC6CSf5wOZe88+cTU+JVpWN6pPUEKIoeO3Z0/1+WZz1ESoU+kGfpVu+z45j70AZu0bIRjFT6bqs65BUDtUKRtMsq72vocnSD9yQgYHwNpZglCGkREyF2qQu18oqN0RQvi9L8DBSFhxf8QW2RC13XpqfmLWwFXc8sjp1VjjgDH6CYQ==</assinaturaQRCODE><numeroCaixa>001</numeroCaixa></ide><emit><CNPJ>61099008000141</CNPJ><xNome>DIMAS DE MELO PIMENTA SISTEMAS DE PONTO E ACESSO LTDA</xNome><xFant>DIMEP Teste para quebrar linha</xFant><enderEmit><xLgr>AVENIDA MOFARREJ</xLgr><nro>840</nro><xCpl>908</xCpl><xBairro>VL. LEOPOLDINA</xBairro><xMun>SAO PAULO</xMun><CEP>05311000</CEP></enderEmit><IE>111111111111</IE><IM>12345</IM><cRegTrib>3</cRegTrib><cRegTribISSQN>3</cRegTribISSQN><indRatISSQN>N</indRatISSQN></emit><dest><CPF>01234567890</CPF><xNome>Cliente Exemplo</xNome></dest><entrega><xLgr>Rua Exemplo</xLgr><nro>840</nro><xCpl>Ao lado otica</xCpl><xBairro>Centro</xBairro><xMun>Rio Verde</xMun><UF>GO</UF></entrega><det nItem=""1""><prod><cProd>00000000000116</cProd><cEAN>9990000001163</cEAN><xProd>Etanol Hidratado C - Comum</xProd><CFOP>5405</CFOP><uCom>LT</uCom><qCom>0.5000</qCom><vUnCom>4.00</vUnCom><vDesc>0.12</vDesc><vOutro>0.12</vOutro><vProd>2.00</vProd><indRegra>A</indRegra><vItem>2.00</vItem></prod><imposto><vItem12741>0.39</vItem12741><ICMS><ICMSSN102><Orig>0</Orig><CSOSN>500</CSOSN></ICMSSN102></ICMS><PIS><PISSN><CST>49</CST></PISSN></PIS><COFINS><COFINSSN><CST>49</CST></COFINSSN></COFINS></imposto></det><det nItem=""2""><prod><cProd>00000000000116</cProd><cEAN>9990000001163</cEAN><xProd>Gasolina C - Comum</xProd><CFOP>5405</CFOP><uCom>LT</uCom><qCom>1.0000</qCom><vUnCom>2.00</vUnCom><vProd>2.00</vProd><indRegra>A</indRegra><vItem>2.00</vItem></prod><imposto><vItem12741>0.59</vItem12741><ICMS><ICMSSN102><Orig>0</Orig><CSOSN>500</CSOSN></ICMSSN102></ICMS><PIS><PISSN><CST>49</CST></PISSN></PIS><COFINS><COFINSSN><CST>49</CST></COFINSSN></COFINS></imposto></det><total><ICMSTot><vICMS>0.00</vICMS><vProd>4.00</vProd><vDesc>0.00</vDesc><vPIS>0.00</vPIS><vCOFINS>0.00</vCOFINS><vPISST>0.00</vPISST><vCOFINSST>0.00</vCOFINSST><vOutro>0.00</vOutro></ICMSTot><vCFe>4.00</vCFe></total><pgto><MP><cMP>01</cMP><vMP>5.00</vMP></MP><vTroco>1.00</vTroco></pgto><infAdic><infCpl>Teste para checagem de Inf Adicional em geral</infCpl></infAdic></infCFe><Signature xmlns=""http://www.w3.org/2000/09/xmldsig#""><SignedInfo><CanonicalizationMethod Algorithm=""http://www.w3.org/TR/2001/REC-xml-c14n-20010315""/><SignatureMethod Algorithm=""http://www.w3.org/2001/04/xmldsig-more#rsa-sha256""/><Reference URI=""#CFe35161261099008000141599000026310003024947916""><Transforms><Transform Algorithm=""http://www.w3.org/2000/09/xmldsig#enveloped-signature""/><Transform Algorithm=""http://www.w3.org/TR/2001/REC-xml-c14n-20010315""/></Transforms><DigestMethod Algorithm=""http://www.w3.org/2001/04/xmlenc#sha256""/><DigestValue>3sW0ay6BB4wbJUVnp9B1SQpqCka+ga8gwxHy/ViCXuw=</DigestValue></Reference></SignedInfo><SignatureValue>G9hWhCmhaFn4FYNU+ukYm4a8OfvFR5fZz9CYGj0XN5ayr43p2ugho7oCY1ySlwhrl0dTfnvQrE6S1IvD/W7LcS8PSnCx4G7X4wzZpTQojDAwbAZBBHjEe4Xhj7gIHRKhHvwiHwBsuBF64zZgUCcs91SgVJNFc1pfor/RP37pfwfFNQtobhvvFak99J0aPsHsmYoPeQBH2HzrmGfqLvZvpZQX7xJlpgU/D/wPxWpSTjHUOr2UegT0LYMPudpUQ96rBLgByvwx2rkJ+fmXz94T9WNPQxRyhJduDjChCFkwqFZ+3Ik4+s3LiQDVM/MonHvXB9BPIYRJOjiN3C6Nc3WMSA==</SignatureValue><KeyInfo><X509Data><X509Certificate>MIIG7zCCBNegAwIBAgIQPYgMyeNxYCOCHVsMXFBvODANBgkqhkiG9w0BAQsFADBnMQswCQYDVQQGEwJCUjE1MDMGA1UEChMsU2VjcmV0YXJpYSBkYSBGYXplbmRhIGRvIEVzdGFkbyBkZSBTYW8gUGF1bG8xITAfBgNVBAMTGEFDIFNBVCBkZSBUZXN0ZSBTRUZBWiBTUDAeFw0xNTA0MjkwMDAwMDBaFw0yMDA0MjYyMzU5NTlaMIHsMQswCQYDVQQGEwJCUjESMBAGA1UECBMJU2FvIFBhdWxvMREwDwYDVQQKFAhTRUZBWi1TUDEPMA0GA1UECxQGQUMtU0FUMSgwJgYDVQQLFB9BdXRlbnRpY2FkbyBwb3IgQVIgU0VGQVogU1AgU0FUMRwwGgYDVQQLFBMxNDMwMzM3MzM1MTQ3NTExNjUxMRIwEAYDVQQFEwk5MDAwMDI2MzExSTBHBgNVBAMTQERJTUFTIERFIE1FTE8gUElNRU5UQSBTSVNURU1BUyBERSBQT05UTyBFIEFDRVNTTyA6NjEwOTkwMDgwMDAxNDEwggEiMA0GCSqGSIb3DQEBAQUAA4IBDwAwggEKAoIBAQCC9Suy7jPw4ahFJem/Sg4cOokkV7WYxRjxFLNJEnFb3n31kmhlqICAAYRTazeJuaR/qkuvc5MjyVmI5cMR+GWhvrOK7Dm4y8kpMyJ/Kqo8A887jUlqpUs4aJ+TwUnK0w8Hf7SUYofwteKPlfXsEHbpn3kJHVoUyNMnIu8nkqdlhnYXWwPBbn56Xc2aZgJS4IQFd/z/C4T01KC5f31jehZTc+ColHsvG6xgH9dEx9Bk9NVaPBMYBuNNOJOEOWw+Lh1cc8Jn1UOOOTDyiOy8vfzCVIeMRVncY1mKFtHy4DmIXg+1dYgYLaEYd3WQxtq1AXuPk9cDfZw3hXbBkp6lH7HHAgMBAAGjggIPMIICCzAkBgNVHREEHTAboBkGBWBMAQMDoBAEDjYxMDk5MDA4MDAwMTQxMAkGA1UdEwQCMAAwDgYDVR0PAQH/BAQDAgXgMB8GA1UdIwQYMBaAFI45QQBc8rgF2qhtmLkBRm1uY98CMGsGA1UdHwRkMGIwYKBeoFyGWmh0dHA6Ly9hY3NhdC10ZXN0ZS5pbXByZW5zYW9maWNpYWwuY29tLmJyL3JlcG9zaXRvcmlvL2xjci9hY3NhdHNlZmF6c3AvYWNzYXRzZWZhenNwY3JsLmNybDB7BgNVHSAEdDByMHAGCSsGAQQBgewtAzBjMGEGCCsGAQUFBwIBFlVodHRwOi8vYWNzYXQuaW1wcmVuc2FvZmljaWFsLmNvbS5ici9yZXBvc2l0b3Jpby9kcGMvYWNzYXRzZWZhenNwL2RwY19hY3NhdHNlZmF6c3AucGRmMBMGA1UdJQQMMAoGCCsGAQUFBwMCMIGnBggrBgEFBQcBAQSBmjCBlzBfBggrBgEFBQcwAoZTaHR0cHM6Ly9hY3NhdC10ZXN0ZS5pbXByZW5zYW9maWNpYWwuY29tLmJyL3JlcG9zaXRvcmlvL2NlcnRpZmljYWRvcy9hY3NhdC10ZXN0ZS5wN2MwNAYIKwYBBQUHMAGGKGh0dHA6Ly9vY3NwLXBpbG90LmltcHJlbnNhb2ZpY2lhbC5jb20uYnIwDQYJKoZIhvcNAQELBQADggIBAMPeBgVj5JdK7Zy0fzLVUXuJB5HLWXmziimAn7QOEzg/1Mjqi0+SV82g2mf7gbKNvEV9w5gKrTGw6rkTTYf5HpqPtb3KNxsCeKpAfkdupT8WkRM9FANfW0kPH2adHdcNOdEfEiSmOIjFVnTDfoIcb83LCGxqtaNGOlEzvkTSGpJjYOgP8GXXBdE/eTVbzflwqhBpAXzyYWN2bCZDqlFNAhib1vIe/cz8i6OHYrXk602qw4vnAcOpB0rlHtZCXIUiCZCanBjdn5PmSZVh88bzpJd3ltMd116YFAyShSJXCi8SqOLRVzQXkXvbL0iUqg6TO2gMCqRfin7prc/mCvTQCuuDq4EGljXW1FAy8rS732r4BKzJ7xWo5BGZKZp4jANo62cECSJhApwzQBnfiDWil353rtxGUweTP92dJGcGraiLHP7wuil+ucQSlZOpEmrmGMIZYWqdlh6ubBIAIMz+7Q5fxF5Wkr/hRAUiDpliiQZaBaXsKxVk4uxFKn7/86BB4GTqTQMW4XXzE6hG4PhwriPiG9cPYDt68hR2LK1vHZXzBc6P3QxGlh/rdiJMpzt6RY5luEciP1+LI8YCZVIvqY0YZwoCG3vVkDYwpNpHnlZVct2ugYBCd9cDgXRUD3kO0GU2P+xnaiAMfsLSo3JhfXzi5fU48KjmZRi6xGot+08s</X509Certificate></X509Data></KeyInfo></Signature></CFe>";
        }

        string Xml_Cancelamento()
        {
            // Fixed sample cancellation: an original CFe and its CFeCanc under one infSat root,
            // which is the shape the cancellation reader expects. The CFeCanc part has one
            // obsFisco entry, so the fiscal notes text is built too. Its dest element is empty, so
            // no consumer document reaches either QR string.
            return @"<?xml version=""1.0"" encoding=""utf-8""?><infSat><CFe><infCFe Id=""CFe35190645170289000125599000112150000266992727"" versao=""0.08"" versaoDadosEnt=""0.08"" versaoSB=""010000""><ide><cUF>35</cUF><cNF>699272</cNF><mod>59</mod><nserieSAT>900011215</nserieSAT><nCFe>000026</nCFe><dEmi>20190628</dEmi><hEmi>140255</hEmi><cDV>7</cDV><tpAmb>2</tpAmb><CNPJ>16716114000172</CNPJ><signAC>SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT</signAC><assinaturaQRCODE>cTac8lvRDvB8RNd83SSDBMYtPBJbsGVXEc9XKaM77azgHRTym0zOPxgqpNV/UCsRvdnKgnKvwRVXuMysc6r5pj6xA876TmhEWu9argZaj5gf1Alj9Z2JQHYpRS2jenvGtaygXCi3bPNdFAeudj3B5iZruuwSBOtbH8fwlPyudhZ3K2XBKtVwppq+ndAiZSeCyZ/WfOhnYBG14RRlIPd0VLSvs2gFh4oHKQzSt42wMEp+FRuFsIi4PdLmUqv0CqV61KsDi1rF/KcEDNPSRFA0W2yczDdYzjcbrLyP/2fKEShiLcW0yjx6cp27jIjccazZX38b7r9PkssIyE9fYSh6hw==</assinaturaQRCODE><numeroCaixa>001</numeroCaixa></ide><emit><CNPJ>45170289000125</CNPJ><xNome>DARUMA TELECOMUNICACOES E INFORMATICA S/A</xNome><xFant>URMET DARUMA</xFant><enderEmit><xLgr>AVENIDA INDEPENDENCIA</xLgr><nro>3500</nro><xBairro>LOT INDUSTRIAL</xBairro><xMun>TAUBATE</xMun><CEP>12032000</CEP></enderEmit><IE>688023460111</IE><cRegTrib>3</cRegTrib><indRatISSQN>N</indRatISSQN></emit><dest /><det nItem=""1""><prod><cProd>00000000000001</cProd><xProd>GASOLINA C COMUM</xProd><NCM>27101259</NCM><CFOP>5656</CFOP><uCom>LT</uCom><qCom>3.3400</qCom><vUnCom>4.490</vUnCom><vProd>15.00</vProd><indRegra>A</indRegra><vItem>15.00</vItem></prod><imposto><vItem12741>6.23</vItem12741><ICMS><ICMS40><Orig>0</Orig><CST>60</CST></ICMS40></ICMS><PIS><PISNT><CST>04</CST></PISNT></PIS><COFINS><COFINSNT><CST>04</CST></COFINSNT></COFINS></imposto></det><total><ICMSTot><vICMS>0.00</vICMS><vProd>15.00</vProd><vDesc>0.00</vDesc><vPIS>0.00</vPIS><vCOFINS>0.00</vCOFINS><vPISST>0.00</vPISST><vCOFINSST>0.00</vCOFINSST><vOutro>0.00</vOutro></ICMSTot><vCFe>15.00</vCFe></total><pgto><MP><cMP>01</cMP><vMP>15.02</vMP></MP><vTroco>0.02</vTroco></pgto><infAdic /></infCFe></CFe><CFeCanc><infCFe versao=""0.08"" Id=""CFe35190645170289000125599000112150000279868272"" chCanc=""CFe35190645170289000125599000112150000266992727""><dEmi>20190628</dEmi><hEmi>140255</hEmi><ide><cUF>35</cUF><cNF>986827</cNF><mod>59</mod><nserieSAT>900011215</nserieSAT><nCFe>000027</nCFe><dEmi>20190628</dEmi><hEmi>140509</hEmi><cDV>2</cDV><CNPJ>16716114000172</CNPJ><signAC>SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT</signAC><assinaturaQRCODE>B3YzBHAX81kqKKsPkVUJa7WKbjrJ0/JFKoUZbK9JbgbPsZU9pNpMkb5k2ECqunttpX7Lm1cwoHWpwYtVs7kBuoKfI0kecrcplcH2XVWPwD6i1+QiUnlGM6LOixXc5I/SXaC9FIW4yck1whWR7wB9ySNVdcRNjdtDlrYPClRiFADbTHdmWzk9PeRmRPpmDMSnYKpbXMdTc5nm1TaAmZnGhb0N34ErV/ZSLj9xVZTDXnm13IOBSxRWHX20PS+ldZh8J/rwsk7DBpo/s6+DbUxmN3uBJPJb7GPGZLy7JDp8zVlLmaGuR2miJFz6ZQ5ZQSfdIGk8cUQRjI6rwILzfMndEA==</assinaturaQRCODE><numeroCaixa>001</numeroCaixa></ide><emit><CNPJ>45170289000125</CNPJ><xNome>DARUMA TELECOMUNICACOES E INFORMATICA S/A</xNome><xFant>URMET DARUMA</xFant><enderEmit><xLgr>AVENIDA INDEPENDENCIA</xLgr><nro>3500</nro><xBairro>LOT INDUSTRIAL</xBairro><xMun>TAUBATE</xMun><CEP>12032000</CEP></enderEmit><IE>688023460111</IE></emit><dest /><total><vCFe>15.00</vCFe></total><infAdic><obsFisco><xTexto>xTexto1</xTexto></obsFisco></infAdic></infCFe></CFeCanc></infSat>";
        }

        string Xml_Evento()
        {
            return string.Empty;
        }

        /// <summary>
        /// Reader for a sale. ReadXml calls the private helpers in a fixed order, each filling one
        /// part of Vm_Sat, and then builds the QR string from the values they set.
        /// </summary>
        class CFe_ReadXml
        {
            /// <summary>
            /// Efetua a leitura da string XML do documento, retornando o ViewModel do Documento Auxiliar
            /// </summary>
            /// <param name="Documento"></param>
            /// <returns></returns>
            public DanfeViewModel ReadXml(Sat.Sat_Root_Envio Documento)
            {
                // Vm_Sat and its CalculoImposto, Produtos and Pagamentos are written to without
                // being created here, so a new DanfeViewModel must already provide them.
                DanfeViewModel viewModel = new DanfeViewModel();

                // Testa se realmente possuí um objeto válido
                if (Documento == null)
                    throw new NotSupportedException("Não há objeto de XML Serializado par o SAT.");

                // A one-element array keeps the model check open to more codes. Any model other
                // than "59" is rejected before the other fields are parsed.
                if (!(new string[] { "59" }.Contains(Documento.Sat.Identificacao.Modelo)))
                    throw new NotSupportedException("Somente o modelo igual a 59(Sat) está implementado.");

                // proc is the infCFe-level object. Every helper below reads from it or from one of
                // its children, and the QR signature at the end comes from its ide.
                var proc = Documento.Sat;
                // int.Parse throws on an empty or non-numeric tpAmb.
                viewModel.TipoAmbiente = int.Parse(proc.Identificacao.TpAmb);

                // Number, series and access key are set first. ChaveAcesso becomes the first field
                // of the QR string built at the end.
                Identificacao_SAT_From(viewModel.Vm_Sat, proc);
                Emitente_SAT_From(viewModel.Vm_Sat, proc, proc.Emitente);
                // The recipient object is replaced here even when dest has no document, so later
                // code can read Destinatario.CnpjCpf without checking Destinatario for null.
                Destinatario_SAT_From(viewModel.Vm_Sat, proc.Destinatario, proc.Entrega);
                // Besides filling Produtos, this adds each item's approximate tax into
                // CalculoImposto.ValorAproximadoTributos. CalculoImposto_SAT_From, called next,
                // sets other total fields but not that one, so the accumulated sum is kept.
                Produto_SAT_From(viewModel.Vm_Sat, proc.Produtos);
                // Totals are read after the issuer because the ISSQN branch copies Emitente.IM.
                CalculoImposto_SAT_From(viewModel.Vm_Sat, proc.Total);
                // Payments and change only feed the totals block; the QR string does not use them.
                Pagamentos_SAT_From(viewModel.Vm_Sat, proc.Pagto);
                InformaçõesAdicionais_SAT_From(viewModel.Vm_Sat, proc.InfAdicional);
                // Dates are read last, but the QR string below needs them, so this call must stay
                // before it.
                ExtrairDatas_SAT_From(viewModel.Vm_Sat, proc);

                // QR content is key|yyyyMMddHHmmss|total|document|signature, for example
                // "3516...916|20161220095111|4.00||EKP6...". The document field stays empty when
                // the consumer has none. The total is forced to a dot separator whatever decimal
                // separator the formatter produces. This relies on ExtrairDatas_SAT_From having
                // set DataHoraEmissao; otherwise .Value throws.
                viewModel.Vm_Sat.UrlConsultaQrCode = viewModel.Vm_Sat.ChaveAcesso +
                    "|" + string.Format("{0:yyyyMMddHHmmss}|", viewModel.Vm_Sat.DataHoraEmissao.Value) + Formatador.FormatarCasaDecimal(viewModel.Vm_Sat.CalculoImposto.ValorTotalNota, 2).Replace(",", ".") +
                    "|" + (string.IsNullOrEmpty(viewModel.Vm_Sat.Destinatario.CnpjCpf) ? string.Empty : viewModel.Vm_Sat.Destinatario.CnpjCpf) +
                    "|" + proc.Identificacao.AssinaturaQrcode;

                return viewModel;
            }

            private void Identificacao_SAT_From(vm_Sat model, Sat.Sat_A proc)
            {
                // int.Parse drops the zero padding, so nCFe "000302" becomes 302, which the header
                // prints as the extract number. Empty or non-numeric text throws.
                model.NfNumero = int.Parse(proc.Identificacao.NumeroCFe);
                model.NfSerie = int.Parse(proc.Identificacao.NumeroSerieSAT);
                // The Id attribute carries a literal "CFe" prefix; dropping three characters
                // leaves only the digits of the access key. An Id shorter than three characters
                // throws.
                model.ChaveAcesso = proc.Id.Substring(3); //tira "CFe";
            }

            private void Emitente_SAT_From(vm_Sat model, Sat.Sat_A proc, Sat.Sat_C empresa)
            {
                // Registration numbers are copied as text exactly as read. Masking such as the
                // CNPJ format is applied only when the header draws them through ToCpfCnpj.
                model.Emitente = new EmpresaViewModel
                {
                    RazaoSocial = empresa.XNome,
                    CnpjCpf = empresa.CNPJ,
                    Ie = empresa.IE,
                    IM = empresa.IM,
                    NomeFantasia = empresa.XFant
                };

                var endereco = empresa.EnderEmit;
                // Without enderEmit every address field keeps its default. EnderecoUf is not set
                // either, even though its value comes from ide and not from the address.
                if (endereco != null)
                {
                    model.Emitente.EnderecoLogadrouro = endereco.Logradouro;
                    model.Emitente.EnderecoNumero = endereco.Numero;
                    model.Emitente.EnderecoBairro = endereco.Bairro;
                    model.Emitente.Municipio = endereco.Municipio;
                    // State code "35" is printed as "SP". Any other code is printed as the raw
                    // numeric code.
                    model.Emitente.EnderecoUf = proc.Identificacao.UF == "35" ? "SP" : proc.Identificacao.UF;
                    model.Emitente.EnderecoCep = endereco.CEP;
                    model.Emitente.EnderecoComplemento = endereco.Complemento;
                }
            }

            private void Destinatario_SAT_From(vm_Sat model, Sat.Sat_E destinatario, Sat.Sat_G entrega)
            {
                // A CNPJ that is not blank wins over the CPF. Otherwise the CPF is used as read,
                // possibly null or empty, and both the QR string and the QR caption treat an empty
                // value as no consumer.
                model.Destinatario = new EmpresaViewModel
                {
                    RazaoSocial = destinatario.Nome,
                    CnpjCpf = !string.IsNullOrWhiteSpace(destinatario.CNPJ) ? destinatario.CNPJ : destinatario.CPF
                };

                // Delivery is optional. Without it the recipient has no address and the "ENDEREÇO
                // DE ENTREGA" field is not printed.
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
            /// nItem and CFOP go through int.Parse, so non-numeric text in either one throws and
            /// stops the whole read.
            /// </summary>
            private void Produto_SAT_From(vm_Sat model, List<Sat.Sat_H> produtos)
            {
                // Each det element becomes one ProdutoViewModel, appended in XML order, and the
                // item table later prints the rows in the same order.
                foreach (var prod in produtos)
                {
                    // CodigoItem comes from the nItem attribute, so "1" becomes 1 and the table
                    // prints it as "001". A missing item note leaves InformacoesAdicionais null
                    // through the ?. operator, and an empty vItem12741 counts as 0. For two items
                    // whose approximate taxes are 0.39 and 0.59, the coupon-wide value after the
                    // loop is 0.98.
                    var produtoModel = new ProdutoViewModel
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
                        ValorAproximadoTributos = string.IsNullOrEmpty(prod.Imposto.ValorTributos) ? 0 : prod.Imposto.ValorTributos.ToDouble()
                    };
                    // This accumulates across all items into the coupon-wide approximate tax. The
                    // item value is always set just above (0 when missing), so .Value has a value.
                    model.CalculoImposto.ValorAproximadoTributos += produtoModel.ValorAproximadoTributos.Value;

                    var imposto = prod.Imposto;
                    if (imposto != null)
                    {
                        // Only the first ICMS group found is used, checked in this order. ICMS40
                        // and ICMSSN102 carry no value or rate, so those fields stay unset for
                        // them.
                        if (!(imposto.ICMS is null))
                        {
                            // ICMS00 fills value, rate and OCst; the later groups are checked only
                            // when it is absent.
                            if (!(imposto.ICMS.ICMS00 is null))
                            {
                                produtoModel.ValorIcms = imposto.ICMS.ICMS00.vICMS.ToDouble();
                                produtoModel.AliquotaIcms = imposto.ICMS.ICMS00.pICMS.ToDouble();
                                // OCst joins origin and code, for example origin "0" and CSOSN
                                // "500" give "0500".
                                produtoModel.OCst = $"{imposto.ICMS.ICMS00.Origem}{imposto.ICMS.ICMS00.CST}";
                            }
                            else if (!(imposto.ICMS.ICMS40 is null))
                            {
                                produtoModel.OCst = $"{imposto.ICMS.ICMS40.Origem}{imposto.ICMS.ICMS40.CST}";
                            }
                            else if (!(imposto.ICMS.ICMSSN102 is null))
                            {
                                // Simple-national groups give a CSOSN where the normal groups give
                                // a CST, so here OCst joins the origin with the CSOSN.
                                produtoModel.OCst = $"{imposto.ICMS.ICMSSN102.Origem}{imposto.ICMS.ICMSSN102.CSOSN}";
                            }
                            else if (!(imposto.ICMS.ICMSSN900 is null))
                            {
                                // ICMSSN900 is the only simple-national group here that also fills
                                // value and rate, in the same way as ICMS00.
                                produtoModel.ValorIcms = imposto.ICMS.ICMSSN900.vICMS.ToDouble();
                                produtoModel.AliquotaIcms = imposto.ICMS.ICMSSN900.pICMS.ToDouble();
                                produtoModel.OCst = $"{imposto.ICMS.ICMSSN900.Origem}{imposto.ICMS.ICMSSN900.CSOSN}";
                            }
                        }
                    }

                    // The item is added after its ICMS fields are set, so each entry is complete
                    // when it is stored in Produtos.
                    model.Produtos.Add(produtoModel);
                }
            }

            private void CalculoImposto_SAT_From(vm_Sat model, Sat.Sat_W total)
            {
                // ICMSTot must be present, since its fields are read directly. ISSQNtot is
                // optional and only controls the ISSQN section below.
                var icmsTot = total.ICMSTot;
                var issqnTot = total.ISSQNtot;

                // vCFe is the coupon total. The totals block prints it as "Total R$", and the QR
                // string formats it with two decimals.
                model.CalculoImposto.ValorTotalNota = total.vCFe.ToDouble();
                model.CalculoImposto.ValorIcms = icmsTot.vICMS.ToDouble();
                model.CalculoImposto.ValorTotalProdutos = icmsTot.vProd.ToDouble();
                // At this level vDesc and vOutro are the subtotal discount and surcharge. The
                // totals block prints each one on its own line only when it is above zero,
                // separately from the item-level sum.
                model.CalculoImposto.Desconto = icmsTot.vDesc.ToDouble();
                model.CalculoImposto.ValorPis = icmsTot.vPIS.ToDouble();
                model.CalculoImposto.ValorCofins = icmsTot.vCOFINS.ToDouble();
                model.CalculoImposto.OutrasDespesas = icmsTot.vOutro.ToDouble();

                if (!(issqnTot is null))
                {
                    // This reads Emitente, so Emitente_SAT_From must have run first, or
                    // model.Emitente may be unset.
                    model.CalculoIssqn.InscricaoMunicipal = model.Emitente.IM;
                    model.CalculoIssqn.BaseIssqn = issqnTot.vBC.ToDouble();
                    model.CalculoIssqn.ValorIssqn = issqnTot.vISS.ToDouble();
                    // Mostrar is switched on only in this branch. For a coupon without ISSQNtot it
                    // keeps whatever value the view model starts with.
                    model.CalculoIssqn.Mostrar = true;
                }
            }

            private void Pagamentos_SAT_From(vm_Sat model, Sat.Sat_WA pagamentos)
            {
                if (pagamentos != null)
                {
                    // Change is stored even when there are no payment entries. An absent pgto
                    // leaves both change and payments at their defaults.
                    model.valorTroco = pagamentos.vTroco.ToDouble();
                    // Each MP entry becomes one PagamentoViewModel in XML order, and the totals
                    // block prints one line per entry in the same order, before the change line.
                    foreach (var pagto in pagamentos.MP)
                    {
                        var pagtoModel = new PagamentoViewModel
                        {
                            valorPagto = pagto.vMP.ToDouble()
                        };

                        if (!string.IsNullOrEmpty(pagto.cMP))
                        {
                            // cMP is a numeric code such as "01", which becomes 1 before lookup.
                            // Non-numeric text throws.
                            pagtoModel.FormaPgto = pagtoModel.Get_FormaPgto(int.Parse(pagto.cMP));
                        }

                        if (!string.IsNullOrEmpty(pagto.cAdmC))
                        {
                            // The card administrator code is optional. The brand text stays empty
                            // when it is absent, and only then is the plain method printed.
                            pagtoModel.Bandeira = pagtoModel.Get_BandeiraSat(int.Parse(pagto.cAdmC));
                        }

                        model.Pagamentos.Add(pagtoModel);
                    }

                }
            }

            private void InformaçõesAdicionais_SAT_From(vm_Sat model, Sat.Sat_Z infAdic)
            {
                if (infAdic != null)
                {
                    // Only infCpl is used from a sale's infAdic. The totals block prints it under
                    // "OBSERVAÇÕES DO CONTRIBUINTE" only when it is not empty.
                    model.InformacoesComplementares = infAdic.infCpl;
                }
            }

            private void ExtrairDatas_SAT_From(vm_Sat model, Sat.Sat_A infSat)
            {
                // Inserting at index 6 before index 4 keeps index 4 pointing at the same place.
                // For example "20161220" becomes "201612/20" and then "2016/12/20". Parsing goes
                // through DateTime.Parse with the current culture and throws if the text is null
                // or not a valid date.
                model.DataHoraEmissao = DateTime.Parse(infSat.Identificacao.DataEmissao.Insert(6, "/").Insert(4, "/"));
                // Without a time string, DataHoraEmissao keeps the midnight that the date-only
                // parse produces.
                if (!string.IsNullOrWhiteSpace(infSat.Identificacao.HoraEmissao))
                {
                    // Inserting at 4 before 2 keeps the earlier index valid. For example "095111"
                    // becomes "0951:11" and then "09:51:11". The time is copied onto the date, so
                    // any time part from the date parse is discarded.
                    var horaEmissao = TimeSpan.Parse(infSat.Identificacao.HoraEmissao.Insert(4, ":").Insert(2, ":"));
                    model.DataHoraEmissao = new DateTime(model.DataHoraEmissao.Value.Year, model.DataHoraEmissao.Value.Month, model.DataHoraEmissao.Value.Day, horaEmissao.Hours, horaEmissao.Minutes, horaEmissao.Seconds);
                }
            }
        }

        /// <summary>
        /// Reader for a cancellation. It fills fewer fields than the sale reader: no products,
        /// payments, issuer complement or delivery address, and only the coupon total from the
        /// totals group.
        /// </summary>
        class CFeCancel_ReadXml
        {
            /// <summary>
            /// Efetua a leitura da string XML do documento, retornando o ViewModel do Documento Auxiliar
            /// </summary>
            /// <param name="Documento"></param>
            /// <returns></returns>
            public DanfeViewModel ReadXml(Sat.Sat_Root Documento)
            {
                DanfeViewModel viewModel = new DanfeViewModel();

                // Every field on the cancellation receipt comes from the CFeCanc part, except the
                // QR of the original sale, which is built from the CFe part afterwards.
                var proc = Documento.CFeCanc.Sat;

                // The model code is checked on the CFeCanc part only; the CFe part used later for
                // the original QR is not checked.
                if (!(new string[] { "59" }.Contains(proc.Identificacao.Modelo)))
                    throw new NotSupportedException("Somente o modelo igual a 59(Sat) está implementado.");

                // IsCancelada switches every block to its cancellation layout, and the item table
                // is left empty.
                viewModel.IsCancelada = true;
                // Identification reads both Id and chCanc from the CFeCanc part. The date, total
                // and signature used by the cancellation QR also come from this part.
                Identificacao_SAT_From(viewModel.Vm_Sat, proc);
                Emitente_SAT_From(viewModel.Vm_Sat, proc, proc.Emitente);
                // Only the consumer document is copied, so RazaoSocial stays unset and the name
                // line under the original sale's QR is skipped for cancellations.
                Destinatario_SAT_From(viewModel.Vm_Sat, proc.Destinatario);
                // Only vCFe is copied. The totals block adds no rows for a cancellation, so this
                // value reaches the receipt through the "TOTAL R$" line of the keys block and
                // through both QR strings.
                CalculoImposto_SAT_From(viewModel.Vm_Sat, proc.Total);
                InformaçõesAdicionais_SAT_From(viewModel.Vm_Sat, proc.InfAdicional);
                // DataHoraEmissao must be set before the cancellation QR below is built, because
                // that code reads its .Value.
                ExtrairDatas_SAT_From(viewModel.Vm_Sat, proc);

                // The cancellation QR uses the CFeCanc date and vCFe total and the same
                // pipe-separated layout as a sale.
                viewModel.Vm_Sat.UrlConsultaQrCodeCancelado = viewModel.Vm_Sat.ChaveAcessoCancelamento +
                   "|" + viewModel.Vm_Sat.DataHoraEmissao.Value.ToString("yyyyMMddHHmmss") + "|" + Formatador.FormatarCasaDecimal(viewModel.Vm_Sat.CalculoImposto.ValorTotalNota, 2).Replace(",", ".") +
                   "|" + (string.IsNullOrEmpty(viewModel.Vm_Sat.Destinatario.CnpjCpf) ? string.Empty : viewModel.Vm_Sat.Destinatario.CnpjCpf) +
                   "|" + proc.Identificacao.AssinaturaQrcode;

                // This must run after the totals and recipient are filled. It reuses the
                // cancellation's total and consumer document, while the key, date and signature
                // come from the original CFe.
                MontaQrCodeAutorizacao(viewModel.Vm_Sat, Documento.CFe.Sat);

                return viewModel;
            }

            private void Identificacao_SAT_From(vm_Sat model, Sat.CancSat_A proc)
            {
                model.NfNumero = int.Parse(proc.Identificacao.NumeroCFe);
                model.NfSerie = int.Parse(proc.Identificacao.NumeroSerieSAT);
                model.ChaveAcesso = proc.Id.Substring(3);
                // chCanc also starts with "CFe", so it is trimmed the same way as Id.
                model.ChaveAcessoCancelamento = proc.chCanc.Substring(3);
            }

            /// <summary>
            /// Same mapping as the sale issuer, except that the address complement is not copied.
            /// </summary>
            private void Emitente_SAT_From(vm_Sat model, Sat.CancSat_A proc, Sat.CancSat_C empresa)
            {
                model.Emitente = new EmpresaViewModel
                {
                    RazaoSocial = empresa.XNome,
                    CnpjCpf = empresa.CNPJ,
                    Ie = empresa.IE,
                    IM = empresa.IM,
                    NomeFantasia = empresa.XFant
                };

                var endereco = empresa.EnderEmit;
                if (endereco != null)
                {
                    model.Emitente.EnderecoLogadrouro = endereco.Logradouro;
                    model.Emitente.EnderecoNumero = endereco.Numero;
                    model.Emitente.EnderecoBairro = endereco.Bairro;
                    model.Emitente.Municipio = endereco.Municipio;
                    model.Emitente.EnderecoUf = proc.Identificacao.UF == "35" ? "SP" : proc.Identificacao.UF;
                    model.Emitente.EnderecoCep = endereco.CEP;
                }
            }

            private void Destinatario_SAT_From(vm_Sat model, Sat.CancSat_E destinatario)
            {
                // CNPJ wins when it is not blank, otherwise CPF is used. With an empty dest
                // element neither is present, and the QR document field stays blank.
                model.Destinatario = new EmpresaViewModel
                {
                    CnpjCpf = !string.IsNullOrWhiteSpace(destinatario.CNPJ) ? destinatario.CNPJ : destinatario.CPF
                };
            }

            private void CalculoImposto_SAT_From(vm_Sat model, Sat.CancSat_W total)
            {
                // vCFe feeds both QR strings built later in ReadXml and the printed total of the
                // cancelled coupon.
                model.CalculoImposto.ValorTotalNota = total.vCFe.ToDouble();
            }

            private void InformaçõesAdicionais_SAT_From(vm_Sat model, Sat.CancSat_Z infAdic)
            {
                if (infAdic != null)
                {
                    // Each fiscal note becomes "field - text" followed by a newline. Appending to
                    // a null string starts from empty.
                    foreach (var obs in infAdic.obsFisco)
                        model.InformacoesComplementares += obs.xCampo + " - " + obs.xTexto + "\n";
                }
            }

            /// <summary>
            /// Same date and time assembly as the sale reader, applied to the cancellation's ide,
            /// so the captions under both QR codes show the cancellation time.
            /// </summary>
            private void ExtrairDatas_SAT_From(vm_Sat model, Sat.CancSat_A infSat)
            {
                model.DataHoraEmissao = DateTime.Parse(infSat.Identificacao.DataEmissao.Insert(6, "/").Insert(4, "/"));
                if (!string.IsNullOrWhiteSpace(infSat.Identificacao.HoraEmissao))
                {
                    var horaEmissao = TimeSpan.Parse(infSat.Identificacao.HoraEmissao.Insert(4, ":").Insert(2, ":"));
                    model.DataHoraEmissao = new DateTime(model.DataHoraEmissao.Value.Year, model.DataHoraEmissao.Value.Month, model.DataHoraEmissao.Value.Day, horaEmissao.Hours, horaEmissao.Minutes, horaEmissao.Seconds);
                }
            }

            private void MontaQrCodeAutorizacao(vm_Sat model, Sat.Sat_A infSat)
            {
                // This uses the same date then time assembly as ExtrairDatas_SAT_From, but the
                // result is kept local so the cancellation's DataHoraEmissao is not overwritten.
                DateTime dataHoraEmissao = DateTime.Parse(infSat.Identificacao.DataEmissao.Insert(6, "/").Insert(4, "/"));
                if (!string.IsNullOrWhiteSpace(infSat.Identificacao.HoraEmissao))
                {
                    var horaEmissao = TimeSpan.Parse(infSat.Identificacao.HoraEmissao.Insert(4, ":").Insert(2, ":"));
                    dataHoraEmissao = new DateTime(dataHoraEmissao.Year, dataHoraEmissao.Month, dataHoraEmissao.Day, horaEmissao.Hours, horaEmissao.Minutes, horaEmissao.Seconds);
                }

                // The original Id loses its "CFe" prefix, just as ChaveAcesso does. The resulting
                // string is what the keys block draws as the first QR on a cancellation receipt.
                model.UrlConsultaQrCode = infSat.Id.Substring(3) + "|" + dataHoraEmissao.ToString("yyyyMMddHHmmss") + "|" + Formatador.FormatarCasaDecimal(model.CalculoImposto.ValorTotalNota, 2).Replace(",", ".") +
                   "|" + (string.IsNullOrEmpty(model.Destinatario.CnpjCpf) ? string.Empty : model.Destinatario.CnpjCpf) +
                   "|" + infSat.Identificacao.AssinaturaQrcode;
            }
        }

        #endregion

        #region BlocoCFe Header

        /// <summary>
        /// Header block built once in its constructor: an issuer line of fixed height, then a
        /// one-line title. It appears on every page, because VisivelSomentePrimeiraPagina is false.
        /// </summary>
        class CFe_BlocoIdentificacao : BlocoBase
        {
            public const Single LarguraCampoChaveNFe = 93;

            public const float AlturaLinha1 = 30;

            CFe_NumeroEmitente ifdNfe;
            CFe_IdentificacaoEmitente idEmitente;

            public override PosicaoBloco Posicao
            {
                get { return PosicaoBloco.Topo; }
            }

            public override Boolean VisivelSomentePrimeiraPagina
            {
                get { return false; }
            }

            public override RectangleF? RetanguloNumeroFolhas
            {
                get { return ifdNfe.RetanguloNumeroFolhas; }
            }

            public CFe_BlocoIdentificacao(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                idEmitente = new CFe_IdentificacaoEmitente(Estilo, ViewModel);
                ifdNfe = new CFe_NumeroEmitente(Estilo, ViewModel);

                // The header line has a fixed height of 23 plus 0.25 to fit the issuer text stack.
                MainVerticalStack.Add(new FlexibleLine
                {
                    Height = 23 + 0.25f
                }.ComElemento(idEmitente).ComLarguras(0));

                // The two checks are exclusive, so exactly one title row of height 3 follows the
                // issuer line: the extract number for a sale, or "CANCELAMENTO" for a
                // cancellation.
                if (!ViewModel.IsCancelada)
                {
                    MainVerticalStack.Add(new Campo(string.Empty, $"Extrato No {ViewModel.Vm_Sat.NfNumero} CUPOM FISCAL ELETRÔNICO-SAT", Estilo, AlinhamentoHorizontal.Centro) { Height = 3 });
                }

                if (ViewModel.IsCancelada)
                {
                    MainVerticalStack.Add(new Campo(string.Empty, $"CANCELAMENTO", Estilo, AlinhamentoHorizontal.Centro) { Height = 3 });
                }
            }

            /// <summary>
            /// Draws the issuer area. It keeps a reference to the view model and reads it only when
            /// Draw runs, so values set after construction still appear.
            /// </summary>
            class CFe_IdentificacaoEmitente : ElementoBase
            {
                public DanfeViewModel ViewModel { get; private set; }

                public CFe_IdentificacaoEmitente(Estilo estilo, DanfeViewModel viewModel) : base(estilo)
                {
                    ViewModel = viewModel;
                }

                public override void Draw(Gfx gfx, Boolean PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);

                    RectangleF retEmitente = ExtensionsDocs.InflatedRetangle(BoundingBox, 0.75f);

                    // The trade name uses 12 bold, the company name and registrations use 8 bold,
                    // and the address lines use 8 regular.
                    Fonte fonteGrandeNegrito = Estilo.CriarFonteNegrito(12f);
                    Fonte fonterMediaNegrito = Estilo.CriarFonteNegrito(8f);
                    Fonte fonteMediaRegular = Estilo.CriarFonteRegular(8f);

                    #region Logo

                    if (ViewModel.LogoMarca != null)
                    {
                        var retanguloLogo = new RectangleF
                        {
                            X = retEmitente.X,
                            Y = retEmitente.Y,
                            Height = retEmitente.Height,
                            Width = retEmitente.Height
                        };

                        // The logo is square, with side equal to the area height, and the text is
                        // moved to the remaining width.
                        retEmitente = retEmitente.CutLeft(retEmitente.Height);
                        gfx.ShowXObject(ViewModel.LogoMarca, retanguloLogo);
                    }

                    #endregion

                    // Lines are added in this order: trade name, company name, registrations, then
                    // three address lines. The whole stack is then centred both ways within the
                    // width the logo left.
                    var stackTextosEmitente = new TextStack(retEmitente) { LineHeightScale = 1f };

                    // Names are wrapped at 35 characters per line and each piece is drawn as its
                    // own line.
                    foreach (var linhaNome in Formatador.ToLineBreaks(Formatador.ToUpperFirstLetter(ViewModel.Vm_Sat.Emitente.NomeFantasia), 35).Split('\n'))
                    {
                        stackTextosEmitente.AddLine(linhaNome, fonteGrandeNegrito);
                    }
                    foreach (var linhaNome in Formatador.ToLineBreaks(Formatador.ToUpperFirstLetter(ViewModel.Vm_Sat.Emitente.RazaoSocial), 35).Split('\n'))
                    {
                        stackTextosEmitente.AddLine(linhaNome, fonterMediaNegrito);
                    }

                    // The "|" starts a new line, so CNPJ prints alone and IM and IE share the next
                    // line. Without a CNPJ, a leading empty line is produced. Without an IM, IE
                    // stays on the CNPJ line.
                    StringBuilder stbCsImIeEmit = new StringBuilder();
                    if (!String.IsNullOrEmpty(ViewModel.Vm_Sat.Emitente.CnpjCpf)) { stbCsImIeEmit.Append("CNPJ: " + ViewModel.Vm_Sat.Emitente.CnpjCpf.Trim().ToCpfCnpj()); }
                    if (!String.IsNullOrEmpty(ViewModel.Vm_Sat.Emitente.IM)) { stbCsImIeEmit.Append("|IM: " + ViewModel.Vm_Sat.Emitente.IM.Trim()); }
                    if (!String.IsNullOrEmpty(ViewModel.Vm_Sat.Emitente.Ie)) { stbCsImIeEmit.Append(" IE: " + ViewModel.Vm_Sat.Emitente.Ie.Trim()); }

                    foreach (var item in stbCsImIeEmit.ToString().Split('|'))
                    {
                        stackTextosEmitente.AddLine(item, fonterMediaNegrito);
                    }

                    // Trim is called directly on the three address lines, so each is expected to
                    // be non-null.
                    stackTextosEmitente
                        .AddLine(ViewModel.Vm_Sat.Emitente.EnderecoLinha1.Trim(), fonteMediaRegular)
                        .AddLine(ViewModel.Vm_Sat.Emitente.EnderecoLinha2.Trim(), fonteMediaRegular)
                        .AddLine(ViewModel.Vm_Sat.Emitente.EnderecoLinha3.Trim(), fonteMediaRegular);

                    stackTextosEmitente.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                    stackTextosEmitente.AlinhamentoVertical = AlinhamentoVertical.Centro;
                    stackTextosEmitente.Draw(gfx, PossuiContorno, danfe);
                }
            }

            /// <summary>
            /// Draws the DACFE title, subtitle, entry and exit legend, type box, number and series
            /// inside its bounding box, and records the page-number band while drawing.
            /// </summary>
            class CFe_NumeroEmitente : ElementoBase
            {
                public RectangleF RetanguloNumeroFolhas { get; private set; }

                public DanfeViewModel ViewModel { get; private set; }

                public CFe_NumeroEmitente(Estilo estilo, DanfeViewModel viewModel) : base(estilo)
                {
                    ViewModel = viewModel;
                }

                public override void Draw(Gfx gfx, Boolean PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);

                    Single tamMargem = 5;
                    RectangleF retIdentificaEmitente = ExtensionsDocs.InflatedRetangle(BoundingBox, 1, 0.5f, tamMargem);
                    // retLeft starts as the inset area and is cut from the top, step by step, as
                    // each text group is placed.
                    var retLeft = retIdentificaEmitente;

                    var fonteDacfeNegrito = Estilo.CriarFonteNegrito(12);
                    var alturaLinhaDacfeNegrito = fonteDacfeNegrito.AlturaLinha;
                    // The title is top-aligned, so its single line height decides where the
                    // subtitle begins.
                    gfx.DrawString("DACFE",
                        retLeft,
                        fonteDacfeNegrito,
                        AlinhamentoHorizontal.Centro,
                        AlinhamentoVertical.Topo);

                    // The next text starts below the title line plus a 0.5 gap.
                    retLeft = retLeft.CutTop(alturaLinhaDacfeNegrito + 0.5f);
                    var fonteDocAuxRegular = Estilo.CriarFonteRegular(8);
                    var alturaLinhaDocAuxRegular = (float)fonteDocAuxRegular.AlturaLinha;

                    // Both subtitle lines are top-aligned in the remaining area, which lets the
                    // cut below skip exactly two of their line heights.
                    new TextStack(retLeft) { AlinhamentoVertical = AlinhamentoVertical.Topo }
                        .AddLine("Documento Auxiliar de", fonteDocAuxRegular)
                        .AddLine("Cupom Fiscal Eletrônico", fonteDocAuxRegular)
                        .Draw(gfx, PossuiContorno, danfe);

                    // This skips the two subtitle lines plus 1.5 of spacing.
                    retLeft = retLeft.CutTop(2 * alturaLinhaDocAuxRegular + 0.5f + 1);
                    // The legend is left-aligned, which leaves room on the right for the type box.
                    new TextStack(retLeft) { AlinhamentoVertical = AlinhamentoVertical.Topo, AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda }
                        .AddLine("0 - ENTRADA", fonteDocAuxRegular)
                        .AddLine("1 - SAÍDA", fonteDocAuxRegular)
                        .Draw(gfx, PossuiContorno, danfe);

                    Single tamQuadroTpNf = 1.75f * alturaLinhaDocAuxRegular;
                    // The type box is square, 1.75 line heights wide, right-aligned and centred
                    // vertically on the two entry/exit lines.
                    var RetTpNf = new RectangleF(retLeft.Right - tamQuadroTpNf, retLeft.Y + (2 * alturaLinhaDocAuxRegular - tamQuadroTpNf) / 2, tamQuadroTpNf, tamQuadroTpNf);
                    gfx.StrokeRectangle(RetTpNf, 0.25f);

                    // TipoNF is drawn centred in the box, in the page-number font.
                    gfx.DrawString(ViewModel.TipoNF.ToString(),
                        RetTpNf,
                        Estilo.FonteNumeroFolhas,
                        AlinhamentoHorizontal.Centro,
                        AlinhamentoVertical.Centro);

                    var fonteDocAuxBaixo = Estilo.FonteNumeroFolhas;
                    var alturaLinhaDocAuxBaixo = Estilo.FonteNumeroFolhas.AlturaLinha;
                    retLeft.Height = 2 * alturaLinhaDocAuxBaixo * 1.25f + alturaLinhaDocAuxRegular;
                    // The number and series sit at the bottom of the area, sized for two lines
                    // plus one regular line of padding.
                    retLeft.Y = retIdentificaEmitente.Bottom - retLeft.Height;
                    // The number is zero-padded to nine digits in groups of three, so 302 prints
                    // as "000.000.302". The backslashes make the dots literal rather than format
                    // characters.
                    new TextStack(retLeft) { AlinhamentoVertical = AlinhamentoVertical.Topo, AlinhamentoHorizontal = AlinhamentoHorizontal.Centro }
                        .AddLine($"Nº.: {ViewModel.Vm_Sat.NfNumero.ToString("000\\.000\\.000")}", fonteDocAuxBaixo)
                        .AddLine($"Série: {ViewModel.Vm_Sat.NfSerie}", fonteDocAuxBaixo)
                        .Draw(gfx, PossuiContorno, danfe);

                    // The page-number band is the last line of the area, and the block exposes it
                    // through RetanguloNumeroFolhas.
                    RetanguloNumeroFolhas = new RectangleF(
                        retIdentificaEmitente.Left,
                        retIdentificaEmitente.Bottom - Estilo.FonteNumeroFolhas.AlturaLinha,
                        retIdentificaEmitente.Width,
                        Estilo.FonteNumeroFolhas.AlturaLinha);
                }
            }
        }

        #endregion

        #region BlocoCFe Calculo do Imposto

        /// <summary>
        /// Totals and payment section. All rows are added in the constructor with fixed heights;
        /// for a cancellation the constructor adds none.
        /// </summary>
        class CFe_BlocoCalculoImposto : BlocoBase
        {
            public override PosicaoBloco Posicao
            {
                get { return PosicaoBloco.Topo; }
            }

            public override String Cabecalho
            {
                get { return "Cálculo do Imposto"; }
            }

            public CFe_BlocoCalculoImposto(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                if (!ViewModel.IsCancelada)
                {
                    // Blank Campo rows of height 3 act as vertical spacers throughout this block.
                    MainVerticalStack.Add(new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                    // The gross total is vProd from ICMSTot as read, not a sum of the item rows.
                    MainVerticalStack.Add(new CampoAlinhado("Total bruto de itens", Formatador.FormatarCasaDecimal(ViewModel.Vm_Sat.CalculoImposto.ValorTotalProdutos, 2), this.Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 });

                    // Item discounts and surcharges are added together, so the line shows only
                    // when their sum is positive.
                    var totalDescAcres = ViewModel.Vm_Sat.Produtos.Sum(a => a.ValorAcrescimo + a.ValorDesconto);
                    // In the sample sale the first item has a 0.12 discount and a 0.12 surcharge,
                    // so this line shows 0.24.
                    if (totalDescAcres > 0)
                    {
                        MainVerticalStack.Add(new CampoAlinhado("Total de desconto/acréscimo sobre item", Formatador.FormatarCasaDecimal(totalDescAcres, 2), this.Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 });
                    }

                    if (ViewModel.Vm_Sat.CalculoImposto.Desconto > 0)
                    {
                        // The "(-)" prefix marks the deduction; the amount itself is printed as a
                        // positive number.
                        MainVerticalStack.Add(new CampoAlinhado("Desconto sobre subtotal", "(-) " + Formatador.FormatarCasaDecimal(ViewModel.Vm_Sat.CalculoImposto.Desconto, 2), this.Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 });
                    }

                    if (ViewModel.Vm_Sat.CalculoImposto.OutrasDespesas > 0)
                    {
                        MainVerticalStack.Add(new CampoAlinhado("Acrescimo sobre subtotal", "(+) " + Formatador.FormatarCasaDecimal(ViewModel.Vm_Sat.CalculoImposto.OutrasDespesas, 2), this.Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 });
                    }

                    // The bold total is vCFe as read, not recomputed from the lines above. In the
                    // sample sale the gross total and the total are both 4.00, and the subtotal
                    // discount and surcharge are 0.00, so neither of those two lines appears.
                    MainVerticalStack.Add(new CampoAlinhado("Total R$", Formatador.FormatarCasaDecimal(ViewModel.Vm_Sat.CalculoImposto.ValorTotalNota, 2), this.Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3, IsNegrito = true });

                    // The spacer is added only when a payment or change line follows.
                    if (ViewModel.Vm_Sat.Pagamentos.Any() || ViewModel.Vm_Sat.valorTroco > 0)
                    {
                        MainVerticalStack.Add(new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                    }

                    foreach (var pagto in ViewModel.Vm_Sat.Pagamentos)
                    {
                        // The label is the payment method text, extended to "method - brand" when
                        // Bandeira was resolved from cAdmC.
                        var bandeira = pagto.FormaPgto;
                        if (!string.IsNullOrEmpty(pagto.Bandeira))
                        {
                            bandeira = bandeira + " - " + pagto.Bandeira;
                        }
                        MainVerticalStack.Add(new CampoAlinhado(bandeira, Formatador.FormatarCasaDecimal(pagto.valorPagto, 2), this.Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 });
                    }

                    // Change prints after the payments. In the sample sale 5.00 is paid against a
                    // 4.00 total, and the 1.00 shown is vTroco as read, not a difference computed
                    // here.
                    if (ViewModel.Vm_Sat.valorTroco > 0)
                    {
                        MainVerticalStack.Add(new CampoAlinhado("Troco R$", Formatador.FormatarCasaDecimal(ViewModel.Vm_Sat.valorTroco, 2), this.Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 });
                    }

                    // The sale code block, wrapped in blank lines, appears only when IDVenda is
                    // set.
                    if (!string.IsNullOrEmpty(ViewModel.Vm_Sat.IDVenda))
                    {
                        MainVerticalStack.Add(new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                        MainVerticalStack.Add(new Campo(string.Empty, "Código de Venda: " + ViewModel.Vm_Sat.IDVenda, this.Estilo, AlinhamentoHorizontal.Direita) { Height = 3 });
                        MainVerticalStack.Add(new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                    }

                    // A fixed legal notice, followed by a spacer only 1 high.
                    MainVerticalStack.Add(new Campo(string.Empty, "Comete crime quem sonega", this.Estilo, AlinhamentoHorizontal.Esquerda) { Height = 3, IsConteudoNegrito = false });
                    MainVerticalStack.Add(new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 1, IsConteudoNegrito = false });

                    if (!string.IsNullOrEmpty(ViewModel.Vm_Sat.Destinatario.EnderecoLinhaCompleto))
                    {
                        MainVerticalStack.Add(new CampoMultilinha(labelRotulo: "ENDEREÇO DE ENTREGA:", conteudo: ViewModel.Vm_Sat.Destinatario.EnderecoLinhaCompleto, Estilo: this.Estilo, alinhamentoConteudo: AlinhamentoHorizontal.Esquerda) { Height = 3, Width = 80 });
                    }

                    if (!string.IsNullOrEmpty(ViewModel.Vm_Sat.InformacoesComplementares))
                    {
                        MainVerticalStack.Add(new CampoMultilinha(labelRotulo: "OBSERVAÇÕES DO CONTRIBUINTE:", conteudo: ViewModel.Vm_Sat.InformacoesComplementares, Estilo: this.Estilo, alinhamentoConteudo: AlinhamentoHorizontal.Esquerda) { Height = 3, Width = 80 });
                    }

                    // The coupon-wide approximate tax is the sum built up over all items during
                    // product mapping, not a value read from the totals group.
                    MainVerticalStack.Add(new CampoAlinhado("Valor aproximado dos tributos deste cupom R$", Formatador.FormatarCasaDecimal(ViewModel.Vm_Sat.CalculoImposto.ValorAproximadoTributos, 2), this.Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 });
                    MainVerticalStack.Add(new Campo(string.Empty, "(conforme Lei Fed. 12.741/2012)", this.Estilo, AlinhamentoHorizontal.Esquerda) { Height = 3, IsConteudoNegrito = false });
                    MainVerticalStack.Add(new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                }
            }
        }

        #endregion

        #region BlocoCFe Dados Adicionais/Detalhamento de Imposto

        /// <summary>
        /// Closing section. A sale gets the access key text, a barcode, and a QR with caption; a
        /// cancellation gets two such sets. Both layouts then end with a dashed line and the
        /// footer.
        /// </summary>
        class CFe_BlocoDadosAdicionais : BlocoBase
        {
            #region _Constants_

            public const float AlturaMinima = 25;
            public const float InfComplementaresLarguraPorcentagem = 75f;

            #endregion

            public override PosicaoBloco Posicao
            {
                get { return PosicaoBloco.Topo; }
            }

            public override Boolean VisivelSomentePrimeiraPagina
            {
                get { return false; }
            }

            public override String Cabecalho
            {
                get { return "Dados adicionais"; }
            }

            public CFe_BlocoDadosAdicionais(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                // A sale prints one key, barcode and QR. A cancellation prints the original
                // coupon's set, then a dashed separator, then the cancellation's own set.
                if (!ViewModel.IsCancelada)
                {
                    MainVerticalStack.Add(new Campo(string.Empty, Formatador.FormatarChaveAcesso(ViewModel.Vm_Sat.ChaveAcesso), this.Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                    // The barcode encodes the raw key without the formatting used on the text line
                    // above it.
                    MainVerticalStack.Add(new Barcode128C(ViewModel.Vm_Sat.ChaveAcesso, this.Estilo, 69) { Height = 16 });
                    // The QR line is 37 high, matching the fixed 37-unit square the QR element
                    // draws inside it.
                    MainVerticalStack.Add(new FlexibleLine { Height = 37 }.ComElemento(new CFe_BlocoDadosAdicionais_QrCodeSat(ViewModel.Vm_Sat.UrlConsultaQrCode, this.Estilo, ViewModel)).ComLarguras(0));
                    MainVerticalStack.Add(new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                }
                else
                {
                    MainVerticalStack.Add(new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                    MainVerticalStack.Add(new Campo(string.Empty, "DADOS DO CUPOM FISCAL ELETRÔNICO CANCELADO", this.Estilo, AlinhamentoHorizontal.Esquerda) { Height = 3 });
                    // This total is vCFe of the cancellation part, the only total the cancellation
                    // reader copies.
                    MainVerticalStack.Add(new Campo(string.Empty, "TOTAL R$ " + Formatador.FormatarCasaDecimal(ViewModel.Vm_Sat.CalculoImposto.ValorTotalNota, 2), this.Estilo, AlinhamentoHorizontal.Esquerda) { Height = 3 });
                    MainVerticalStack.Add(new Campo(string.Empty, Formatador.FormatarChaveAcesso(ViewModel.Vm_Sat.ChaveAcesso), this.Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                    MainVerticalStack.Add(new Barcode128C(ViewModel.Vm_Sat.ChaveAcesso, this.Estilo, 69) { Height = 16 });
                    // The QR of the original sale uses UrlConsultaQrCode, which
                    // MontaQrCodeAutorizacao fills for cancellations.
                    MainVerticalStack.Add(new FlexibleLine { Height = 37 }.ComElemento(new CFe_BlocoDadosAdicionais_QrCodeSat(ViewModel.Vm_Sat.UrlConsultaQrCode, this.Estilo, ViewModel)).ComLarguras(0));
                    MainVerticalStack.Add(new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                    // This dashed line separates the cancelled coupon's set from the
                    // cancellation's own set. The one added after the branch closes the block in
                    // both layouts.
                    MainVerticalStack.Add(new LinhaTracejada(1));
                    MainVerticalStack.Add(new Campo(string.Empty, "DADOS DO CUPOM FISCAL ELETRÔNICO CANCELAMENTO", this.Estilo, AlinhamentoHorizontal.Centro) { Height = 3 });
                    // ChaveAcessoCancelamento holds the chCanc value with its "CFe" prefix
                    // removed.
                    MainVerticalStack.Add(new Campo(string.Empty, Formatador.FormatarChaveAcesso(ViewModel.Vm_Sat.ChaveAcessoCancelamento), this.Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                    MainVerticalStack.Add(new Barcode128C(ViewModel.Vm_Sat.ChaveAcessoCancelamento, this.Estilo, 69) { Height = 16 });
                    // The flag selects the short caption of series and date only.
                    MainVerticalStack.Add(new FlexibleLine { Height = 37 }.ComElemento(new CFe_BlocoDadosAdicionais_QrCodeSat(ViewModel.Vm_Sat.UrlConsultaQrCodeCancelado, this.Estilo, ViewModel, true)).ComLarguras(0));
                    MainVerticalStack.Add(new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                }

                MainVerticalStack.Add(new LinhaTracejada(1));
                MainVerticalStack.Add(Utils.CreateRodape(ExtensionsDocs.InflatedRetangle(BoundingBox, 0.75f), this.Estilo.CriarFonteNegrito(6)));
            }

            public override void Draw(Gfx gfx, Boolean PossuiContorno, Document danfe)
            {
                base.Draw(gfx, PossuiContorno, danfe);
            }

            /// <summary>
            /// Draws one QR code and its caption inside its 37-high line. IsGeneratedCanc chooses
            /// between the full caption and the short series-and-date caption.
            /// </summary>
            class CFe_BlocoDadosAdicionais_QrCodeSat : ElementoBase
            {
                public DanfeViewModel ViewModel { get; private set; }

                public String Code { get; private set; }

                public Boolean IsGeneratedCanc { get; private set; }

                public CFe_BlocoDadosAdicionais_QrCodeSat(String code, Estilo estilo, DanfeViewModel viewModel, Boolean isGeneratedCanc = false) : base(estilo)
                {
                    Code = code;
                    IsGeneratedCanc = isGeneratedCanc;
                    ViewModel = viewModel;
                }

                public override void Draw(Gfx gfx, Boolean PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);

                    RectangleF retDadosAdicionais = ExtensionsDocs.InflatedRetangle(BoundingBox, 0);

                    // An empty code, such as a QR string left unset, draws no image and leaves the
                    // caption the full width.
                    if (!String.IsNullOrEmpty(Code))
                    {
                        // When no image is produced, the code is skipped and the caption gets the
                        // full width.
                        var qrCode = new QrCode(Code, danfe, Estilo, true);
                        if (qrCode.Logo != null)
                        {
                            // The QR is a 37-unit square at a fixed X of 2, matching the 37-unit
                            // line height. The caption takes the space to its right.
                            RectangleF retQrCode = new RectangleF(2,
                                                                  retDadosAdicionais.Y,
                                                                  37,
                                                                  37);

                            retDadosAdicionais = retDadosAdicionais.CutLeft(37);
                            gfx.ShowXObject(qrCode.Logo, retQrCode);
                        }
                    }

                    // A non-cancellation QR gets the consumer, series, date and app instructions.
                    // The tax footnote is added only for a sale.
                    if (!IsGeneratedCanc)
                    {
                        // Caption lines use 8 regular, stacked in a box 37 high beside the QR and
                        // centred both ways.
                        var fonteConsulta = Estilo.CriarFonteRegular(8);
                        var retQrCodeConsulta = new TextStack(new RectangleF(retDadosAdicionais.X,
                                                                         retDadosAdicionais.Y,
                                                                                       retDadosAdicionais.Width, 37))
                        { LineHeightScale = 1.0f };

                        // The consumer line appears only with a CPF or CNPJ, and the name line
                        // needs both that document and a non-empty name.
                        if (!string.IsNullOrEmpty(ViewModel.Vm_Sat.Destinatario.CnpjCpf))
                        {
                            retQrCodeConsulta.AddLine("Consumidor: " + ViewModel.Vm_Sat.Destinatario.CnpjCpf.ToCpfCnpj() + " -", fonteConsulta);
                            if (!string.IsNullOrEmpty(ViewModel.Vm_Sat.Destinatario.RazaoSocial))
                            {
                                retQrCodeConsulta.AddLine($"{ViewModel.Vm_Sat.Destinatario.RazaoSocial ?? ""}", fonteConsulta);
                            }
                        }

                        retQrCodeConsulta
                           .AddLine($"No. Serie do SAT: {ViewModel.Vm_Sat.NfSerie}", fonteConsulta)
                           .AddLine($"{Formatador.FormatarDataHora(ViewModel.Vm_Sat.DataHoraEmissao)}", fonteConsulta)
                           .AddLine(string.Empty, fonteConsulta)
                           .AddLine($"Consulte o QR Code pelo Aplicativo", fonteConsulta)
                           .AddLine($"'De olho na nota', Disponível na", fonteConsulta)
                           .AddLine($"AppStore (Apple) e Play Store", fonteConsulta)
                           .AddLine($"(Android)", fonteConsulta);

                        // On a cancellation receipt this full caption belongs to the original
                        // coupon's QR, so the item tax footnote is left out.
                        if (!ViewModel.IsCancelada)
                        {
                            retQrCodeConsulta.AddLine(string.Empty, fonteConsulta)
                           .AddLine($"*valor aprox. dos tributos do item", fonteConsulta);
                        }

                        retQrCodeConsulta.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                        retQrCodeConsulta.AlinhamentoVertical = AlinhamentoVertical.Centro;
                        retQrCodeConsulta.Draw(gfx, PossuiContorno, danfe);
                    }

                    // Only the cancellation's own QR gets the short caption.
                    if (ViewModel.IsCancelada && IsGeneratedCanc)
                    {
                        var fonteConsulta = Estilo.CriarFonteRegular(8);
                        var retQrCodeConsulta = new TextStack(new RectangleF(retDadosAdicionais.X,
                                                                         retDadosAdicionais.Y,
                                                                                       retDadosAdicionais.Width, 37))
                        { LineHeightScale = 1.0f };

                        // Only series and date are listed here; the consumer and app instructions
                        // stay with the original coupon's QR.
                        retQrCodeConsulta
                           .AddLine($"No. Serie do SAT: {ViewModel.Vm_Sat.NfSerie}", fonteConsulta)
                           .AddLine($"{Formatador.FormatarDataHora(ViewModel.Vm_Sat.DataHoraEmissao)}", fonteConsulta);

                        retQrCodeConsulta.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                        retQrCodeConsulta.AlinhamentoVertical = AlinhamentoVertical.Centro;
                        retQrCodeConsulta.Draw(gfx, PossuiContorno, danfe);
                    }
                }
            }
        }
        #endregion

        #region BlocoCFe Tabela Produtos/Serviços

        /// <summary>
        /// Item table element returned by Bloco_Produtos. Unlike the other blocks it derives from
        /// ElementoBase, fills its table in the constructor and draws its own header above the
        /// table.
        /// </summary>
        class CFe_BlocoTabelaProdutosServicos : ElementoBase
        {
            public CabecalhoBloco CabecalhoBloco { get; private set; }

            public override Framework.DFe.Blocos.Tabela Tabela { get; set; }

            public DanfeViewModel ViewModel { get; private set; }

            /// <summary>
            /// Recomputed on every read from the current BoundingBox, so it follows the element
            /// after it is positioned or resized.
            /// </summary>
            public RectangleF RetanguloTabela
            {
                get { return BoundingBox.CutTop(CabecalhoBloco.Height); }
            }

            public override Boolean CompletamenteDesenhada
            {
                // Drawing is complete once the current row reaches the product count. A
                // cancellation adds no rows.
                get { return Tabela.LinhaAtual == ViewModel.Vm_Sat.Produtos.Count; }
            }

            public CFe_BlocoTabelaProdutosServicos(DanfeViewModel viewModel, Estilo estilo) : base(estilo)
            {
                // A null view model throws here, before any table is set up.
                ViewModel = viewModel ?? throw new ArgumentNullException("viewModel");
                Tabela = new Framework.DFe.Blocos.Tabela(false, Estilo);
                CabecalhoBloco = new CabecalhoBloco(Estilo, String.Empty, AlinhamentoHorizontal.Esquerda);

                if (!ViewModel.IsCancelada)
                {
                    // Each product adds six strings matching these six columns in order. The first
                    // two are the item line and value, the next two the discount, and the last two
                    // the surcharge.
                    Tabela
                        .ComColuna(0, AlinhamentoHorizontal.Esquerda, 0, false, "  # | COD | DESC | QTD | UN | VL UN R$ | (VL TR R$)* |")
                        .ComColuna(19.8f, AlinhamentoHorizontal.Direita, 0, true, "VL ITEM R$")
                        .ComColuna(80, AlinhamentoHorizontal.Esquerda, 1, false, string.Empty)
                        .ComColuna(20, AlinhamentoHorizontal.Direita, 1, false, string.Empty)
                        .ComColuna(80, AlinhamentoHorizontal.Esquerda, 2, false, string.Empty)
                        .ComColuna(20, AlinhamentoHorizontal.Direita, 2, false, string.Empty);
                    // Column widths are adjusted after all columns are declared and before rows
                    // are added.
                    Tabela.AjustarLarguraColunas();

                    // The first cell holds, in order: the item number padded to three digits, the
                    // code, the full description, the quantity to three decimals, the unit, "X",
                    // the unit price to three decimals, and the approximate tax to two decimals in
                    // parentheses. A discount or surcharge of zero or less gives empty strings for
                    // that pair of cells.
                    foreach (var produto in ViewModel.Vm_Sat.Produtos)
                    {
                        Tabela.AdicionarLinha(new List<String>
                        {
                        {$"{produto.CodigoItem:000} {produto.Codigo} {produto.DescricaoCompleta} {Formatador.FormatarCasaDecimal(produto.Quantidade, 3)} {produto.Unidade}X{Formatador.FormatarCasaDecimal(produto.ValorUnitario, 3)} ({Formatador.FormatarCasaDecimal(produto.ValorAproximadoTributos, 2)})"},
                            {Formatador.FormatarCasaDecimal(produto.ValorTotal, 2) },
                            {produto.ValorDesconto <= 0 ? string.Empty : "desconto sobre item: " },
                            {produto.ValorDesconto <= 0 ? string.Empty : "- " + Formatador.FormatarCasaDecimal(produto.ValorDesconto, 2) },
                            {produto.ValorAcrescimo <= 0 ? string.Empty : "acréscimo sobre item: "},
                            {produto.ValorAcrescimo <= 0 ? string.Empty : Formatador.FormatarCasaDecimal(produto.ValorAcrescimo, 2)},
                        });
                    }
                }
            }

            public override void Draw(Gfx gfx, Boolean PossuiContorno, Document danfe)
            {
                base.Draw(gfx, PossuiContorno, danfe);

                // The table starts below the header height, so the header drawn after it does not
                // overlap it.
                Tabela.SetPosition(RetanguloTabela.Location);
                Tabela.SetSize(RetanguloTabela.Size);
                // The table is drawn with its outline flag set to false whatever PossuiContorno
                // says, and the header below is drawn the same way.
                Tabela.Draw(gfx, false, danfe);

                // The header is placed at the element's own top-left and given its full width,
                // filling the strip that RetanguloTabela cuts off.
                CabecalhoBloco.SetPosition(X, Y);
                CabecalhoBloco.Width = Width;
                CabecalhoBloco.Draw(gfx, false, danfe);
            }
        }
        #endregion
    }
}
