/*
 * Issues, batches and cancels NFS-e service invoices for receivable bills (T003_Titulos), and
 * writes a PDF DANFE for every invoice record linked to a bill. Single issues and cancellations
 * are posted as JSON to a REST gateway with the company's NFS-e user and password. Batches go by
 * SOAP with the company's X509 certificate. Each request is built as an object, serialized, signed
 * and checked against the NFS-e schema. Each reply is stored compressed in a new T017 record that
 * is linked to the bill through R015. The company counter C014_UltimoNumeroNFSe supplies RPS
 * numbers, and DANFE generation must follow a send because it reads the stored XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.FrameworkAdmin;
using FenteDex.Admin.FrameworkAdmin.Library;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.DFe.NFS;
using XmlHandler = FenteDex.Framework.InfraStandard.Commons.XmlHandler;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.Infra.Helpers;
using Strings = FenteDex.Framework.Infra.Extensions.Strings;

namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    /// <summary>
    /// The class keeps no instance state. Everything it changes lives on the entities passed in
    /// (bill links, company counter) and in the PDF files it writes, so the caller must persist
    /// those entities afterwards.
    /// </summary>
    public class NFSAdmin
    {
        public static String CONST_NameNFSe = "NFSe";
        /// <summary>
        /// Sent as CodigoPais both in the taker's address and in the service block.
        /// </summary>
        private const String CONST_FENTEDEX_PAIS_IBGE = "1058";

        /// <summary>
        /// Runs the full single-bill flow (issue if needed, then DANFE) and returns the paths of
        /// the PDFs written. The list is empty if the bill ends up with no linked invoice records.
        /// </summary>
        public List<String> GeraAnexosPDF(T003_Titulos t003, C014_Empresa emp)
        {
            var anexos = new List<String>();
            this.Gerar(t003, emp, anexos);
            return anexos;
        }

        /// <summary>
        /// sPathDir is not read here. The bills are filtered before the batch send, but the DANFE
        /// loop runs over the full input list. Bills left out of the batch only produce PDFs for
        /// invoices they were already linked to.
        /// </summary>
        public List<String> GerarLote(List<T003_Titulos> t003, C014_Empresa emp, int iNumeroLote, String sPathDir = "")
        {
            var anexos = new List<String>();

            // LOTE
            var titulos = t003.Where(w => !String.IsNullOrEmpty(w.T003_NossoNumero) && (w.T003_DataProcessamento != null)).ToList();
            // Only bills that have a NossoNumero and a DataProcessamento go into the batch. The
            // batch must finish first, because GeraDanfe reads the R015 links that this call adds.
            this.EnvioNFSeLoteRps(titulos, emp, iNumeroLote, anexos);

            // GERARA DANF-E COM ANEXOS
            foreach (var titulo in t003)
                this.GeraDanfe(titulo, emp, anexos);
            return anexos;
        }

        /// <summary>
        /// Cancels every linked invoice that is not yet flagged cancelled. Each cancellation adds
        /// another link to the same bill.
        /// </summary>
        public void Cancelar(T003_Titulos t003, C014_Empresa emp)
        {
            // ToList takes a snapshot, so the links that CancelarNFSe adds while the loop runs are
            // not enumerated.
            var titulosEnviados = t003.R015_T003xT017.Where(a => a.T017_NotaFiscalServicoEletronica.T017_IsCancelada == false).ToList();
            foreach (var titulo in titulosEnviados)
            {
                this.CancelarNFSe(t003, titulo.T017_NotaFiscalServicoEletronica, emp);
            }
        }

        /// <summary>
        /// The result keeps the {service} placeholder. Callers replace it with "gerar" or
        /// "cancelar", giving for example "&lt;base&gt;/nfe/gerar/go/rioverde".
        /// </summary>
        private String UrlWebService
        {
            get
            {
                String url = "https://api.nfse-gateway.example/nfe/{service}/{ambiente}{uf}/{cidade}";
                // The base address comes from application settings. {ambiente} is removed, so the
                // UF segment follows "nfe/{service}/" directly.
                url = url.Replace("https://api.nfse-gateway.example", Properties.Settings.Default.Url_NFSeGateway);
                url = url.Replace("{ambiente}", String.Empty);
                url = url.Replace("{uf}", "go");
                url = url.Replace("{cidade}", "rioverde");

                return url;
            }
        }

        #region PRIVATES METHODS

        /// <summary>
        /// A bill that already has a non-cancelled invoice is not sent again and only gets its
        /// DANFE. Otherwise, billing-collection data must exist, meaning a NossoNumero and a bank
        /// processing date, or an NFSeException stops the send.
        /// </summary>
        private void Gerar(T003_Titulos t003, C014_Empresa emp, List<String> anexos = null)
        {
            var cliente = TitulosAdmin.Get_ClientePadrao(t003);

            // Any live invoice counts here. Once the only invoice is cancelled, the bill can be
            // issued again.
            if (t003.R015_T003xT017.Any(a => a.T017_NotaFiscalServicoEletronica.T017_IsCancelada == false))
                Console.Write("Nada faz! Somente geração de DANFE!");
            else
            {
                // VALIDA COBRANÇA
                if (String.IsNullOrEmpty(t003.T003_NossoNumero))
                    throw new NFSeException("Arquivo Remessa nao existente! Gerar Boleto e enviar o arquivo remessa ao banco!");
                // The NossoNumero check throws first, so a bill missing both fields reports only
                // the first problem.
                if (t003.T003_DataProcessamento == null)
                    throw new NFSeException("Arquivo Remessa tem que ser processado pelo Banco!");

                // VALIDA FATURAMENTO
                if (t003.T018_Faturamento == null)
                    this.EnvioNFSe(new List<T003_Titulos> { t003 }, cliente, emp, t003.T003_ValorDocumento, t003.T003_DataHora_Movimento);
                else if (t003.T018_Faturamento != null)
                {
                    // With a billing record, one invoice is sent for the billing and linked to
                    // every bill of that billing, not only to the bill passed in.
                    var faturamento = t003.T018_Faturamento;
                    // Only labour, other extras and the discount count. For example, 300.00 +
                    // 50.00 - 20.00 gives 330.00, and equipment value is left out.
                    var valorDocumento = faturamento.T018_ValorAdicionalMaoObra + faturamento.T018_ValorAdicionalOutras - faturamento.T018_ValorDesconto;
                    // A zero or negative total sends nothing. The DANFE step below still runs for
                    // any invoices already linked.
                    if (valorDocumento > 0.00M)
                        this.EnvioNFSe(faturamento.T003_Titulos.ToList(), cliente, emp, valorDocumento, t003.T003_DataHora_Movimento);
                }
            }
            // Runs for every bill in this flow, including those that skipped the send, so earlier
            // invoices get a new PDF each time.
            this.GeraDanfe(t003, emp, anexos);
        }

        /// <summary>
        /// Writes one PDF per R015 link, cancelled records included. The PDF is built from the
        /// stored compressed XML and enriched with issuer and taker data from the database
        /// entities.
        /// </summary>
        private void GeraDanfe(T003_Titulos t003, C014_Empresa emp, List<String> anexos = null)
        {
            foreach (var titulo in t003.R015_T003xT017)
            {
                // CNPJ CLIENTE + DATA ATUAL + HORA-MINUTO-SEGUNDO + NUMERO NF
                var cliente = TitulosAdmin.Get_ClientePadrao(t003);
                // The name is the taker's cleaned CPF/CNPJ, the current time as ddMMyyHHmmss, and
                // the invoice number. Two runs in the same second for the same invoice produce the
                // same name, and the later file overwrites the earlier one.
                var nome = String.Format("{0}_{1}_{2}", cliente.C003_CNPJ_CPF.RemoveIlegalChars(), System.DateTime.Now.ToString("ddMMyyHHmmss"), titulo.T017_NotaFiscalServicoEletronica.T017_NumeroNF);

                //Monta a danfe
                var model = DanfeViewModelCreator.CriarDeStringXml(ZipFile.Decompress_FileToDB(titulo.T017_NotaFiscalServicoEletronica.T017_XmlZip), Orientacao.Retrato, true, Documento.NFSe);
                // Overwrites the issuer block and the complementary information in the model
                // before rendering, so those come from the entities and not from the XML.
                this.GeraDanfe_LoadDataBase(model, emp, t003);

                using (var danfe = new Danfe(model))
                using (var file = new MemoryStream())
                {
                    // The logo is optional. Without it, the DANFE is rendered without an image.
                    if (emp.C014_Logo != null)
                        danfe.AdicionarLogoImagem(new MemoryStream(emp.C014_Logo));

                    danfe.Gerar();
                    danfe.Salvar(file);

                    // Resetting Position has no effect on ToArray, which copies the whole buffer
                    // regardless of position.
                    file.Position = 0;
                    byte[] Bytes = file.ToArray();
                    if (Bytes != null)
                    {
                        // The path is added to anexos before the write. If WriteAllBytes throws,
                        // the caller's list already holds that path.
                        var path = Path.Combine(TitulosAdmin.Get_Path(TitulosAdmin.EnumPath.nfse, true), "PDF_NFSe_" + nome + ".pdf");

                        if (anexos != null)
                            anexos.Add(path);
                        File.WriteAllBytes(path, Bytes);
                    }
                }
            }
        }

        /// <summary>
        /// Builds and signs one RPS, validates it, posts it to the gateway, then stores the request
        /// and reply together as the invoice XML. Errors in the reply surface as NFSeException from
        /// the post call. The method returns true or throws.
        /// </summary>
        private Boolean EnvioNFSe(List<T003_Titulos> t003, C003_EntidadesDeRelacionamentos cliente, C014_Empresa emp, decimal valorDocumento, DateTime DataMov)
        {
            var reqestXml = this.MakeXml_EnvioGerarNfse(cliente, emp, valorDocumento, DataMov);
            XmlHandler.Validate(reqestXml, XmlTools.GetXmlSchemaSet("nfse_v2_03_2016", Documento.NFSe));
            var response = this.WS_NFSeGerarEnvio_Post(reqestXml, emp.C014_Usuario_NFSe, emp.C014_Senha_NFSe);
            // Only the first CompNfse in the reply is used, since a single RPS is sent.
            var respInf = response.ListaNfse.CompNfse.FirstOrDefault().Nfse.InfNfse;

            // The signed request is serialized with a namespace, while NFSe_GerarNfseEnvio has
            // none, so the namespace is removed before deserializing it back.
            reqestXml = XmlHandler.RemoveAllNamespaces(reqestXml);
            var xmlContent = new NFSe_Root1
            {
                GerarNfseEnvio = (NFSe_GerarNfseEnvio)XmlHandler.UnSerializer(reqestXml, typeof(NFSe_GerarNfseEnvio)),
                GerarNfseResposta = response,
            };
            // An empty namespace is passed here, unlike the signed requests, which use the NFS-e
            // schema namespace.
            var xmlRetorno = XmlHandler.DoSerializer(xmlContent, String.Empty);

            // DataEmissao and Numero are parsed with the current culture. A value that does not
            // parse throws after the gateway has already issued the invoice.
            var dataGeracao = DateTime.Parse(respInf.DataEmissao);
            var _nota = new T017_NotaFiscalServicoEletronica
            {
                T017_Protocolo = respInf.Id,
                T017_DataEnvio = dataGeracao,
                T017_CodigoVerificacao = respInf.CodigoVerificacao,
                T017_NumeroNF = Int32.Parse(respInf.Numero),
                T017_Serie = emp.C014_SerieNF,
                T017_XmlZip = ZipFile.Compress_FileToDB(xmlRetorno),
            };

            // All bills of a billing share one T017 instance through separate R015 links.
            foreach (var titulo in t003)
                titulo.R015_T003xT017.Add(new R015_T003xT017() { T017_NotaFiscalServicoEletronica = _nota });
            // The counter is set to the number the service returned, not incremented. The next RPS
            // is then that number + 1.
            emp.C014_UltimoNumeroNFSe = _nota.T017_NumeroNF;

            return true;
        }

        /// <summary>
        /// Signs each RPS and then the batch, posts it synchronously by SOAP, and maps every
        /// returned invoice back to its bill by RPS number. MakeXml_EnvioLoteRps leaves the counter
        /// unchanged, so the index arithmetic below sees the same starting value the RPS numbers
        /// were built from.
        /// </summary>
        private Boolean EnvioNFSeLoteRps(List<T003_Titulos> t003, C014_Empresa emp, Int32 iNumeroLote, List<String> anexos = null)
        {
            var cert = new Certificado();

            // ASSINAMENTO XMLS
            var reqestXml = this.MakeXml_EnvioLoteRps(t003, emp, iNumeroLote);
            XmlHandler.Validate(reqestXml, XmlTools.GetXmlSchemaSet("nfse_v2_03_2016", Documento.NFSe));

            // Endpoint, SOAP action and target namespace for the synchronous batch call. UF is the
            // state of the first address of the company's entity.
            var dadosServico = new ServicoSefaz
            {
                Modelo = String.Empty,
                Ambiente = 1,
                url = emp.C014_WS_NFSe,
                Versao = "2.03",
                UF = emp.C003_EntidadesDeRelacionamentos.R001_Enderecos_EntidadesDeRelacimentos.First().C002_Enderecos.C001_Municipios.S001_Sigla,

                Servico = "EnviarLoteRpsSincrono",
                TargetNS = "http://tempuri.org/",
                SoapAction = String.Format("http://tempuri.org/IServiceNfse/{0}", "EnviarLoteRpsSincrono"),
            };

            // The certificate is loaded from the stored bytes and password on every batch send.
            var response = this.WS_NFSeEnviarLoteRps(reqestXml, dadosServico, cert.GetCertificate(emp.C014_Certificado, emp.C014_CertificadoSenha), syncrequest: true);

            // Each invoice goes on the bill of its RPS (numbered from the counter on, in list order),
            // stored with the response holding it alone, as GeraDanfe reads it. The counter then
            // moves past the batch, as after a single send.
            foreach (var comp in response.ListaNfse.CompNfse)
            {
                var respInf = comp.Nfse.InfNfse;
                var xmlRetorno = XmlHandler.DoSerializer(new NFSe_Root1 { EnviarLoteRpsSincronoResposta = new NFSe_EnviarLoteRpsSincronoResposta { ListaNfse = new NFSe_tcListaNfse { CompNfse = new List<NFSe_tcCompNfse> { comp } } } }, String.Empty);
                // Example: with the counter at 100 and three bills, the RPS numbers are 101, 102
                // and 103. A returned RPS 102 gives 102 - 100 - 1 = 1, which is the second bill in
                // list order.
                var titulo = t003[Int32.Parse(respInf.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero) - emp.C014_UltimoNumeroNFSe - 1];
                titulo.R015_T003xT017.Add(new R015_T003xT017() { T017_NotaFiscalServicoEletronica = new T017_NotaFiscalServicoEletronica
                {
                    T017_Protocolo = respInf.Id,
                    T017_DataEnvio = DateTime.Parse(respInf.DataEmissao),
                    T017_CodigoVerificacao = respInf.CodigoVerificacao,
                    T017_NumeroNF = Int32.Parse(respInf.Numero),
                    T017_Serie = emp.C014_SerieNF,
                    T017_XmlZip = ZipFile.Compress_FileToDB(xmlRetorno),
                } });
            }
            // Example: 100 + 3 = 103, so the next RPS starts at 104.
            emp.C014_UltimoNumeroNFSe += t003.Count;

            return true;
        }

        /// <summary>
        /// Builds and signs a cancellation for t017 with reason ErroNaEmissao, validates it, posts
        /// it, and stores the request and reply as a new cancelled record. The guard only checks
        /// that the bill has at least one link, not that t017 is among them.
        /// </summary>
        private Boolean CancelarNFSe(T003_Titulos t003, T017_NotaFiscalServicoEletronica t017, C014_Empresa emp)
        {
            if (!t003.R015_T003xT017.Any())
                throw new NFSeException("Não existe NFSe Autorizada, para seu devido Cancelamento!");

            // GERA XML INICIAL + ASSINAR
            var reqestXml = MakeXml_CancelarNfse(t003, t017, emp, TiposSimples.EnumTsCodigoCancelamentoNfse.ErroNaEmissao);
            // Schema validation runs before any network call, so an invalid request never reaches
            // the gateway.
            XmlHandler.Validate(reqestXml, XmlTools.GetXmlSchemaSet("nfse_v2_03_2016", Documento.NFSe));

            // Gateway errors throw NFSeException before any entity is changed.
            var response = this.WS_NFSeCancelar(reqestXml, emp.C014_Usuario_NFSe, emp.C014_Senha_NFSe);

            // GERA O ARQUIVO FINAL DE CANCELAMENTO
            // As for the issue: the request's classes carry no namespace, so it is stripped before deserializing.
            reqestXml = XmlHandler.RemoveAllNamespaces(reqestXml);
            var xmlContent = new NFSe_Root
            {
                CancelarNfseEnvio = (NFSe_CancelarNfseEnvio)XmlHandler.UnSerializer(reqestXml, typeof(NFSe_CancelarNfseEnvio)),
                CancelarNfseResposta = response,
            };
            // The combined request and reply are serialized in the NFS-e schema namespace.
            // Protocol and date come from the cancellation confirmation, and the number comes from
            // the request.
            var xmlRetorno = XmlHandler.DoSerializer(xmlContent, "http://www.nfse-gateway.example/files/nfse.xsd");

            // ARQUIVO ZIP DO XML TRANSMITIDO
            var _nota = new T017_NotaFiscalServicoEletronica
            {
                T017_Protocolo = xmlContent.CancelarNfseResposta.RetCancelamento.NfseCancelamento.Confirmacao.Id,
                T017_DataEnvio = DateTime.Parse(xmlContent.CancelarNfseResposta.RetCancelamento.NfseCancelamento.Confirmacao.DataHora),
                T017_CodigoVerificacao = String.Empty,
                T017_NumeroNF = Int32.Parse(xmlContent.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero),
                T017_Serie = emp.C014_SerieNF,
                T017_XmlZip = ZipFile.Compress_FileToDB(xmlRetorno),
                T017_IsCancelada = true,
            };

            // The cancellation is stored as a new invoice record flagged cancelled and linked to
            // the bill. The original record is flagged cancelled as well.
            t017.T017_IsCancelada = true;
            // Both changes happen only after a successful reply, so a failed cancellation leaves
            // the original record live.
            t003.R015_T003xT017.Add(new R015_T003xT017() { T017_NotaFiscalServicoEletronica = _nota });
            return true;
        }

        /// <summary>
        /// Posts the signed XML, with the credentials, as JSON to the "cancelar" service. A reply
        /// that carries ListaMensagemRetorno is turned into an NFSeException; otherwise the reply
        /// is returned as is.
        /// </summary>
        public NFSe_CancelarNfseResposta WS_NFSeCancelar(String xmlrequest, String usuario, String senha)
        {
            // Monta o JSON
            var xml = new JsonSend() { xml = xmlrequest, usuario = usuario, senha = senha };
            // The empty second argument is passed through unchanged to RestHelperTechAdm.
            var response = RestHelperTechAdm.PostResponse<NFSe_CancelarNfseResposta>(this.UrlWebService.Replace("{service}", "cancelar"), String.Empty, xml);

            if (response.ListaMensagemRetorno != null)
                throw new NFSeException(String.Format("Erro ao cancelar: {0}", response.ListaMensagemRetorno.MensagemRetorno));
            return response;
        }

        /// <summary>
        /// Same JSON envelope as the cancellation, sent to the "gerar" service. Any returned
        /// message list becomes one NFSeException whose text holds each Mensagem on its own line.
        /// </summary>
        public NFSe_GerarNfseResposta WS_NFSeGerarEnvio_Post(String xmlrequest, String usuario, String senha)
        {
            // Monta o JSON
            var xml = new JsonSend() { xml = xmlrequest, usuario = usuario, senha = senha };
            var response = RestHelperTechAdm.PostResponse<NFSe_GerarNfseResposta>(this.UrlWebService.Replace("{service}", "gerar"), String.Empty, xml);

            if (response.ListaMensagemRetorno != null)
            {
                var sbErro = new StringBuilder();
                foreach (var item in response.ListaMensagemRetorno.MensagemRetorno)
                    sbErro.AppendLine(item.Mensagem);

                throw new NFSeException(String.Format("Erro ao enviar:\n {0}", sbErro));
            }
            return response;
        }

        /// <summary>
        /// Wraps the signed batch in an enviNFe element and posts it by SOAP. Messages at item
        /// level or batch level are collected into a single NFSeException. Messages at item level
        /// carry code, text and suggested correction; messages at batch level carry the RPS number.
        /// </summary>
        private NFSe_EnviarLoteRpsSincronoResposta WS_NFSeEnviarLoteRps(String xmlrequest, ServicoSefaz servicedata, X509Certificate2 certificate, Boolean syncrequest)
        {
            try
            {
                //Cria xml
                XNamespace xnamespace = NamespacesDFe.GetNamespaceX(Documento.NFSe);
                // idLote is the current time as yyyyMMddhhmmss followed by "1". The "hh" format is
                // the 12-hour clock. indSinc is "1" for a synchronous request.
                var xml = new XElement(XName.Get("enviNFe", NamespacesDFe.GetNamespace(Documento.NFSe)),
                                        new XAttribute("versao", servicedata.Versao),
                                            new XElement(xnamespace + "idLote", DateTime.Now.ToString("yyyyMMddhhmmss") + "1"),
                                            new XElement(xnamespace + "indSinc", (syncrequest ? "1" : "0")),
                                            XElement.Parse(xmlrequest));
                // The payload goes inside nfeDadosMsg in the service's target namespace, and is
                // serialized without formatting.
                var requestxml = new XElement(XName.Get("nfeDadosMsg", servicedata.TargetNS), xml);

                var response = this.PostRequest<NFSe_EnviarLoteRpsSincronoResposta>(requestxml.ToString(SaveOptions.DisableFormatting), certificate, servicedata);
                // Either list alone is enough to throw. The message then lists all entries from
                // both lists.
                if ((response.ListaMensagemRetorno != null) || (response.ListaMensagemRetornoLote != null))
                {
                    var sbErro = new StringBuilder();
                    if (response.ListaMensagemRetorno != null)
                    {
                        foreach (var erro in response.ListaMensagemRetorno.MensagemRetorno)
                        {
                            sbErro.AppendLine("'Item' " + erro.Codigo + " - " + erro.Mensagem + " [Correção: " + erro.Correcao + "]");
                            sbErro.AppendLine();
                        }
                    }
                    if (response.ListaMensagemRetornoLote != null)
                    {
                        foreach (var erro in response.ListaMensagemRetornoLote.MensagemRetorno)
                        {
                            sbErro.AppendLine("'Lote [Nº" + erro.IdentificacaoRps.Numero + "]' " + erro.Codigo + " - " + erro.Mensagem);
                            sbErro.AppendLine();
                        }
                    }
                    throw new NFSeException(sbErro.ToString());
                }

                return response;
            }
            catch (InvalidCastException exception)
            {
                // Network and SOAP faults are rethrown as InvalidCastException with the original
                // message, so callers catch that single type. NFSeException passes through
                // untouched.
                throw new InvalidCastException(exception.Message);
            }
            catch (WebException ex)
            {
                throw new InvalidCastException(ex.Message, ex.InnerException);
            }
            catch (System.Web.Services.Protocols.SoapException error)
            {
                throw new InvalidCastException(error.Message, error.InnerException);
            }
        }

        /// <summary>
        /// Posts the SOAP body and turns the reply into T. An empty reply returns default(T), which
        /// is null for the response classes used here. A deserialization failure
        /// (InvalidOperationException) is rethrown as WrongTypeResponseSefaz, carrying the request
        /// and the raw reply.
        /// </summary>
        private T PostRequest<T>(String requestbody, X509Certificate2 certificate, ServicoSefaz servicedata)
        {
            var xmlretorno = SOAPHelper.PostSoapRequest(requestbody, certificate, servicedata.url, servicedata.SoapAction, servicedata.TargetNS);
            if (!String.IsNullOrEmpty(xmlretorno))
            {
                try
                {
                    var doc = XElement.Parse(xmlretorno);
                    // The response element is looked up by the XML root name of T in any namespace,
                    // and its namespaces are stripped, as for the gateway's other replies, since the
                    // response classes carry none. If it is missing, the error below is thrown.
                    var element = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == typeof(T).GetCustomAttribute<XmlRootAttribute>().ElementName);
                    if (element == null)
                        throw new InvalidCastException("Não foi retornado uma resposta da SEFAZ...");

                    var xmlRetornaTratado = XmlHandler.RemoveAllNamespaces(element.ToString());

                    var retorno = (T)XmlHandler.UnSerializer(xmlRetornaTratado, typeof(T));

                    var objectreturn = retorno;
                    // Response types that declare an XmlRetorno property get the raw element XML
                    // with its namespaces intact. Types without that property are returned
                    // unchanged.
                    if (objectreturn.GetType().GetProperties().Any(p => p.Name == "XmlRetorno"))
                        objectreturn.GetType().GetProperty("XmlRetorno").SetValue(objectreturn, element.ToString());

                    return objectreturn;
                }
                catch (InvalidOperationException ex)
                {
                    throw new WrongTypeResponseSefaz(requestbody, xmlretorno, ex);
                }
            }
            // Reached only when the SOAP helper returns null or an empty string.
            return default(T);
        }
        #endregion

        #region MAKE REQUEST TO WEBSERVICE

        /// <summary>
        /// The taker is looked up but not used in the request. The cancellation code is the integer
        /// value of the enum member passed in.
        /// </summary>
        private String MakeXml_CancelarNfse(T003_Titulos t003, T017_NotaFiscalServicoEletronica t017, C014_Empresa emp, TiposSimples.EnumTsCodigoCancelamentoNfse codigoCancelamento)
        {
            // The cancellation identifies the invoice using the issuer's municipality code and the
            // issuer's CNPJ or CPF.
            var cliente = TitulosAdmin.Get_ClientePadrao(t003);
            var endereco = TitulosAdmin.Get_EnderecoPadrao(emp.C003_EntidadesDeRelacionamentos);

            var request = new NFSe_CancelarNfseEnvio
            {
                Pedido = new NFSe_tcPedidoCancelamento
                {
                    InfPedidoCancelamento = new NFSe_tcInfPedidoCancelamento
                    {
                        CodigoCancelamento = ((Int32)codigoCancelamento).ToString(),
                        IdentificacaoNfse = new NFSe_tcIdentificacaoNfse
                        {
                            Numero = t017.T017_NumeroNF.ToString(),
                            CodigoMunicpio = endereco.C001_Municipios.C001_IBGE.ToString(),
                            CpfCnpj = new NFSe_tcCpfCnpj
                            {
                                Cnpj = (emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF.KindOfDocument() == Strings.CPFCNPJ.CNPJ) ? emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF.RemoveIlegalChars() : null,
                                Cpf = (emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF.KindOfDocument() == Strings.CPFCNPJ.CPF) ? emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF.RemoveIlegalChars() : null,
                            },
                        },
                    },
                },
            };

            // The signature covers InfPedidoCancelamento inside Pedido. Changing any field after
            // this line would invalidate it.
            var xmlAssinar = XmlHandler.DoSerializer(request, "http://www.nfse-gateway.example/files/nfse.xsd");
            return XmlTools.Sign(xmlAssinar, emp.C014_Certificado, emp.C014_CertificadoSenha, "InfPedidoCancelamento", "Pedido");
        }

        /// <summary>
        /// MONTA EM FORMATO XML UM ARQUIVO DE GERAÇÃO DO CONTAS A RECEBER
        /// </summary>
        private String MakeXml_EnvioGerarNfse(C003_EntidadesDeRelacionamentos c003, C014_Empresa emp, decimal valorDocumento, DateTime DataMov)
        {
            // The RPS takes its number and Id from the current counter (counter + 1), and the
            // counter is not changed here. EnvioNFSe updates it after the reply.
            var request = new NFSe_GerarNfseEnvio
            {
                Rps = this.MakeXml_RPS(c003, emp, valorDocumento, DataMov),
            };

            var xmlAssinar = XmlHandler.DoSerializer(request, "http://www.nfse-gateway.example/files/nfse.xsd");
            return XmlTools.Sign(xmlAssinar, emp.C014_Certificado, emp.C014_CertificadoSenha, "InfDeclaracaoPrestacaoServico", "Rps");
        }

        /// <summary>
        /// Builds one RPS per bill in the given order, signing each alone, then wraps them in a
        /// signed LoteRps. The counter is moved forward while building so every RPS gets the next
        /// number, then restored, leaving the real update to EnvioNFSeLoteRps.
        /// </summary>
        private String MakeXml_EnvioLoteRps(IEnumerable<T003_Titulos> t003, C014_Empresa emp, Int32 iNumeroLote)
        {
            var cert = new Certificado();

            // Saved so that the restore below undoes the increments even though MakeXml_RPS reads
            // the live field.
            var ultimoNumeroNFSe = emp.C014_UltimoNumeroNFSe;
            // NUMERO DE RPS CONFORME O PARAMETRO DE NOTAS POR LOTE
            var recibos = new NFSe_tcLoteRpsLst
            {
                Rps = new List<NFSe_tcDeclaracaoPrestacaoServico>(),
            };

            // PARA CADA TITULO DO LOTE
            foreach (var titulo in t003)
            {
                // RECUPERAR CLIENTE
                var cliente = TitulosAdmin.Get_ClientePadrao(titulo);

                // CRIA O XML PARA O RPS SELECIONADO
                // ATENÇÃO PARA QUE OS RPS DO LOTE SEJAM ASSINADOS INDIVIDUALMENTE COMO RPS. 
                // é PRECISO SERIALIZAR PARA XML, ASSINAR E DESSERIALIZAR PARA REFAZER O OBJETO.
                var itemRPS = new NFSe_tcLoteRpsLst
                {
                    Rps = new List<NFSe_tcDeclaracaoPrestacaoServico>() { this.MakeXml_RPS(cliente, emp, titulo.T003_ValorDocumento, titulo.T003_DataHora_Movimento, IsLote: true) },
                };

                // Each RPS is serialized, signed on its own and deserialized back into an object,
                // so every RPS keeps its individual signature inside the batch. It is signed in the
                // batch's namespace, so the signature still holds there. The whole batch is then
                // signed again as LoteRps.
                var xmlAssinar = XmlHandler.DoSerializer(itemRPS, "http://www.nfse-gateway.example/files/nfse.xsd");
                var xmlassinado = XmlTools.Sign(xmlAssinar, emp.C014_Certificado, emp.C014_CertificadoSenha, "InfDeclaracaoPrestacaoServico", "Rps");
                var xmlRecibo = (NFSe_tcLoteRpsLst)new XmlSerializer(typeof(NFSe_tcLoteRpsLst), "http://www.nfse-gateway.example/files/nfse.xsd").Deserialize(new StringReader(xmlassinado));

                // Example: a counter of 100 gives the first RPS 101 and the Id R101, then becomes
                // 101 so the next RPS is 102.
                emp.C014_UltimoNumeroNFSe++;
                // ADICIONA NA LISTA QUE SERA ENVIADA
                foreach (var rps in xmlRecibo.Rps)
                    recibos.Rps.Add(rps);
            }

            // The restore is skipped if anything above throws, which leaves the counter moved
            // forward.
            emp.C014_UltimoNumeroNFSe = ultimoNumeroNFSe;
            // CRIA O OBJETO FINAL
            var request = new NFSe_EnviarLoteRpsSincronoEnvio
            {
                LoteRps = new NFSe_tcLoteRps
                {
                    CpfCnpj = new NFSe_tcCpfCnpj
                    {
                        Cnpj = emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF.RemoveIlegalChars(),
                    },
                    InscricaoMunicipal = emp.C014_IM.RemoveIlegalChars(),
                    NumeroLote = iNumeroLote.ToString(),
                    QuantidadeRps = recibos.Rps.Count.ToString(),
                    ListaRps = recibos,
                    Id = String.Format("L{0}", iNumeroLote),
                    versao = "2.03",
                },
            };

            // The batch Id is "L" plus the batch number, for example "L7". Only the Cnpj field is
            // filled with the issuer's cleaned document. QuantidadeRps equals the number of RPS
            // collected.
            var xmlLoteAssinar = XmlHandler.DoSerializer(request, "http://www.nfse-gateway.example/files/nfse.xsd");
            return XmlTools.Sign(xmlLoteAssinar, emp.C014_Certificado, emp.C014_CertificadoSenha, "LoteRps", "EnviarLoteRpsSincronoEnvio");
        }

        /// <summary>
        /// Fills the DANFE model with issuer contact and address data from the company entity, plus
        /// the taker's IE and email. It then writes the complementary text: competence month, the
        /// chart-of-accounts reference, and either the products sold or the kind of service billed.
        /// </summary>
        private void GeraDanfe_LoadDataBase(DanfeViewModel model, C014_Empresa emp, T003_Titulos t003)
        {
            using (var ctx = new DBModel_TechAdmin())
            {
                var cliente = TitulosAdmin.Get_ClientePadrao(t003);
                var empEndereco = TitulosAdmin.Get_EnderecoPadrao(emp.C003_EntidadesDeRelacionamentos);

                model.Vm_NFSe.Emitente.RazaoSocial = emp.C003_EntidadesDeRelacionamentos.C003_RazaoSocial;
                model.Vm_NFSe.Emitente.NomeFantasia = emp.C003_EntidadesDeRelacionamentos.C003_Nome;
                model.Vm_NFSe.Emitente.Telefone = emp.C003_EntidadesDeRelacionamentos.C003_Telefone1;
                model.Vm_NFSe.Emitente.Email = emp.C003_EntidadesDeRelacionamentos.C003_EMail;

                model.Vm_NFSe.Emitente.CodigoMunicipio = empEndereco.C001_Municipios.C001_IBGE.ToString();
                model.Vm_NFSe.Emitente.Municipio = empEndereco.C001_Municipios.C001_Nome;
                model.Vm_NFSe.Emitente.EnderecoUf = empEndereco.C001_Municipios.S001_Sigla;
                model.Vm_NFSe.Emitente.EnderecoCep = empEndereco.C001_Municipios.C001_CEP;
                model.Vm_NFSe.Emitente.EnderecoLogadrouro = empEndereco.C002_Logradouro;
                model.Vm_NFSe.Emitente.EnderecoBairro = empEndereco.C002_Bairro;
                model.Vm_NFSe.Emitente.EnderecoNumero = empEndereco.C002_Numero;

                model.Vm_NFSe.Destinatario.Ie = cliente.C003_IE;
                model.Vm_NFSe.Destinatario.Email = cliente.C003_EMail;

                var infocomp = new StringBuilder();
                infocomp.AppendLine();
                // The competence is printed as MM/yyyy from T003_Data_Competencia, not from the
                // issue date.
                infocomp.AppendLine("Competência: " + t003.T003_Data_Competencia.ToString("MM/yyyy"));
                infocomp.AppendLine("Refêrencia: \n       => " + t003.C012_PlanosDeContas.C012_PC + " - " + t003.C012_PlanosDeContas.C012_Descricao);

                // The product or service section appears only when the bill has software links.
                // Without a billing record, each distinct software product is listed. With a
                // billing record, a heading is printed and the label chosen below.
                if (t003.R014_TitulosXClienteXSoftware.Any())
                {
                    var itenFaturado = t003.T018_Faturamento;
                    if (itenFaturado == null)
                    {
                        infocomp.AppendLine("Produto(s):");
                        foreach (var item in t003.R014_TitulosXClienteXSoftware.GroupBy(a => a.C006_SoftwaresComercializados))
                            infocomp.AppendLine("       => " + String.Join(",", item.Key.C006_Descricao));
                    }
                    else if (itenFaturado != null)
                    {
                        infocomp.AppendLine("Prestação de Serviços: ");

                        // SOMA DOS PRODUTOS
                        decimal vltotalprodutos = Math.Round((decimal)model.Vm_NFSe.Produtos.Sum(a => a.ValorUnitario), 2);
                        decimal vltotalop = (itenFaturado.T018_ValorAdicionalMaoObra + itenFaturado.T018_ValorAdicionalOutras - itenFaturado.T018_ValorDesconto);

                        // Example: products summing to 330.00 against equipment 500.00 and labour
                        // total 330.00 print "Mão de Obra e Adicionais". If neither total matches,
                        // only the heading is printed.
                        if (vltotalprodutos == Math.Round(itenFaturado.T018_ValorTotalEquipamentos, 2))
                            infocomp.AppendLine("       => Equipamentos");
                        else if (vltotalprodutos == Math.Round(vltotalop, 2))
                            infocomp.AppendLine("       => Mão de Obra e Adicionais");
                    }
                }
                // Replaces any complementary information taken from the XML.
                model.Vm_NFSe.InformacoesComplementares = infocomp.ToString();
            }
        }

        /// <summary>
        /// MONTA XML DO RPS PARA O LOTE OU UNITARIO DE UMA FATURA A RECEBER
        /// </summary>
        private NFSe_tcDeclaracaoPrestacaoServico MakeXml_RPS(C003_EntidadesDeRelacionamentos c003, C014_Empresa emp, decimal valorDocumento, DateTime DataMov, Boolean IsLote = false)
        {
            // Produces yyyy-MM-ddTHH:mm:ss from the movement date. The same string is used as both
            // competence and RPS issue date.
            var dataEmissao = DataMov.ToString("yyyy-MM-dd") + "T" + DataMov.ToString("HH:mm:ss");
            // Fixed values: not a tax incentive, not a Simples Nacional filer, normal status, and
            // RPS type.
            var requestRps = new NFSe_tcDeclaracaoPrestacaoServico
            {
                InfDeclaracaoPrestacaoServico = new NFSe_tcInfDeclaracaoPrestacaoServico
                {
                    Id = null,
                    ContrucaoCivil = null,
                    IdentificacaoIntermediario = null,
                    Competencia = dataEmissao,
                    Prestador = this.GetPrestador(emp),
                    Tomador = this.GetTomador(c003),
                    IncentivoFiscal = ((Int32)TiposSimples.EnumTsSimNao.Nao).ToString(),
                    OptanteSimplesNacional = ((Int32)TiposSimples.EnumTsSimNao.Nao).ToString(),
                    Servico = this.GetServico(c003, emp, valorDocumento),

                    Rps = new NFSe_tcInfRps
                    {
                        DataEmissao = dataEmissao,
                        Status = ((Int32)TiposSimples.EnumTsStatus.Normal).ToString(),
                        IdentificacaoRps = new NFSe_tcIdentificacaoRps
                        {
                            Numero = (emp.C014_UltimoNumeroNFSe + 1).ToString(),
                            Serie = emp.C014_SerieNF,
                            Tipo = ((Int32)TiposSimples.EnumTsTipoRps.ReciboProvisorioDeServicos).ToString(),
                        },
                    },
                },
            };
            // A batch RPS puts its Id on InfDeclaracaoPrestacaoServico, while a single RPS puts it
            // on the inner Rps. Example: a counter of 41 gives Numero "42" and Id "R42".
            if (IsLote)
                requestRps.InfDeclaracaoPrestacaoServico.Id = String.Format("R{0}", emp.C014_UltimoNumeroNFSe + 1);
            else requestRps.InfDeclaracaoPrestacaoServico.Rps.Id = String.Format("R{0}", emp.C014_UltimoNumeroNFSe + 1);
            return requestRps;
        }

        /// <summary>
        /// INFORMAÇÕES DO PRESTADOR CORRETO PARA A NF-SE
        /// </summary>
        private NFSe_tcIdentificacaoPrestador GetPrestador(C014_Empresa emp)
        {
            // Exactly one of Cnpj or Cpf is filled, chosen by KindOfDocument on the issuer's
            // document. If the document is neither kind, both stay null.
            return new NFSe_tcIdentificacaoPrestador
            {
                CpfCnpj = new NFSe_tcCpfCnpj
                {
                    Cnpj = (emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF.KindOfDocument() == Strings.CPFCNPJ.CNPJ) ? emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF.RemoveIlegalChars() : null,
                    Cpf = (emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF.KindOfDocument() == Strings.CPFCNPJ.CPF) ? emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF.RemoveIlegalChars() : null,
                },
                InscricaoMunicipal = emp.C014_IM.RemoveIlegalChars(),
            };
        }

        /// <summary>
        /// INFORMAÇÕES CORRETAS SOBRE O TOMADOR DA NOTA-FISCAL
        /// </summary>
        private NFSe_tcDadosTomador GetTomador(C003_EntidadesDeRelacionamentos c003)
        {
            // The taker's default address supplies street, district, CEP and municipality. An
            // empty house number is sent as "S/N".
            var tomadorEndereco = TitulosAdmin.Get_EnderecoPadrao(c003);
            // Only the first address in a ';'-separated email list is sent. An empty first entry
            // sends no email at all, and a null C003_EMail sends no email either.
            var tomadorEmails = (c003.C003_EMail ?? String.Empty).Split(new char[] { ';' });

            // The CEP has its leading zeros trimmed before RemoveIlegalChars, so "01310-100"
            // becomes "1310-100" first.
            return new NFSe_tcDadosTomador
            {
                RazaoSocial = c003.C003_RazaoSocial,
                IdentificacaoTomador = new NFSe_tcIdentificacaoTomador
                {
                    CpfCnpj = new NFSe_tcCpfCnpj
                    {
                        Cnpj = (c003.C003_CNPJ_CPF.KindOfDocument() == Strings.CPFCNPJ.CNPJ) ? c003.C003_CNPJ_CPF.RemoveIlegalChars() : null,
                        Cpf = (c003.C003_CNPJ_CPF.KindOfDocument() == Strings.CPFCNPJ.CPF) ? c003.C003_CNPJ_CPF.RemoveIlegalChars() : null,
                    },
                },
                Endereco = new NFSe_tcEndereco
                {
                    Endereco = tomadorEndereco.C002_Logradouro,
                    Bairro = tomadorEndereco.C002_Bairro,
                    Numero = String.IsNullOrEmpty(tomadorEndereco.C002_Numero) ? "S/N" : tomadorEndereco.C002_Numero,
                    Cep = tomadorEndereco.C002_CEP.TrimStart(new Char[] { '0' }).RemoveIlegalChars(),
                    Complemento = tomadorEndereco.C002_Complemento,
                    CodigoMunicipio = tomadorEndereco.C001_Municipios.C001_IBGE.ToString(),
                    CodigoPais = CONST_FENTEDEX_PAIS_IBGE,
                    Uf = tomadorEndereco.C001_Municipios.S001_Sigla,
                },
                Contato = new NFSe_tcContato
                {
                    Telefone = c003.C003_Telefone1,
                    Email = (String.IsNullOrEmpty(tomadorEmails[0]) ? null : tomadorEmails[0]),
                },
            };
        }

        /// <summary>
        /// DADOS DE SERVIÇO DA NOTA-FISCAL-SERVIÇO
        /// </summary>
        private NFSe_tcDadosServico GetServico(C003_EntidadesDeRelacionamentos c003, C014_Empresa emp, decimal valorDocumento)
        {
            var tomadorEndereco = TitulosAdmin.Get_EnderecoPadrao(c003);
            var empEndereco = TitulosAdmin.Get_EnderecoPadrao(emp.C003_EntidadesDeRelacionamentos);
            // The service text is looked up by the company's service list item. If there is no
            // match, an NFSeException is thrown before any XML is built.
            var listaServicos = TiposSimples.TsListaServicos.FirstOrDefault(a => a.IdServico == emp.C014_ListaServicoNFSe);

            if (listaServicos == null)
                throw new NFSeException("Codigo do serviço prestado nao encontrado!!!");

            // Municipality and incidence are both the issuer's. ISS is payable, not withheld, with
            // the taker as the retention party. ValorIss is valorDocumento times the rate divided
            // by 100, rounded to cents with Math.Round's default to-even rule. For example,
            // 1000.00 at 2 gives 20.00, and 0.125 would round to 0.12. Every other tax and
            // deduction is sent as "0.00".
            return new NFSe_tcDadosServico
            {
                // ATENÇÃO PARA A CLASSIFICAÇÃO
                CodigoCnae = emp.C014_CNAE.RemoveIlegalChars(),
                CodigoMunicipio = empEndereco.C001_Municipios.C001_IBGE.ToString(),
                CodigoPais = CONST_FENTEDEX_PAIS_IBGE,

                CodigoTributacaoMunicipio = emp.C014_CodigoTributacaoMunicipio_ISS,
                Discriminacao = listaServicos.Servico.ToUpper(),
                ExigibilidadeISS = ((Int32)TiposSimples.EnumTsExigibilidadeISS.Exigivel).ToString(),
                IssRetido = ((Int32)TiposSimples.EnumTsSimNao.Nao).ToString(),
                ItemListaServico = emp.C014_ListaServicoNFSe,
                MunicipioIncidencia = empEndereco.C001_Municipios.C001_IBGE.ToString(),
                ResponsavelRetencao = ((Int32)TiposSimples.EnumTsResponsavelRetencao.Tomador).ToString(),

                Valores = new NFSe_tcValoresNfse
                {
                    Aliquota = emp.C014_AliquotaISS.FormatValue(2),
                    DescontoCondicionado = "0.00",
                    DescontoIncondicionado = "0.00",
                    OutrasRetencoes = "0.00",
                    ValorCsll = "0.00",
                    ValorDeducoes = "0.00",
                    ValorInss = "0.00",
                    ValorIr = "0.00",
                    ValorIss = Math.Round(valorDocumento * ((decimal)emp.C014_AliquotaISS / 100), 2).FormatValue(2),
                    ValorCofins = "0.00",
                    ValorPis = "0.00",
                    ValorServicos = Math.Round(valorDocumento, 2).FormatValue(2),
                },
            };
        }
        #endregion
    }
}
