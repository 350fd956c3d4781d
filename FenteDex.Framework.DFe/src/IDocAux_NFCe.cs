/*
 * Reads an authorised NFC-e (model 65) XML into a DanfeViewModel and builds the blocks that lay
 * out its narrow, receipt-style DANFE. ReadXml first recreates the PDF file and the shared default
 * style, then deserialises the XML into NFeProc_Root and hands it to the nested NFCe_ReadXml,
 * which fills vm_NFeNFCe one section at a time. Bloco_Todos and Bloco_Produtos then build the
 * nested blocks from that model, and each block reads EstiloPadrao, so ReadXml or
 * RecreatePdfDocument has to run before them. Each block stacks single-line and multi-line fields,
 * dashed rules, a product table and a QR code from top to bottom.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// NFC-e implementation of IDocAux. Each instance holds its own PDF file, document and default
    /// style, and ReadXml replaces all three, so one instance renders one document at a time.
    /// </summary>
    public class IDocAux_NFCe : IDocAux
    {
        /// <summary>
        /// Model code checked against ide/mod when reading. It also marks an NFC-e entry when
        /// referenced keys are sorted by model.
        /// </summary>
        private const string Modelo = "65";
        /// <summary>
        /// Fallback key-lookup address, used when the XML's infNFeSupl has no urlChave.
        /// </summary>
        private const string UrlSite = "www.nfe.fazenda.gov.br/portal";

        #region IDocAux

        /// <summary>
        /// Builds a new list on every read. Bloco_Todos accepts only these two layouts and throws
        /// for any other.
        /// </summary>
        public List<Orientacao> OrientacaosDisponiveis => new List<Orientacao> { Orientacao.Continuo_80mm, Orientacao.Continuo_80mmEmA4 };

        /// <summary>
        /// Only assigned by RecreatePdfDocument. Every block built by this class takes it, so until
        /// that method runs the style is unset.
        /// </summary>
        private Estilo EstiloPadrao { get; set; }

        /// <summary>
        /// Replaced on every RecreatePdfDocument call, so an earlier document is dropped when a new
        /// XML is read.
        /// </summary>
        public org.pdfclown.files.File File { get; private set; }

        /// <summary>
        /// Always the Document of the current File, kept in step with it by RecreatePdfDocument.
        /// </summary>
        public org.pdfclown.documents.Document PdfDocument { get; private set; }

        /// <summary>
        /// Lists only Autorizacao, the one status for which Xml returns content.
        /// </summary>
        public List<StatusXML> XmlsDisponiveis => new List<StatusXML> { StatusXML.Autorizacao };

        public IDocAux_NFCe()
        {
        }

        /// <summary>
        /// Returns the page blocks in drawing order: identification, totals and payments, consumer
        /// and key, then additional data with the QR code. Only the identification block gets true
        /// as its last argument. The product table is not included here, because Bloco_Produtos
        /// supplies it separately.
        /// </summary>
        public List<BlocoBase> Bloco_Todos(DanfeViewModel viewModel, float widhtFolha)
        {
            // Checks the orientation chosen when the view model was read against the two 80 mm
            // layouts.
            if (OrientacaosDisponiveis.Contains(viewModel.Orientacao))
            {
                return new List<BlocoBase>
                        {
                            Utils.AdicionarBloco<NFCe_BlocoIdentificacao>(viewModel, EstiloPadrao, widhtFolha, true),
                            Utils.AdicionarBloco<NFCe_BlocoCalculoImposto>(viewModel, EstiloPadrao, widhtFolha, false),
                            Utils.AdicionarBloco<NFCe_BlocoDestinatarioRemetente>(viewModel, EstiloPadrao, widhtFolha, false),
                            Utils.AdicionarBloco<NFCe_BlocoDadosAdicionais>(viewModel, EstiloPadrao, widhtFolha, false)
                        };
            }

            // Any layout other than the two continuous 80 mm ones ends here.
            throw new InvalidOperationException("Orientação de Documento Auxiliar não existente para essa modalidade NFCe!");
        }

        /// <summary>
        /// Returning null tells callers this receipt has no stub block.
        /// </summary>
        public BlocoBase Bloco_Canhoto(DanfeViewModel viewModel, float widhtFolha)
        {
            return null;
        }

        /// <summary>
        /// The width argument is ignored. The table sizes itself in Draw from the bounding box it
        /// is given.
        /// </summary>
        public ElementoBase Bloco_Produtos(DanfeViewModel viewModel, float widhtFolha)
        {
            return new NFCe_BlocoTabelaProdutosServicos(viewModel, EstiloPadrao);
        }

        /// <summary>
        /// Events are not printed for NFC-e. Callers must not request this block.
        /// </summary>
        public ElementoBase Bloco_Eventos(DanfeViewModel viewModel, float widhtFolha)
        {
            throw new NotSupportedException();
        }

        #endregion IDocAux
        /// <summary>
        /// Order matters here: the PDF and style are recreated before parsing, so blocks built
        /// later from the returned model draw into a fresh document. A deserialisation failure
        /// surfaces from Utils.UnSerializer after the old document has already been replaced.
        /// </summary>
        public DanfeViewModel ReadXml(string xml, Orientacao orientacao)
        {
            RecreatePdfDocument(orientacao);
            NFeProc_Root dto = Utils.UnSerializer<NFeProc_Root>(xml);
            // Passes the same orientation on so the view model and the style agree on the paper
            // layout.
            return new NFCe_ReadXml().ReadXml(dto, orientacao);
        }

        /// <summary>
        /// Resets the file, the document and the default style together. The style is created
        /// against the new document, which is why this has to happen before any block is built.
        /// </summary>
        public void RecreatePdfDocument(Orientacao orientacao)
        {
            File = new org.pdfclown.files.File();
            PdfDocument = File.Document;
            // The boolean tells the style whether the orientation is one of Utils.Orientacao80mm.
            // The two numbers are passed through to Utils.CriarEstiloNew unchanged.
            EstiloPadrao = Utils.CriarEstiloNew(PdfDocument, Utils.Orientacao80mm.Contains(orientacao), 6, 8);
        }

        /// <summary>
        /// Maps a status to a sample XML string. Any status without a sample, including
        /// Cancelamento and Evento, gives an empty string, never null.
        /// </summary>
        public string Xml(StatusXML status)
        {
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

        /// <summary>
        /// Returns a fixed, complete nfeProc for model 65 with its authorisation protocol. Passing
        /// it to ReadXml exercises every reader section that this layout prints.
        /// </summary>
        private string Xml_Autorizacao()
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><nfeProc versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe Id=\"NFe29190411222333000144650040000522651000655064\" versao=\"4.00\"><ide><cUF>50</cUF><cNF>00065506</cNF><natOp>Venda de combustivel ou lubrificante, adquiridos ou recebido</natOp><mod>65</mod><serie>4</serie><nNF>52265</nNF><dhEmi>2019-04-08T09:07:00-03:00</dhEmi><tpNF>1</tpNF><idDest>1</idDest><cMunFG>2903201</cMunFG><tpImp>4</tpImp><tpEmis>1</tpEmis><cDV>4</cDV><tpAmb>1</tpAmb><finNFe>1</finNFe><indFinal>1</indFinal><indPres>1</indPres><procEmi>0</procEmi><verProc>BeltaDex v6.1.20</verProc></ide><emit><CNPJ>11222333000144</CNPJ><xNome>Auto Servico Modelo Eireli</xNome><xFant>Rede Exemplo</xFant><enderEmit><xLgr>Rodovia Exemplo</xLgr><nro>SN</nro><xCpl>Km 100</xCpl><xBairro>Centro</xBairro><cMun>2903201</cMun><xMun>Barreiras</xMun><UF>BA</UF><CEP>47800000</CEP><cPais>1058</cPais><xPais>BRASIL</xPais><fone>7700000000</fone></enderEmit><IE>012345678</IE><CRT>3</CRT></emit><dest><CNPJ>22333444000155</CNPJ><xNome>CLIENTE EXEMPLO SA</xNome><enderDest><xLgr>R DAS FLORES</xLgr><nro>100</nro><xBairro>JARDIM EXEMPLO</xBairro><cMun>4101507</cMun><xMun>Arapongas</xMun><UF>PR</UF><CEP>86700000</CEP><cPais>1058</cPais><xPais>BRASIL</xPais></enderDest><indIEDest>9</indIEDest></dest><autXML><CNPJ>33444555000166</CNPJ></autXML><det nItem=\"1\"><prod><cProd>00000000000003</cProd><cEAN>SEM GTIN</cEAN><xProd>OLEO DIESEL B S10 COMUM</xProd><NCM>27101921</NCM><CEST>0600600</CEST><CFOP>5656</CFOP><uCom>LT</uCom><qCom>500.0000</qCom><vUnCom>3.7990000000</vUnCom><vProd>1899.50</vProd><cEANTrib>SEM GTIN</cEANTrib><uTrib>LT</uTrib><qTrib>500.0000</qTrib><vUnTrib>3.7990000000</vUnTrib><vDesc>100.00</vDesc><indTot>1</indTot><comb><cProdANP>820101034</cProdANP><descANP>OLEO DIESEL B S10 COMUM</descANP><UFCons>PR</UFCons><encerrante><nBico>006</nBico><nBomba>005</nBomba><nTanque>006</nTanque><vEncIni>5887455.880</vEncIni><vEncFin>5887955.880</vEncFin></encerrante></comb></prod><imposto><vTotTrib>768.34</vTotTrib><ICMS><ICMS60><orig>0</orig><CST>60</CST><vBCSTRet>0.00</vBCSTRet><pST>0.00</pST><vICMSSTRet>0.00</vICMSSTRet></ICMS60></ICMS><PIS><PISNT><CST>04</CST></PISNT></PIS><COFINS><COFINSNT><CST>04</CST></COFINSNT></COFINS></imposto></det><total><ICMSTot><vBC>0.00</vBC><vICMS>0.00</vICMS><vICMSDeson>0.00</vICMSDeson><vFCPUFDest>0.00</vFCPUFDest><vICMSUFDest>0.00</vICMSUFDest><vICMSUFRemet>0.00</vICMSUFRemet><vFCP>0.00</vFCP><vBCST>0.00</vBCST><vST>0.00</vST><vFCPST>0.00</vFCPST><vFCPSTRet>0.00</vFCPSTRet><vProd>1899.50</vProd><vFrete>0.00</vFrete><vSeg>0.00</vSeg><vDesc>100.00</vDesc><vII>0.00</vII><vIPI>0.00</vIPI><vIPIDevol>0.00</vIPIDevol><vPIS>0.00</vPIS><vCOFINS>0.00</vCOFINS><vOutro>0.00</vOutro><vNF>1799.50</vNF><vTotTrib>768.34</vTotTrib></ICMSTot></total><transp><modFrete>9</modFrete></transp><pag><detPag><indPag>1</indPag><tPag>02</tPag><vPag>1899.50</vPag></detPag><vTroco>100.00</vTroco></pag><infAdic><infCpl>Frentistas: 000018FRENTISTA EXEMPLO Valor aproximado de impostos Federal R 255,48, Estadual R 512,86 e Municipal R 0,00 Fonte: IBPT MD5: C7F2C69DC03166FB013DEAFD2C3A3BBE IMPOSTO RETIDO NOS TERMOS DO ANEXO VIII DO RCTE Placa: ABC1234 KM: 705960 Media: 10,250 Agradecemos a preferencia Volte sempre</infCpl></infAdic></infNFe><infNFeSupl><qrCode><![CDATA[http://nfe.sefaz.ba.gov.br/servicos/nfce/modulos/geral/NFCEC_consulta_chave_acesso.aspx?p=29190411222333000144650040000522651000655064|2|1|1|0B56106EFAD0B6E26420C4BD2E433009903FA96C]]></qrCode><urlChave>http://www.sefaz.ba.gov.br/nfce/consulta</urlChave></infNFeSupl><Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo><CanonicalizationMethod Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\" /><SignatureMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#rsa-sha1\" /><Reference URI=\"#NFe29190411222333000144650040000522651000655064\"><Transforms><Transform Algorithm=\"http://www.w3.org/2000/09/xmldsig#enveloped-signature\" /><Transform Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\" /></Transforms><DigestMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#sha1\" /><DigestValue>m4UqVpYB8otSiJ8gmzozmvoYZIw=</DigestValue></Reference></SignedInfo><SignatureValue>SIGNATURE_VALUE_PLACEHOLDER</SignatureValue><KeyInfo><X509Data><X509Certificate>X509_CERTIFICATE_PLACEHOLDER</X509Certificate></X509Data></KeyInfo></Signature></NFe><protNFe versao=\"4.00\"><infProt><tpAmb>1</tpAmb><verAplic>SVRSnfce201807191353</verAplic><chNFe>29190411222333000144650040000522651000655064</chNFe><dhRecbto>2019-04-08T09:08:01-03:00</dhRecbto><nProt>329190281726477</nProt><digVal>m4UqVpYB8otSiJ8gmzozmvoYZIw=</digVal><cStat>100</cStat><xMotivo>Autorizado o uso da NF-e</xMotivo><cMsg>200</cMsg><xMsg>Dezenas: ( 06 11 19 38 45 50 54 )</xMsg></infProt></protNFe></nfeProc>";
        }

        /// <summary>
        /// No cancellation sample exists, so Xml returns an empty string for this status.
        /// </summary>
        private string Xml_Cancelamento()
        {
            return string.Empty;
        }

        /// <summary>
        /// No event sample exists, so Xml returns an empty string for this status.
        /// </summary>
        private string Xml_Evento()
        {
            return string.Empty;
        }

        #region MyRegion

        /// <summary>
        /// Stateless mapper from the deserialised nfeProc tree to DanfeViewModel. Each *_DFe_From
        /// method fills one part of vm_NFeNFCe, and ReadXml calls them in a fixed order.
        /// </summary>
        private class NFCe_ReadXml
        {
            public DanfeViewModel ReadXml(NFeProc_Root Documento, Orientacao orientacao)
            {
                var model = new DanfeViewModel(orientacao);
                var infNfe = Documento.NFe.Dados;

                // Only the first protocol is used for the receipt date, protocol number and
                // status. Later protocols only count toward the denial and cancellation flags.
                var prot = Documento.Protocolo.FirstOrDefault();

                // Guards against model 55 and other documents. The check compares the raw ide/mod
                // text, so "65" passes and anything else throws before any field is mapped.
                if (infNfe.Identificacao.mod != Modelo)
                {
                    throw new NotSupportedException("Modelo difere de 65 (NFCe) para este documento.");
                }

                // tpAmb and tpNF must be numeric text, or int.Parse throws here.
                model.TipoAmbiente = int.Parse(Documento.NFe.Dados.Identificacao.tpAmb);
                model.TipoNF = int.Parse(Documento.NFe.Dados.Identificacao.tpNF);
                model.VersionXml = Documento.NFe.Dados.versao;
                model.Sistema = Documento.NFe.Dados.Identificacao.verProc;

                // Start with the default address so the field is never empty. A non-empty urlChave
                // in the XML then replaces it.
                model.vm_NFeNFCe.UrlConsultaChaveAcesso = UrlSite;

                if (!string.IsNullOrEmpty(Documento.NFe.InfSuplementar?.urlChave))
                {
                    model.vm_NFeNFCe.UrlConsultaChaveAcesso = Documento.NFe.InfSuplementar?.urlChave;
                }

                // The QR code text is copied only when present. Without it UrlConsultaQrCode keeps
                // its default, and the QR element later draws nothing.
                if (!string.IsNullOrEmpty(Documento.NFe.InfSuplementar?.qrCode))
                {
                    model.vm_NFeNFCe.UrlConsultaQrCode = Documento.NFe.InfSuplementar?.qrCode;
                }

                // Parsed before the protocol text is built, because ProtocoloComDtHr formats this
                // same value.
                if (prot != null) model.vm_NFeNFCe.DataHoraRecto = DateTime.Parse(prot.infProt.DataRecebimento);
                Identificacao_DFe_From(model.vm_NFeNFCe, Documento, prot);
                // Must run before CalculoImposto_DFe_From, which copies Emitente.IM into the ISSQN
                // totals.
                Emitente_DFe_From(model.vm_NFeNFCe, infNfe.Emitente);
                Destinatario_DFe_From(model.vm_NFeNFCe, infNfe.Destinatario);
                Compra_DFe_From(model.vm_NFeNFCe, infNfe.Compra);
                Produto_DFe_From(model.vm_NFeNFCe, infNfe.ProdutosServicos);
                // Layout 3.10 carries a list of pag groups, each with its own change value. Later
                // layouts carry one pag with detPag entries and a single vTroco.
                if (model.VersionXml == "3.10")
                {
                    Pagamentos310_DFe_From(model.vm_NFeNFCe, infNfe.Pagamento310);
                }
                else
                {
                    Pagamentos_DFe_From(model.vm_NFeNFCe, infNfe.Pagamento);
                }
                // Cobranca may be absent; Duplicatas_DFe_From skips null. Totals and transport are
                // passed without a null check.
                Duplicatas_DFe_From(model.vm_NFeNFCe, infNfe.Cobranca);
                CalculoImposto_DFe_From(model.vm_NFeNFCe, infNfe.Totais);
                Transportadora_DFe_From(model.vm_NFeNFCe, infNfe.Transporte);
                InformaçõesAdicionais_DFe_From(model.vm_NFeNFCe, infNfe.InformacoesAdicionais);

                // Runs after the other sections and picks the date fields by the XML version
                // number.
                ExtrairDatas_DFe_From(model.vm_NFeNFCe, infNfe);
                // Takes the whole DanfeViewModel, not vm_NFeNFCe, because the denial and
                // cancellation flags live on the outer model.
                StatusNFe_DFe_From(model, Documento);

                // Without a protocol, or with one lacking infProt, only a console message is
                // written. Protocolo, ProtocoloComDtHr and the promotional message then stay
                // unset.
                if (prot == null)
                {
                    Console.Write("Nada Faz!!!");
                }
                else if (prot.infProt == null)
                {
                    Console.Write("Nada Faz!!!");
                }                
                else
                {
                    model.vm_NFeNFCe.Protocolo = prot.infProt.Protocolo;
                    // Combines the protocol number and the receipt date, for example
                    // "123456789012345 - " followed by the date as Formatador.FormatarDataHora
                    // prints it.
                    model.vm_NFeNFCe.ProtocoloComDtHr = string.Format(Formatador.Cultura, "{0} - {1}", prot.infProt.Protocolo, Formatador.FormatarDataHora(model.vm_NFeNFCe.DataHoraRecto));

                    // Runs only when a protocol exists, because the promotional message comes from
                    // that protocol's cMsg and xMsg.
                    StatusProgramaPremiacao_DFe_From(model.vm_NFeNFCe, Documento);
                }

                return model;
            }

            #region Destinatário

            /// <summary>
            /// Copies number, series, model, nature of operation, emission type and access key,
            /// then turns the referenced documents (NFref) into printable lines. Status code and
            /// text are taken from the protocol only when one exists.
            /// </summary>
            private void Identificacao_DFe_From(vm_NFeNFCe model, NFeProc_Root proc, protNFe_Root protNFe)
            {
                model.TipoEmissao = (FormaEmissao)int.Parse(proc.NFe.Dados.Identificacao.tpEmis);
                model.NfNumero = int.Parse(proc.NFe.Dados.Identificacao.nNF);
                model.NfSerie = int.Parse(proc.NFe.Dados.Identificacao.serie);
                model.NfModelo = int.Parse(proc.NFe.Dados.Identificacao.mod);
                model.NaturezaOperacao = proc.NFe.Dados.Identificacao.natOp;
                // The Id attribute is "NFe" followed by the 44-digit key. Dropping the first three
                // characters leaves just the key.
                model.ChaveAcesso = proc.NFe.Dados.Id.Substring(3);

                if (protNFe != null)
                {
                    // The protocol's cStat must be numeric text, or int.Parse throws.
                    model.CodigoStatusReposta = int.Parse(protNFe.infProt.CodigoStatus);
                    model.DescricaoStatusReposta = protNFe.infProt.Resposta;
                }

                // One buffer per kind of reference, so each kind ends up on a single line in a
                // fixed order, whatever order the references come in.
                var sbNfeRef = new StringBuilder();
                var sbNfceRef = new StringBuilder();
                var sbCteRef = new StringBuilder();
                var sbCfeRef = new StringBuilder();
                var sbEcfRef = new StringBuilder();
                var sbProdRef = new StringBuilder();
                var sbA1Ref = new StringBuilder();

                // Each NFref holds exactly one kind of reference. Key-based entries are checked
                // first, then ECF, rural producer and model 1/1A.
                var lst = proc.NFe.Dados.Identificacao.NFReferenciada.ToList();
                foreach (var nfe in lst)
                {
                    if (!string.IsNullOrEmpty(nfe.refNFe))
                    {
                        // In the 44-digit access key the model sits at positions 20–21 and the
                        // nine-digit number at 25–33. A key shorter than 34 characters makes
                        // Substring throw.
                        var tipo = nfe.refNFe.Substring(20, 2);
                        var numero = nfe.refNFe.Substring(25, 9);

                        // Keys of any model other than 55, 57, 59 or 65 are silently ignored.
                        if (tipo == "55")
                        {
                            // A separator goes in only once the buffer has text. Numbers 000000012
                            // then 000000034 give "000000012, 000000034".
                            sbNfeRef.Append((string.IsNullOrEmpty(sbNfeRef.ToString()) ? string.Empty : ", ") + numero);
                        }
                        else if (tipo == "57")
                        {
                            sbCteRef.Append((string.IsNullOrEmpty(sbCteRef.ToString()) ? string.Empty : ", ") + numero);
                        }
                        else if (tipo == "59")
                        {
                            sbCfeRef.Append((string.IsNullOrEmpty(sbCfeRef.ToString()) ? string.Empty : ", ") + numero);
                        }
                        else if (tipo == Modelo)
                        {
                            sbNfceRef.Append((string.IsNullOrEmpty(sbNfceRef.ToString()) ? string.Empty : ", ") + numero);
                        }
                    }
                    else if (nfe.ECF != null)
                    {
                        // ECF references print the COO counter, not a key.
                        sbEcfRef.Append((string.IsNullOrEmpty(sbEcfRef.ToString()) ? string.Empty : ", ") + nfe.ECF.nCOO);
                    }
                    else if (nfe.Produtor != null)
                    {
                        sbProdRef.Append((string.IsNullOrEmpty(sbProdRef.ToString()) ? string.Empty : ", ") + nfe.Produtor.nNF);
                    }
                    else if (nfe.Modelo1A != null)
                    {
                        sbA1Ref.Append((string.IsNullOrEmpty(sbA1Ref.ToString()) ? string.Empty : ", ") + nfe.Modelo1A.nNF);
                    }
                }

                // Kinds with no entries add no line, so a document without references leaves
                // NotasFiscaisReferenciadas unchanged.
                if (!string.IsNullOrEmpty(sbNfeRef.ToString()))
                {
                    // With two NF-e keys this adds "Ref NF-e.: 000000012, 000000034".
                    model.NotasFiscaisReferenciadas.Add(string.Format("Ref NF-e.: {0}", sbNfeRef));
                }

                if (!string.IsNullOrEmpty(sbCteRef.ToString()))
                {
                    model.NotasFiscaisReferenciadas.Add(string.Format("Ref CT-e.: {0}", sbCteRef));
                }

                if (!string.IsNullOrEmpty(sbCfeRef.ToString()))
                {
                    model.NotasFiscaisReferenciadas.Add(string.Format("Ref CF-e.: {0}", sbCfeRef));
                }

                if (!string.IsNullOrEmpty(sbNfceRef.ToString()))
                {
                    model.NotasFiscaisReferenciadas.Add(string.Format("Ref NFC-e.: {0}", sbNfceRef));
                }

                if (!string.IsNullOrEmpty(sbEcfRef.ToString()))
                {
                    model.NotasFiscaisReferenciadas.Add(string.Format("Ref ECF: {0}", sbEcfRef));
                }

                if (!string.IsNullOrEmpty(sbProdRef.ToString()))
                {
                    model.NotasFiscaisReferenciadas.Add(string.Format("Ref NF Prod.: {0}", sbProdRef));
                }

                if (!string.IsNullOrEmpty(sbA1Ref.ToString()))
                {
                    model.NotasFiscaisReferenciadas.Add(string.Format("Ref NF A1: {0}", sbA1Ref));
                }

                // Contingency date and justification are read only for the SVC-AN and SVC-RS
                // emission types. Any other type leaves them unset even if dhCont is present.
                if (model.TipoEmissao == FormaEmissao.ContingenciaSVCAN || model.TipoEmissao == FormaEmissao.ContingenciaSVCRS)
                {
                    // dhCont may be missing; only a present value is parsed.
                    if (proc.NFe.Dados.Identificacao.dhCont != null)
                    {
                        model.ContingenciaDataHora = DateTime.Parse(proc.NFe.Dados.Identificacao.dhCont);
                    }

                    model.ContingenciaJustificativa = proc.NFe.Dados.Identificacao.xJust;
                }
            }

            /// <summary>
            /// Builds the emitter with the CNPJ, or with the CPF when the CNPJ is blank or
            /// whitespace. Address fields are copied only when an address element exists.
            /// </summary>
            private void Emitente_DFe_From(vm_NFeNFCe model, NFe_C emitente)
            {
                // A new EmpresaViewModel replaces any earlier emitter, so all emitter fields come
                // from this XML.
                model.Emitente = new EmpresaViewModel
                {
                    RazaoSocial = emitente.xNome,
                    CnpjCpf = !string.IsNullOrWhiteSpace(emitente.CNPJ) ? emitente.CNPJ : emitente.CPF,
                    Ie = emitente.IE,
                    IeSt = emitente.IEST,
                    IM = emitente.IM,
                    CRT = emitente.CRT,
                    NomeFantasia = emitente.xFant
                };

                // Without an enderEmit element the address fields keep the EmpresaViewModel
                // defaults. The identification block still reads EnderecoLinha1 to 3 from them.
                var endEmit = emitente.Endereco;
                if (endEmit != null)
                {
                    model.Emitente.EnderecoLogadrouro = endEmit.xLgr;
                    model.Emitente.EnderecoNumero = endEmit.nro;
                    model.Emitente.EnderecoBairro = endEmit.xBairro;
                    model.Emitente.Municipio = endEmit.xMun;
                    model.Emitente.EnderecoUf = endEmit.UF;
                    model.Emitente.EnderecoCep = endEmit.CEP;
                    model.Emitente.Telefone = endEmit.fone;
                }
            }

            /// <summary>
            /// A consumer is optional on NFC-e. When dest is absent, model.Destinatario keeps its
            /// default, and the consumer block prints "CONSUMIDOR NÃO IDENTIFICADO" if its CnpjCpf
            /// is empty.
            /// </summary>
            private void Destinatario_DFe_From(vm_NFeNFCe model, NFe_E destinatario)
            {
                if (destinatario != null)
                {
                    // The CNPJ wins, and the CPF is used only when the CNPJ is blank. The receipt
                    // later prints this single value with FormatarCpfCnpj.
                    model.Destinatario = new EmpresaViewModel
                    {
                        RazaoSocial = destinatario.xNome,
                        CnpjCpf = !string.IsNullOrWhiteSpace(destinatario.CNPJ) ? destinatario.CNPJ : destinatario.CPF,
                        Ie = destinatario.IE,                        
                        Email = destinatario.email
                    };

                    var endDest = destinatario.Endereco;
                    if (endDest != null)
                    {
                        model.Destinatario.EnderecoLogadrouro = endDest.xLgr;

                        model.Destinatario.EnderecoNumero = endDest.nro;
                        model.Destinatario.EnderecoBairro = endDest.xBairro;
                        model.Destinatario.Municipio = endDest.xMun;
                        model.Destinatario.EnderecoUf = endDest.UF;
                        model.Destinatario.EnderecoCep = endDest.CEP;
                        model.Destinatario.Telefone = endDest.fone;
                    }
                }
            }

            /// <summary>
            /// Purchase details (contract, commitment note, order) are optional and copied only
            /// when the compra group exists.
            /// </summary>
            private void Compra_DFe_From(vm_NFeNFCe model, NFe_ZB compra)
            {
                if (compra != null)
                {
                    model.Contrato = compra.xCont;
                    model.NotaEmpenho = compra.xNEmp;
                    model.Pedido = compra.xPed;
                }
            }

            #endregion

            #region Produto

            private void Produto_DFe_From(vm_NFeNFCe model, List<NFe_H> produtos)
            {
                foreach (var det in produtos)
                {
                    // IsCombustivel is true whenever a comb group is present, even if it has no
                    // encerrante.
                    var prod = new ProdutoViewModel
                    {
                        CodigoItem = int.Parse(det.nItem),
                        Codigo = det.Produto.cProd,
                        Descricao = det.Produto.xProd,
                        Cest = det.Produto.CEST,
                        Ncm = det.Produto.NCM,
                        Cfop = int.Parse(det.Produto.CFOP),
                        Unidade = det.Produto.uCom,
                        Quantidade = det.Produto.qCom.ToDouble(),
                        ValorUnitario = det.Produto.vUnCom.ToDouble(),
                        ValorTotal = det.Produto.vProd.ToDouble(),
                        ValorDesconto = det.Produto.vDesc.ToDouble(),
                        ValorAcrescimo = det.Produto.vOutro.ToDouble(),
                        InformacoesAdicionais = det.InformacoesAdicionais,
                        IsCombustivel = det.Produto.Combustiveis != null
                    };

                    // Pump-meter start and end readings are filled only when the fuel group
                    // carries them. Otherwise they keep their defaults, and the table prints
                    // blanks for them.
                    var encerrante = det.Produto.Combustiveis?.encerrante;
                    if (encerrante != null)
                    {
                        prod.EncInicial = encerrante.vEncIni.ToDouble();
                        prod.EncFinal = encerrante.vEncFin.ToDouble();
                    }

                    var imposto = det.Imposto;
                    if (imposto != null)
                    {
                        //Icms
                        if (imposto.ICMS != null)
                        {
                            // GetICMSData returns the single filled ICMS group. A null result
                            // leaves the product's ICMS fields at their defaults.
                            var icms = imposto.ICMS.GetICMSData();
                            if (icms != null)
                            {
                                prod.ValorIcms = icms.vICMS.ToDouble();
                                prod.BaseIcms = icms.vBC.ToDouble();
                                prod.AliquotaIcms = icms.pICMS.ToDouble();
                                // Concatenates origin, CST and CSOSN as text. For origin "0", CST
                                // "60" and no CSOSN this gives "060", assuming a missing CSOSN
                                // adds nothing.
                                prod.OCst = icms.orig + icms.CST + icms.CSOSN;
                            }
                        }

                        //Ipi
                        if (imposto.IPI != null)
                        {
                            // Only taxed IPI (IPITrib) fills value and rate. Non-taxed IPI leaves
                            // them unset.
                            var ipiTrib = imposto.IPI.IPITrib;
                            if (ipiTrib != null)
                            {
                                prod.ValorIpi = ipiTrib.vIPI.ToDouble();
                                prod.AliquotaIpi = ipiTrib.pIPI.ToDouble();
                            }
                        }
                    }

                    model.Produtos.Add(prod);
                }
            }

            #endregion Produto

            #region Pagamento

            /// <summary>
            /// Layout 3.10: each pag element is one payment and may carry its own vTroco. When
            /// several have a positive change value, the last one wins.
            /// </summary>
            private void Pagamentos310_DFe_From(vm_NFeNFCe model, List<NFe_YA> pagamentos)
            {
                if (pagamentos != null)
                {
                    foreach (var det in pagamentos)
                    {
                        // Zero or empty change does not overwrite a value already taken from an
                        // earlier element.
                        if (det.vTroco.ToDouble() > 0d)
                        {
                            model.valorTroco = det.vTroco.ToDouble();
                        }

                        var pgto = new PagamentoViewModel
                        {
                            valorPagto = det.vPag.ToDouble()
                        };

                        if (!string.IsNullOrEmpty(det.tPag))
                        {
                            // A payment with no tPag keeps FormaPgto unset. The totals block
                            // groups payments by this value.
                            pgto.FormaPgto = pgto.Get_FormaPgto(int.Parse(det.tPag));
                        }

                        if (det.card != null)
                        {
                            pgto.CodigoAutorizacao = det.card?.cAut;
                            pgto.CNPJ = det.card?.CNPJ;
                            pgto.tipoIntegracao = det.card?.tpIntegra;
                            // Here tBand is parsed without an emptiness check, unlike the 4.00
                            // path below.
                            pgto.Bandeira = pgto.Get_Bandeira(int.Parse(det.card?.tBand));
                        }

                        model.Pagamentos.Add(pgto);
                    }
                }
            }

            /// <summary>
            /// Layout 4.00 and later: one pag with detPag entries and one vTroco for the whole
            /// sale. Each detPag becomes one PagamentoViewModel, with indPag, tPag, integration
            /// type and brand set only when present.
            /// </summary>
            private void Pagamentos_DFe_From(vm_NFeNFCe model, NFe_YA pagamentos)
            {
                if (pagamentos != null)
                {
                    // Assigned even when zero. The totals block prints a change line only for
                    // positive values.
                    model.valorTroco = pagamentos.vTroco.ToDouble();

                    foreach (var det in pagamentos.Detalhes)
                    {
                        var pgto = new PagamentoViewModel
                        {
                            valorPagto = det.vPag.ToDouble()
                        };

                        // Only the 4.00 layout has a per-payment indPag. Empty values are skipped
                        // instead of being parsed.
                        if (!string.IsNullOrEmpty(det.indPag))
                        {
                            pgto.indicadorPgto = pgto.Get_indicadorPgto(int.Parse(det.indPag));
                        }

                        if (!string.IsNullOrEmpty(det.tPag))
                        {
                            pgto.FormaPgto = pgto.Get_FormaPgto(int.Parse(det.tPag));
                        }

                        if (det.card != null)
                        {
                            pgto.CodigoAutorizacao = det.card?.cAut;
                            pgto.CNPJ = det.card?.CNPJ;

                            // tpIntegra and tBand are optional inside card, so each is parsed only
                            // when present.
                            if (!string.IsNullOrEmpty(det.card?.tpIntegra))
                            {
                                pgto.tipoIntegracao = pgto.Get_tipoIntegracao(int.Parse(det.card?.tpIntegra));
                            }

                            if (!string.IsNullOrEmpty(det.card?.tBand))
                            {
                                pgto.Bandeira = pgto.Get_Bandeira(int.Parse(det.card?.tBand));
                            }
                        }

                        model.Pagamentos.Add(pgto);
                    }
                }
            }

            #endregion Pagamento

            #region Duplicatas

            /// <summary>
            /// Duplicates are read when a cobr group exists. Every dVenc must parse as a date, or
            /// DateTime.Parse throws.
            /// </summary>
            private void Duplicatas_DFe_From(vm_NFeNFCe model, NFe_Y cobranca)
            {
                if (cobranca != null)
                {
                    foreach (var dup in cobranca.Duplicatas)
                    {
                        // Number, value and due date come straight from each dup entry, in XML
                        // order.
                        var duplicata = new DuplicataViewModel
                        {
                            Numero = dup.nDup,
                            Valor = dup.vDup.ToDouble(),
                            Vecimento = DateTime.Parse(dup.dVenc)
                        };
                        model.Duplicatas.Add(duplicata);
                    }
                }
            }

            #endregion Duplicatas

            #region CalculoImposto


            /// <summary>
            /// Copies the ICMSTot totals into CalculoImposto. The ISSQN, IS and IBS/CBS totals are
            /// copied only when their groups exist, so their fields otherwise keep defaults.
            /// </summary>
            private void CalculoImposto_DFe_From(vm_NFeNFCe model, NFe_W total)
            {
                var icmsTot = total.ICMSTot;

                model.CalculoImposto.ValorAproximadoTributos = icmsTot.vTotTrib.ToDouble();
                model.CalculoImposto.BaseCalculoIcms = icmsTot.vBC.ToDouble();
                model.CalculoImposto.ValorIcms = icmsTot.vICMS.ToDouble();
                model.CalculoImposto.BaseCalculoIcmsSt = icmsTot.vBCST.ToDouble();
                model.CalculoImposto.ValorIcmsSt = icmsTot.vST.ToDouble();
                model.CalculoImposto.ValorTotalProdutos = icmsTot.vProd.ToDouble();
                model.CalculoImposto.ValorFrete = icmsTot.vFrete.ToDouble();
                model.CalculoImposto.ValorSeguro = icmsTot.vSeg.ToDouble();
                model.CalculoImposto.Desconto = icmsTot.vDesc.ToDouble();
                model.CalculoImposto.ValorII = icmsTot.vII.ToDouble();
                model.CalculoImposto.ValorIpi = icmsTot.vIPI.ToDouble();
                model.CalculoImposto.ValorPis = icmsTot.vPIS.ToDouble();
                model.CalculoImposto.ValorCofins = icmsTot.vCOFINS.ToDouble();
                model.CalculoImposto.OutrasDespesas = icmsTot.vOutro.ToDouble();
                model.CalculoImposto.ValorTotalNota = icmsTot.vNF.ToDouble();

                // Interstate-sale shares of ICMS and FCP, kept apart from the main ICMS total.
                model.CalculoImposto.vFCPUFDest = icmsTot.vFCPUFDest.ToDouble();
                model.CalculoImposto.vICMSUFDest = icmsTot.vICMSUFDest.ToDouble();
                model.CalculoImposto.vICMSUFRemet = icmsTot.vICMSUFRemet.ToDouble();

                // Service totals turn on CalculoIssqn.Mostrar only when an ISSQNtot group exists.
                // The IM comes from the emitter filled earlier in ReadXml.
                var issQtn = total.ISSQNtot;
                if (issQtn != null)
                {
                    model.CalculoIssqn.InscricaoMunicipal = model.Emitente.IM;
                    model.CalculoIssqn.BaseIssqn = issQtn.vBC.ToDouble();
                    model.CalculoIssqn.ValorTotalServicos = issQtn.vServ.ToDouble();
                    model.CalculoIssqn.ValorIssqn = issQtn.vISS.ToDouble();
                    model.CalculoIssqn.Mostrar = true;
                }

                // The IS total is read only when its group exists; otherwise ValorIs keeps its
                // default.
                var ist = total.ISTot;
                if (ist != null)
                {
                    model.CalculoImposto.ValorIs = ist.vIS.ToDouble();
                }
                
                // When the IBS/CBS totals group exists, both its CBS and IBS subgroups are read
                // without further null checks.
                var ibscbsTot = total.IBSCBSTot;
                if(ibscbsTot != null)
                {
                    model.CalculoImposto.ValorCbs = ibscbsTot.CBS.Valor.ToDouble();
                    model.CalculoImposto.ValorIbs = ibscbsTot.IBS.Valor.ToDouble();
                }
            }

            #endregion CalculoImposto

            #region Transportadora

            /// <summary>
            /// modFrete is required, since int.Parse runs first. The vehicle, carrier and first
            /// volume are copied only when present.
            /// </summary>
            private void Transportadora_DFe_From(vm_NFeNFCe model, NFe_X transporte)
            {
                model.Transportadora.ModalidadeFrete = int.Parse(transporte.modFrete);

                if (transporte.Veiculo != null)
                {
                    model.Transportadora.VeiculoUf = transporte.Veiculo.UF;
                    model.Transportadora.CodigoAntt = transporte.Veiculo.RNTC;
                    model.Transportadora.Placa = transporte.Veiculo.placa;
                }

                if (transporte.Transportador != null)
                {
                    model.Transportadora.RazaoSocial = transporte.Transportador.xNome;
                    model.Transportadora.EnderecoUf = transporte.Transportador.UF;
                    // The carrier's CNPJ wins, and its CPF is used only when the CNPJ is blank.
                    model.Transportadora.CnpjCpf = !string.IsNullOrWhiteSpace(transporte.Transportador.CNPJ) ? transporte.Transportador.CNPJ : transporte.Transportador.CPF;
                    model.Transportadora.EnderecoLogadrouro = transporte.Transportador.xEnder;
                    model.Transportadora.Municipio = transporte.Transportador.xMun;
                    model.Transportadora.Ie = transporte.Transportador.IE;
                }

                // Only the first vol entry is shown. Any further volumes are ignored.
                var volume = transporte.Volumes.FirstOrDefault();
                if (volume != null)
                {
                    model.Transportadora.QuantidadeVolumes = volume.qVol.ToDouble();
                    model.Transportadora.Especie = volume.esp;
                    model.Transportadora.Marca = volume.marca;
                    model.Transportadora.Numeracao = volume.nVol;
                    model.Transportadora.PesoBruto = volume.pesoB.ToDouble();
                    model.Transportadora.PesoLiquido = volume.pesoL.ToDouble();
                }
            }

            #endregion Transportadora

            #region Informações Adicionais

            /// <summary>
            /// Builds the upper-cased texts for contributor observations, complementary info and
            /// fiscal info. A missing infAdic leaves all three untouched.
            /// </summary>
            private void InformaçõesAdicionais_DFe_From(vm_NFeNFCe model, NFe_Z infAdic)
            {
                if (infAdic != null)
                {
                    // Treats a null observation list the same as an empty one.
                    if (infAdic.ObservacaoContribuiente?.Any() ?? false)
                    {
                        model.InformacoesComplementar = string.Empty;

                        foreach (var obs in infAdic.ObservacaoContribuiente)
                        {
                            // Each pair ends with a semicolon and the whole piece is upper-cased.
                            // xCampo "Placa", xTexto "abc1d23" gives "PLACA: ABC1D23;", and pairs
                            // follow each other with no space.
                            model.InformacoesComplementar += string.Format("{0}: {1}{2}", obs.xCampo, obs.xTexto, ';').ToUpper();
                        }
                    }

                    // Empty or missing texts become string.Empty rather than null, so later
                    // emptiness checks treat them alike.
                    model.InformacoesAdicionais = string.IsNullOrEmpty(infAdic.infCpl) ? string.Empty : infAdic.infCpl.ToUpper();
                    model.InformacoesFisco = string.IsNullOrEmpty(infAdic.infAdFisco) ? string.Empty : infAdic.infAdFisco.ToUpper();
                }
            }

            #endregion Informações Adicionais

            #region Extrair datas

            /// <summary>
            /// Picks the date fields by layout version. Version 3 and later carry dhEmi and
            /// dhSaiEnt, date and time with offset. Older layouts carry separate dEmi, dSaiEnt and
            /// hSaiEnt.
            /// </summary>
            private void ExtrairDatas_DFe_From(vm_NFeNFCe model, NFe_A infNfe)
            {
                var ide = infNfe.Identificacao;

                // versao is parsed as a double with the current culture's number rules, then
                // compared with 3.
                if (double.Parse(infNfe.versao) >= 3)
                {
                    if (!string.IsNullOrEmpty(infNfe.Identificacao.dhEmi))
                    {
                        model.DataHoraEmissao = DateTime.Parse(infNfe.Identificacao.dhEmi);
                    }

                    if (!string.IsNullOrEmpty(infNfe.Identificacao.dhSaiEnt))
                    {
                        model.DataSaidaEntrada = DateTime.Parse(infNfe.Identificacao.dhSaiEnt);
                    }

                    // For layouts 3 and later the exit time is taken from the exit timestamp's
                    // time of day. An absent dhSaiEnt leaves both unset.
                    if (model.DataSaidaEntrada != null) model.HoraSaidaEntrada = model.DataSaidaEntrada?.TimeOfDay;
                }
                else
                {
                    // Before version 3 both dates are parsed without an emptiness check, so a
                    // missing dSaiEnt throws.
                    model.DataHoraEmissao = DateTime.Parse(infNfe.Identificacao.dEmi);
                    model.DataSaidaEntrada = DateTime.Parse(infNfe.Identificacao.dSaiEnt);

                    if (!string.IsNullOrWhiteSpace(ide.hSaiEnt))
                    {
                        model.HoraSaidaEntrada = TimeSpan.Parse(ide.hSaiEnt);
                    }
                }
            }

            #endregion Extrair datas

            #region Status

            /// <summary>
            /// Sets the denial and cancellation flags from the protocol codes, then turns every
            /// attached event into an EventosViewModel.
            /// </summary>
            private void StatusNFe_DFe_From(DanfeViewModel model, NFeProc_Root proc)
            {
                // cStat 302 marks denial and 101 marks cancellation. Any protocol in the list
                // counts, not just the first.
                model.IsDenegada = proc.Protocolo.Any(a => a.infProt.CodigoStatus == "302");
                model.IsCancelada = proc.Protocolo.Any(a => a.infProt.CodigoStatus == "101");

                // One view-model entry is added per event wrapper, even when it carries neither a
                // request nor a result.
                foreach (var evt in proc.Eventos)
                {
                    // Starts empty, so a wrapper with only a result still yields an entry for the
                    // result fields to fill.
                    EventosViewModel vmEvt = new EventosViewModel();

                    // The request part may come as a bare evento or wrapped in envEvento. Only one
                    // is read, with evento taking priority.
                    if (evt.Evento != null)
                    {
                        vmEvt = new EventosViewModel
                        {
                            DataHoraEnvio = DateTime.Parse(evt.Evento.infEvento.DataHora_Evento),
                            SequenciaEvento = int.Parse(evt.Evento.infEvento.Sequencial),
                            TipoEvento = int.Parse(evt.Evento.infEvento.Tipo_Evento),
                            Correcao = evt.Evento.infEvento.detEvento.TextoCorrecao,
                            Descricao = evt.Evento.infEvento.detEvento.DescricaoEvento
                        };
                    }
                    else if (evt.EnvEvento != null)
                    {
                        vmEvt = new EventosViewModel
                        {
                            DataHoraEnvio = DateTime.Parse(evt.EnvEvento.Evento.infEvento.DataHora_Evento),
                            SequenciaEvento = int.Parse(evt.EnvEvento.Evento.infEvento.Sequencial),
                            TipoEvento = int.Parse(evt.EnvEvento.Evento.infEvento.Tipo_Evento),
                            Correcao = evt.EnvEvento.Evento.infEvento.detEvento.TextoCorrecao,
                            Descricao = evt.EnvEvento.Evento.infEvento.detEvento.DescricaoEvento
                        };
                    }

                    // The result part overrides sequence, type and description from the request,
                    // and adds the protocol and registration time.
                    if (evt.RetornoEvento != null)
                    {
                        // Cancellation stays true once set. An event of type 110111 also marks the
                        // document cancelled.
                        if (!model.IsCancelada)
                        {
                            model.IsCancelada = int.Parse(evt.RetornoEvento.infEvento.tpEvento) == 110111;
                        }

                        // nSeqEvento and tpEvento must be numeric text, or int.Parse throws.
                        vmEvt.SequenciaEvento = int.Parse(evt.RetornoEvento.infEvento.nSeqEvento);
                        vmEvt.TipoEvento = int.Parse(evt.RetornoEvento.infEvento.tpEvento);
                        vmEvt.Descricao = evt.RetornoEvento.infEvento.xEvento;
                        vmEvt.Protocolo = evt.RetornoEvento.infEvento.nProt;
                        vmEvt.DataHoraRecibimento = DateTime.Parse(evt.RetornoEvento.infEvento.dhRegEvento);

                        // With no correction text from the request, the event description from the
                        // result fills it.
                        if (string.IsNullOrEmpty(vmEvt.Correcao))
                        {
                            vmEvt.Correcao = evt.RetornoEvento.infEvento.xEvento;
                        }

                        // Without a request date, the registration time fills the send date, so
                        // both dates hold the same instant.
                        if (vmEvt.DataHoraEnvio == null)
                        {
                            vmEvt.DataHoraEnvio = DateTime.Parse(evt.RetornoEvento.infEvento.dhRegEvento);
                        }
                    }
                    else if (evt.RetornoEnvEvento != null)
                    {

                        // Same rule as the retEvento path, reading the type from the wrapped
                        // envelope result.
                        if (!model.IsCancelada)
                        {
                            model.IsCancelada = int.Parse(evt.RetornoEnvEvento.Retorno.Informacoes.TipoEvento) == 110111;
                        }

                        vmEvt.SequenciaEvento = int.Parse(evt.RetornoEnvEvento.Retorno.Informacoes.Sequencial);
                        vmEvt.TipoEvento = int.Parse(evt.RetornoEnvEvento.Retorno.Informacoes.TipoEvento);
                        vmEvt.Descricao = evt.RetornoEnvEvento.Retorno.Informacoes.DescricaoEvento;
                        vmEvt.Protocolo = evt.RetornoEnvEvento.Retorno.Informacoes.Protocolo;
                        vmEvt.DataHoraRecibimento = DateTime.Parse(evt.RetornoEnvEvento.Retorno.Informacoes.DataHoraRegistro);

                        if (string.IsNullOrEmpty(vmEvt.Correcao))
                        {
                            vmEvt.Correcao = evt.RetornoEnvEvento.Retorno.Informacoes.DescricaoEvento;
                        }

                        if (vmEvt.DataHoraEnvio == null)
                        {
                            vmEvt.DataHoraEnvio = DateTime.Parse(evt.RetornoEnvEvento.Retorno.Informacoes.DataHoraRegistro);
                        }
                    }

                    // Added even when no branch ran, which leaves an entry with default values.
                    model.vm_NFeNFCe.Eventos.Add(vmEvt);
                }
            }

            /// <summary>
            /// Copies the authority's promotional message (xMsg) to InformacoesMensagemPromocional,
            /// upper-cased. That happens only when cMsg equals 200 and cUF is one of the codes
            /// listed in the switch.
            /// </summary>
            private void StatusProgramaPremiacao_DFe_From(vm_NFeNFCe model, NFeProc_Root proc)
            {
                // Called only after ReadXml has checked that the first protocol and its infProt
                // exist.
                var prot = proc.Protocolo.FirstOrDefault();

                // With no cMsg there is no message to show, so the field is left unset.
                if (string.IsNullOrEmpty(prot.infProt.CodigoStatus_MensagemSefaz))
                {
                    Console.Write("Nada faz!!!");
                    return;
                }

                // cMsg must be numeric text when present, or int.Parse throws.
                if (int.Parse(prot.infProt.CodigoStatus_MensagemSefaz) == 200)
                {
                    // Every listed code only breaks out of the switch so the message assignment
                    // below runs. Adding a code here enables the message for that cUF.
                    switch (proc.NFe.Dados.Identificacao.cUF)
                    {
                        case "11":
                        case "21":
                        case "31":
                        case "41":
                            break;
                        case "12":
                        case "22":
                        case "32":
                        case "42":
                            break;
                        case "13":
                        case "23":
                        case "33":
                        case "43":
                            break;
                        case "14":
                        case "24":
                            break;
                        case "15":
                        case "25":
                        case "35":
                            break;
                        case "16":
                        case "26":
                            break;
                        case "17":
                        case "27":
                            break;
                        case "28":
                            break;
                        case "29":
                            break;
                        case "50":
                            break;
                        // Any cUF not listed returns without setting the message.
                        default:
                            return;
                    }
                    // An empty message here makes the consumer block skip the "DADOS DO FISCO:"
                    // section.
                    model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                }
            }

            #endregion Status
        }

        #endregion MyRegion
        #region Bloco Identificação

        /// <summary>
        /// Top block of the receipt: the emitter header, a dashed rule, the DANFCE title lines and
        /// another dashed rule, stacked top to bottom.
        /// </summary>
        private class NFCe_BlocoIdentificacao : BlocoBase
        {
            public const float AlturaLinha1 = 30f;
            public const float LarguraCampoChaveNFe = 93f;
            /// <summary>
            /// Kept as a field, but the stack holds the same instance through the FlexibleLine.
            /// </summary>
            private NFCe_IdentificacaoEmitente idEmitente;

            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            public override bool VisivelSomentePrimeiraPagina => false;

            /// <summary>
            /// The parent constructor runs first, so Estilo and ViewModel are set before the
            /// emitter element is built from them.
            /// </summary>
            public NFCe_BlocoIdentificacao(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base (viewModel, estilo, isPaintLoop, widhtFolha)
            {
                idEmitente = new NFCe_IdentificacaoEmitente(Estilo, ViewModel);
                // The emitter header takes a fixed 23.25-unit row. Its Draw lays out logo and text
                // inside that height.
                MainVerticalStack.Add(new FlexibleLine(viewModel) { Height = 23.25f }.ComElemento(idEmitente).ComLarguras(0));
                MainVerticalStack.Add(new LinhaTracejada(viewModel, 1f));
                MainVerticalStack.Add(new Campo(viewModel, string.Empty, "DANFCE (NFC-E)", Estilo, AlinhamentoHorizontal.Centro) { Height = 3f });
                MainVerticalStack.Add(new CampoMultilinha(viewModel, string.Empty, "Documento Auxiliar da Nota Fiscal Eletrônica para Consumidor Final", Estilo, AlinhamentoHorizontal.Centro) { IsConteudoNegrito = false });
                MainVerticalStack.Add(new Campo(viewModel, string.Empty, "Não permite aproveitamento de crédito de ICMS", Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
                MainVerticalStack.Add(new LinhaTracejada(viewModel, 1f));
            }

            #region Bloco identificação do Emitente

            private class NFCe_IdentificacaoEmitente : ElementoBase
            {
                public NFCe_IdentificacaoEmitente(Estilo estilo, DanfeViewModel viewModel) : base(estilo, viewModel)
                {
                }

                /// <summary>
                /// Draws an optional square logo at the left, then centres a text stack in the
                /// remaining width: trade name, legal name, tax ids and three address lines.
                /// </summary>
                public override void Draw(Gfx gfx)
                {
                    base.Draw(gfx);

                    // Shrinks the area by 0.75 on the sides so text and logo do not touch the row
                    // edges.
                    var bb = BoundingBox.InflatedRetangle(0.75f);
                    var fonteRazaoSocial = Estilo.CriarFonteNegrito(12);
                    var fonteLB = Estilo.CriarFonteNegrito(8f);
                    var fonteEmitente = Estilo.CriarFonteRegular(8f);

                    // The logo is a square whose side is the row height. The text area then loses
                    // that width from the left.
                    if (ViewModel.LogoMarca != null)
                    {
                        var logoRetangulo = new RectangleF(bb.X, bb.Y, bb.Height, bb.Height);
                        bb = bb.CutLeft(bb.Height);
                        gfx.ShowXObject(Utils.LoadImageFile(ViewModel), logoRetangulo);
                    }

                    var alinhaTextoEmitente = new TextStack(ViewModel, bb) { LineHeightScale = 1f };

                    // The trade name is cut into pieces by Formatador.ToLineBreaks with a limit of
                    // 35, and each piece is added in the larger bold font.
                    foreach (var l in Formatador.ToLineBreaks(Formatador.ToUpperFirstLetter(ViewModel.vm_NFeNFCe.Emitente.NomeFantasia), 35).Split('\n'))
                    {
                        alinhaTextoEmitente.AddLine(l, fonteRazaoSocial);
                    }
                    
                    // The legal name uses the same split but the smaller bold font, so it sits
                    // below the trade name.
                    foreach (var l in Formatador.ToLineBreaks(Formatador.ToUpperFirstLetter(ViewModel.vm_NFeNFCe.Emitente.RazaoSocial), 35).Split('\n'))
                    {
                        alinhaTextoEmitente.AddLine(l, fonteLB);
                    }

                    // '|' marks where a new text line starts. CNPJ alone with IE "123" gives one
                    // line "CNPJ: … IE: 123". With IM "9" as well it gives "CNPJ: …" and "IM: 9
                    // IE: 123".
                    var sbTextCnpjCpf = new StringBuilder();
                    if (!string.IsNullOrEmpty(ViewModel.vm_NFeNFCe.Emitente.CnpjCpf)) sbTextCnpjCpf.Append("CNPJ: " + ViewModel.vm_NFeNFCe.Emitente.CnpjCpf.Trim().ToCPFCNPJ());
                    if (!string.IsNullOrEmpty(ViewModel.vm_NFeNFCe.Emitente.IM))
                        sbTextCnpjCpf.Append("|IM: " + ViewModel.vm_NFeNFCe.Emitente.IM.Trim());

                    if (!string.IsNullOrEmpty(ViewModel.vm_NFeNFCe.Emitente.Ie))
                        sbTextCnpjCpf.Append(" IE: " + ViewModel.vm_NFeNFCe.Emitente.Ie.Trim());

                    // An emitter with none of CNPJ, IM or IE still adds one empty line from the
                    // empty buffer.
                    foreach (var l in sbTextCnpjCpf.ToString().Split('|'))
                    {
                        alinhaTextoEmitente.AddLine(l, fonteLB);
                    }

                    // The three address lines are trimmed, so each one must be non-null or Trim
                    // throws.
                    alinhaTextoEmitente
                        .AddLine(ViewModel.vm_NFeNFCe.Emitente.EnderecoLinha1.Trim(), fonteEmitente)
                        .AddLine(ViewModel.vm_NFeNFCe.Emitente.EnderecoLinha2.Trim(), fonteEmitente)
                        .AddLine(ViewModel.vm_NFeNFCe.Emitente.EnderecoLinha3.Trim(), fonteEmitente);
                    
                    // Both alignments are set before drawing, so the whole stack is centred in the
                    // area left after the logo.
                    alinhaTextoEmitente.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                    alinhaTextoEmitente.AlinhamentoVertical = AlinhamentoVertical.Centro;

                    alinhaTextoEmitente.Draw(gfx);
                }
            }

            #endregion Bloco identificação do Emitente
        }

        #endregion Bloco Identificação

        #region Bloco Destinatário e Remetente

        /// <summary>
        /// Receipt section that prints the number, series, emission time, access-key lookup
        /// address, the access key, an optional fiscal message and the consumer, in that order.
        /// </summary>
        private class NFCe_BlocoDestinatarioRemetente : BlocoBase
        {
            /// <summary>
            /// All rows are built here from the finished view model, so the model must be complete
            /// before this block is created.
            /// </summary>
            public NFCe_BlocoDestinatarioRemetente(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base (viewModel, estilo, isPaintLoop, widhtFolha)
            {
                // Empty fields of height 3 act as blank spacer lines between groups.
                MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
                MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Format("Número: {0} Série: {1}", ViewModel.vm_NFeNFCe.NfNumero, ViewModel.vm_NFeNFCe.NfSerie), Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
                // Fixes "VIA CONSUMIDOR" after the formatted emission date on the same line.
                MainVerticalStack.Add(new Campo(viewModel, string.Empty, "Emissão: " + Formatador.FormatarDataHora(ViewModel.vm_NFeNFCe.DataHoraEmissao) + " - VIA CONSUMIDOR", Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
                MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
                MainVerticalStack.Add(new Campo(viewModel, string.Empty, "Consulte pela Chave de Acesso em:", Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
                // The lookup address is multiline so a long urlChave can wrap across lines.
                MainVerticalStack.Add(new CampoMultilinha(viewModel, string.Empty, ViewModel.vm_NFeNFCe.UrlConsultaChaveAcesso, Estilo, AlinhamentoHorizontal.Centro) { IsConteudoNegrito = false });
                MainVerticalStack.Add(new Campo(viewModel, string.Empty, "CHAVE DE ACESSO", Estilo, AlinhamentoHorizontal.Centro) { Height = 3f });
                MainVerticalStack.Add(new Campo(viewModel, string.Empty, ViewModel.vm_NFeNFCe.ChaveAcesso, Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
                MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });

                // Printed only when the promotional message was set while reading the protocol.
                if (!string.IsNullOrEmpty(ViewModel.vm_NFeNFCe.InformacoesMensagemPromocional))
                {
                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, "DADOS DO FISCO:", Estilo, AlinhamentoHorizontal.Esquerda) { Height = 3f });

                    // Splits on '\n' and drops empty pieces. Any '\r' left in a piece becomes a
                    // space, so "A\r\nB" prints as "A " and "B".
                    foreach (var l in ViewModel.vm_NFeNFCe.InformacoesMensagemPromocional.Split('\n').Where(a => !string.IsNullOrEmpty(a)))
                    {
                        MainVerticalStack.Add(new Campo(viewModel, string.Empty, l.Replace('\r', ' ').Replace('\n', ' '), Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
                    }

                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });

                }

                // With a CNPJ or CPF the consumer is printed with name and address. Without one,
                // the single "CONSUMIDOR NÃO IDENTIFICADO" line is printed instead.
                if (!string.IsNullOrEmpty(ViewModel.vm_NFeNFCe.Destinatario.CnpjCpf))
                {
                    MainVerticalStack.Add(new CampoMultilinha(viewModel, "Destinatario:", "CNPJ/CPF: " + Formatador.FormatarCpfCnpj(ViewModel.vm_NFeNFCe.Destinatario.CnpjCpf), Estilo, AlinhamentoHorizontal.Centro));
                    if (!string.IsNullOrEmpty(ViewModel.vm_NFeNFCe.Destinatario.RazaoSocial))
                    {
                        MainVerticalStack.Add(new CampoMultilinha(viewModel, string.Empty, "Nome: " + ViewModel.vm_NFeNFCe.Destinatario.RazaoSocial, Estilo, AlinhamentoHorizontal.Centro));
                    }

                    // Each present address part is followed by ", ". Street "Rua A", number "10"
                    // and city "X"–"PR" give "Rua A, n:10, X-PR, ", trimmed below to "Rua A, n:10,
                    // X-PR".
                    var endDestinatario = new StringBuilder();

                    if (!string.IsNullOrEmpty(ViewModel.vm_NFeNFCe.Destinatario.EnderecoLogadrouro))
                    {
                        endDestinatario.Append(ViewModel.vm_NFeNFCe.Destinatario.EnderecoLogadrouro + ", ");
                    }

                    if (!string.IsNullOrEmpty(ViewModel.vm_NFeNFCe.Destinatario.EnderecoNumero))
                    {
                        endDestinatario.Append("n:" + ViewModel.vm_NFeNFCe.Destinatario.EnderecoNumero + ", ");
                    }

                    if (!string.IsNullOrEmpty(ViewModel.vm_NFeNFCe.Destinatario.EnderecoComplemento))
                    {
                        endDestinatario.Append(ViewModel.vm_NFeNFCe.Destinatario.EnderecoComplemento + ", ");
                    }

                    if (!string.IsNullOrEmpty(ViewModel.vm_NFeNFCe.Destinatario.EnderecoBairro))
                    {
                        endDestinatario.Append(ViewModel.vm_NFeNFCe.Destinatario.EnderecoBairro + ", ");
                    }

                    if (!string.IsNullOrEmpty(ViewModel.vm_NFeNFCe.Destinatario.EnderecoCep))
                    {
                        endDestinatario.Append(Formatador.FormatarCEP(ViewModel.vm_NFeNFCe.Destinatario.EnderecoCep) + ", ");
                    }

                    // City and state go in together when either is present, so a missing one
                    // leaves a bare hyphen, such as "X-".
                    if (!string.IsNullOrEmpty(ViewModel.vm_NFeNFCe.Destinatario.Municipio) || !string.IsNullOrEmpty(ViewModel.vm_NFeNFCe.Destinatario.EnderecoUf))
                    {
                        endDestinatario.Append(ViewModel.vm_NFeNFCe.Destinatario.Municipio + "-" + ViewModel.vm_NFeNFCe.Destinatario.EnderecoUf + ", ");
                    }

                    // An address with none of its parts filled adds no line at all.
                    if (!string.IsNullOrEmpty(endDestinatario.ToString()))
                    {
                        // Trims the trailing space first, then the comma, which removes the final
                        // ", " added by the last part.
                        MainVerticalStack.Add(new CampoMultilinha(viewModel, string.Empty, "Endereço: " + endDestinatario.ToString().TrimEnd().TrimEnd(','), Estilo, AlinhamentoHorizontal.Centro));
                    }
                }
                else
                {
                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, "CONSUMIDOR NÃO IDENTIFICADO", Estilo, AlinhamentoHorizontal.Centro) { Height = 3f });
                }

                MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
            }
            public override string Cabecalho => "Destinatário/Remetente";

            public override PosicaoBloco Posicao => PosicaoBloco.Topo;
        }

        #endregion Bloco Destinatário e Remetente

        #region Bloco Calculo de Imposto

        /// <summary>
        /// Totals and payment section: item count, subtotal, optional discount and surcharge, the
        /// total, payments grouped by form, change, and card details.
        /// </summary>
        private class NFCe_BlocoCalculoImposto : BlocoBase
        {
            public NFCe_BlocoCalculoImposto(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base (viewModel, estilo, isPaintLoop, widhtFolha)
            {
                // The item count is the number of products read, not a sum of their quantities.
                MainVerticalStack.Add(new DrawableBase[] { new CampoAlinhado(viewModel, "QTD. TOTAL DE ITENS", ViewModel.vm_NFeNFCe.Produtos.Count.ToString(), Estilo, AlinhamentoHorizontal.Direita, AlinhamentoHorizontal.Direita) { Height = 3f } });
                MainVerticalStack.Add(new CampoAlinhado(viewModel, "SUBTOTAL", Formatador.FormatarCasaDecimal(ViewModel.vm_NFeNFCe.CalculoImposto.ValorTotalProdutos, 2), Estilo, AlinhamentoHorizontal.Direita, AlinhamentoHorizontal.Direita) { Height = 3f });

                // Discount and surcharge rows appear only for positive values, so zero totals
                // print no row.
                if (ViewModel.vm_NFeNFCe.CalculoImposto.Desconto > 0d)
                {
                    MainVerticalStack.Add(new CampoAlinhado(viewModel, "DESCONTO", "(-) " + Formatador.FormatarCasaDecimal(ViewModel.vm_NFeNFCe.CalculoImposto.Desconto, 2), Estilo, AlinhamentoHorizontal.Direita, AlinhamentoHorizontal.Direita) { Height = 3f });
                }

                if (ViewModel.vm_NFeNFCe.CalculoImposto.OutrasDespesas > 0d)
                {
                    MainVerticalStack.Add(new CampoAlinhado(viewModel, "ACRESCIMO", "(+) " + Formatador.FormatarCasaDecimal(ViewModel.vm_NFeNFCe.CalculoImposto.OutrasDespesas, 2), Estilo, AlinhamentoHorizontal.Direita, AlinhamentoHorizontal.Direita) { Height = 3f });
                }

                MainVerticalStack.Add(new CampoAlinhado(viewModel, "VALOR TOTAL", Formatador.FormatarCasaDecimal(ViewModel.vm_NFeNFCe.CalculoImposto.ValorTotalNota, 2), Estilo, AlinhamentoHorizontal.Direita, AlinhamentoHorizontal.Direita) { Height = 3f });
                // Heading row whose two columns match the payment rows below: form on the left,
                // amount on the right.
                MainVerticalStack.Add(new CampoAlinhado(viewModel, "FORMA DE PAGAMENTO", "Valor Pago", Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3f, IsNegrito = true });

                //Apenas um linha por tipo.
                var pagLst = ViewModel.vm_NFeNFCe.Pagamentos.GroupBy(a => new { a.FormaPgto }).Select(s => new { s.Key.FormaPgto, valorPagto = s.Sum(a => a.valorPagto) });
                // Cash payments of 10.00 and 5.00 print as one row "DINHEIRO 15.00". FormaPgto is
                // upper-cased, so a payment without a form throws here.
                foreach (var pag in pagLst)
                {
                    MainVerticalStack.Add(new CampoAlinhado(viewModel, pag.FormaPgto.ToUpper(), Formatador.FormatarCasaDecimal(pag.valorPagto, 2), Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3f });
                }

                // Change is printed only when positive, whichever layout version it came from.
                if (ViewModel.vm_NFeNFCe.valorTroco > 0)
                {
                    MainVerticalStack.Add(new CampoAlinhado(viewModel, "Troco", Formatador.FormatarCasaDecimal(ViewModel.vm_NFeNFCe.valorTroco, 2), Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3f });
                }

                // Card details print only for payments with a brand, under one heading for all of
                // them.
                if (viewModel.vm_NFeNFCe.Pagamentos.Any(a => !string.IsNullOrEmpty(a.Bandeira)))
                {
                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, "***INFO PGTOS ELETRONICOS***", Estilo, AlinhamentoHorizontal.Centro) { Height = 3f });
                    foreach (var pag in ViewModel.vm_NFeNFCe.Pagamentos.Where(a => !string.IsNullOrEmpty(a.Bandeira)))
                    {
                        MainVerticalStack.Add(new CampoMultilinha(viewModel, string.Empty, pag.Bandeira.ToUpper(), Estilo, AlinhamentoHorizontal.Esquerda));

                        var line = new StringBuilder();

                        // Instalments, NSU and authorisation code are each added only when
                        // present. The amount is always last.
                        if (pag.Parcela > 0)
                        {
                            line.Append(string.Format("PARC:{0} ", pag.Parcela));
                        }

                        if (!string.IsNullOrEmpty(pag.Nsu))
                        {
                            // A value longer than 18 characters adds a line break after itself, so
                            // the next item moves to a new printed line.
                            line.Append("NSU:" + pag.Nsu + " " + (pag.Nsu.Length > 18 ? "\n" : string.Empty));
                        }

                        if (!string.IsNullOrEmpty(pag.CodigoAutorizacao))
                        {
                            line.Append("AUT:" + pag.CodigoAutorizacao + " " + (pag.CodigoAutorizacao.Length > 18 ? "\n" : string.Empty));
                        }

                        // With a 20-character NSU, authorisation "A1" and 50.00, the rows are
                        // "NSU:… " and "AUT:A1 R$:50.00", both right-aligned.
                        line.Append("R$:" + Formatador.FormatarCasaDecimal(pag.valorPagto, 2));

                        foreach (var l in line.ToString().Split('\n'))
                        {
                            MainVerticalStack.Add(new CampoMultilinha(viewModel, string.Empty, l, Estilo, AlinhamentoHorizontal.Direita));
                        }
                    }
                }
            }

            public override string Cabecalho => "Cálculo do Imposto";

            public override PosicaoBloco Posicao => PosicaoBloco.Topo;
        }

        #endregion Bloco Calculo de Imposto

        #region Bloco Dados Adicionais

        /// <summary>
        /// Bottom section: complementary, additional and fiscal texts when present, the QR code,
        /// the protocol line, a dashed rule and the footer.
        /// </summary>
        private class NFCe_BlocoDadosAdicionais : BlocoBase
        {
            /// <summary>
            /// Height of the QR row. The QR image is also drawn as a square of this size.
            /// </summary>
            public const float AlturaMinima = 25f;
            public const float InfComplementaresLarguraPorcentagem = 75f;

            public NFCe_BlocoDadosAdicionais(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base (viewModel, estilo, isPaintLoop, widhtFolha)
            {
                // Each text section is added only when its text is non-empty, and each is followed
                // by a blank spacer line.
                var infComplementaresTexto = ViewModel.vm_NFeNFCe.TextoComplementar();
                if (!string.IsNullOrEmpty(infComplementaresTexto))
                {
                    MainVerticalStack.Add(new CampoMultilinha(viewModel, "DADOS COMPLEMENTARES:", infComplementaresTexto, Estilo, AlinhamentoHorizontal.Esquerda) { IsConteudoNegrito = false });
                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
                }

                var infAdc = ViewModel.vm_NFeNFCe.TextoAdicional();
                if (!string.IsNullOrEmpty(infAdc))
                {
                    MainVerticalStack.Add(new CampoMultilinha(viewModel, "DADOS ADICIONAIS:", infAdc, Estilo, AlinhamentoHorizontal.Esquerda) { IsConteudoNegrito = false });
                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
                }

                var infAdcFisco = ViewModel.vm_NFeNFCe.TextoAdicionalFisco();
                if (!string.IsNullOrEmpty(infAdcFisco))
                {
                    MainVerticalStack.Add(new CampoMultilinha(viewModel, "DADOS FISCO:", infAdcFisco, Estilo, AlinhamentoHorizontal.Esquerda) { IsConteudoNegrito = false });
                    MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
                }

                MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
                MainVerticalStack.Add(new Campo(viewModel, string.Empty, "Consulta via leitor de QR Code", Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
                // The QR element receives the code text read from infNFeSupl and decides at draw
                // time whether to draw anything.
                MainVerticalStack.Add(new FlexibleLine(viewModel) { Height = AlturaMinima }.ComElemento(new NFCe_BlocoDadosAdicionais_QrCode(ViewModel, ViewModel.vm_NFeNFCe.UrlConsultaQrCode, Estilo)).ComLarguras(0));
                MainVerticalStack.Add(new Campo(viewModel, string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
                // When no protocol was read, ProtocoloComDtHr is unset, and this line shows only
                // the "PROTOCOLO: " label.
                MainVerticalStack.Add(new Campo(viewModel, string.Empty, "PROTOCOLO: " + ViewModel.vm_NFeNFCe.ProtocoloComDtHr, Estilo, AlinhamentoHorizontal.Centro) { Height = 3f, IsConteudoNegrito = false });
                MainVerticalStack.Add(new LinhaTracejada(viewModel, 1f));
                // The footer is built from the block's bounding box at construction time, shrunk
                // by 0.75 like the other elements.
                MainVerticalStack.Add(Utils.CreateRodape(viewModel, BoundingBox.InflatedRetangle(0.75f), Estilo.CriarFonteNegrito(6)));
            }

            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            public override string Cabecalho => "Dados adicionais";

            public override bool VisivelSomentePrimeiraPagina => false;

            public override void Draw(Gfx gfx)
            {
                base.Draw(gfx);
            }

            /// <summary>
            /// Draws the QR code image for the stored text. With an empty text it draws only what
            /// the base class draws.
            /// </summary>
            private class NFCe_BlocoDadosAdicionais_QrCode : ElementoBase
            {
                public string Code { get; private set; }

                public NFCe_BlocoDadosAdicionais_QrCode(DanfeViewModel viewModel, string code, Estilo estilo) : base(estilo, viewModel)
                {
                    Code = code;
                }

                public override void Draw(Gfx gfx)
                {
                    base.Draw(gfx);

                    var bb = BoundingBox.InflatedRetangle(0.75f);

                    // The QR image is built only for non-empty text. A QrCode with no Logo also
                    // draws nothing.
                    if (!string.IsNullOrEmpty(Code))
                    {
                        var qr = new QrCode(ViewModel, Code, Estilo, false);
                        if (qr.Logo != null)
                        {
                            // The image is a 25×25 square placed 20 units in from the left edge of
                            // the row, at its top.
                            var logoRetangulo = new RectangleF(bb.X + 20, bb.Y, AlturaMinima, AlturaMinima);
                            bb = bb.CutLeft(AlturaMinima);
                            gfx.ShowXObject(qr.Logo, logoRetangulo);
                        }
                    }
                }
            }
        }

        #endregion Bloco Dados Adicionais

        #region Bloco Tabela Produto

        /// <summary>
        /// Product table with a section header. Its rows are built once in the constructor and
        /// drawn under the header on each Draw call.
        /// </summary>
        private class NFCe_BlocoTabelaProdutosServicos : ElementoBase
        {
            public CabecalhoBloco CabecalhoBloco { get; private set; }

            public override Tabela Tabela { get; set; }

            /// <summary>
            /// The area below the header, which is where the table rows go.
            /// </summary>
            public RectangleF RetanguloTabela => BoundingBox.CutTop(CabecalhoBloco.Height);

            /// <summary>
            /// The table is complete once its current row index equals the number of products. An
            /// empty product list therefore counts as complete from the start.
            /// </summary>
            public override bool CompletamenteDesenhada => Tabela.LinhaAtual == ViewModel.vm_NFeNFCe.Produtos.Count;

            public NFCe_BlocoTabelaProdutosServicos(DanfeViewModel viewModel, Estilo estilo) : base(estilo, viewModel)
            {
                Tabela = new Tabela(viewModel, Estilo);

                // With a sale id the header shows it between asterisks and is centred. Without one
                // it is left-aligned.
                if (string.IsNullOrEmpty(ViewModel.vm_NFeNFCe.IDVenda))
                {
                    CabecalhoBloco = new CabecalhoBloco(viewModel, Estilo, "DETALHAMENTO DA VENDA", AlinhamentoHorizontal.Esquerda);
                }
                else
                {
                    CabecalhoBloco = new CabecalhoBloco(viewModel, Estilo, "DETALHAMENTO DA VENDA ***CV: " + ViewModel.vm_NFeNFCe.IDVenda + "***", AlinhamentoHorizontal.Centro);
                }

                // The description column's 0f width sets it apart from the fixed widths; the last
                // numeric argument groups the columns. Tabela handles both.
                Tabela.ComColuna(30f, AlinhamentoHorizontal.Centro, 0, false, "CÓDIGO ITEM")
                .ComColuna(0f, AlinhamentoHorizontal.Esquerda, 0, false, "DESCRIÇÃO ITEM(S)")
                .ComColuna(18f, AlinhamentoHorizontal.Centro, 1, false, "CEST")
                .ComColuna(18f, AlinhamentoHorizontal.Centro, 1, false, "NCM")
                .ComColuna(15f, AlinhamentoHorizontal.Direita, 1, false, "QTD")
                .ComColuna(9f, AlinhamentoHorizontal.Centro, 1, false, "UN")
                .ComColuna(19f, AlinhamentoHorizontal.Direita, 1, false, "VL UNIT")
                .ComColuna(21f, AlinhamentoHorizontal.Direita, 1, false, "VL TOTAL");

                // The two meter columns are added only when the view model asks for them. Every
                // row must then supply ten cells instead of eight.
                if (ViewModel.IsShowEncerrante)
                {
                    Tabela.ComColuna(50f, AlinhamentoHorizontal.Direita, 2, false, "E. INICIAL")
                    .ComColuna(50f, AlinhamentoHorizontal.Direita, 2, false, "E. FINAL");
                }

                foreach (var produto in ViewModel.vm_NFeNFCe.Produtos)
                {
                    if (ViewModel.IsShowEncerrante)
                    {
                        // Descriptions are cut by ToSubstringDelimiter(0, 35). Quantity and unit
                        // price use three decimals, the total two.
                        Tabela.AdicionarLinha(
                                            new List<string>()
                                            {
                                            produto.Codigo,
                                            produto.DescricaoCompleta.ToSubstringDelimiter(0, 35),
                                            produto.Cest,
                                            produto.Ncm,
                                            Formatador.FormatarCasaDecimal(produto.Quantidade, 3),
                                            produto.Unidade,
                                            Formatador.FormatarCasaDecimal(produto.ValorUnitario, 3),
                                            Formatador.FormatarCasaDecimal(produto.ValorTotal, 2),
                                            produto.EncInicial <= 0 ? string.Empty : Formatador.FormatarCasaDecimal(produto.EncInicial, 2),
                                            produto.EncInicial <= 0 ? string.Empty : Formatador.FormatarCasaDecimal(produto.EncFinal, 2)
                                            });
                    }
                    else
                    {
                        Tabela.AdicionarLinha(
                                            new List<string>()
                                            {
                                            produto.Codigo,
                                            produto.DescricaoCompleta.ToSubstringDelimiter(0, 35),
                                            produto.Cest,
                                            produto.Ncm,
                                            Formatador.FormatarCasaDecimal(produto.Quantidade, 3),
                                            produto.Unidade,
                                            Formatador.FormatarCasaDecimal(produto.ValorUnitario, 3),
                                            Formatador.FormatarCasaDecimal(produto.ValorTotal, 2),
                                            });
                    }
                }

                // Column widths are adjusted only after every row has been added, so they can
                // account for all row contents.
                Tabela.AjustarLarguraColunas();
            }

            /// <summary>
            /// The table is positioned and sized below the header area before drawing, and the
            /// header is drawn afterwards at the block's top-left across its full width.
            /// </summary>
            public override void Draw(Gfx gfx)
            {
                base.Draw(gfx);

                // Location and size are set again on every Draw, because the bounding box can
                // change between calls.
                Tabela.SetPosition(RetanguloTabela.Location);
                Tabela.SetSize(RetanguloTabela.Size);
                Tabela.Draw(gfx);

                // Drawn after the table, so the header sits on top of anything the table paints in
                // that area.
                CabecalhoBloco.SetPosition(X, Y);
                CabecalhoBloco.Width = Width;
                CabecalhoBloco.Draw(gfx);
            }
        }

        #endregion Bloco Tabela Produto
    }
}
