/*
 * Sends fiscal-document requests to the tax authority web services and writes the results to the
 * database. It covers status queries by access key, event submission with retries and handling of
 * each returned status code, and number inutilization. It also numbers and creates the
 * science-of-operation event rows and maps event types and status codes onto the received-invoice
 * table. The received-document query runs on a timer. Every web-service call uses a
 * ParametersMakeXml that is filled in first with ServiceData from GetServiceData, then the
 * document-specific fields, before DocXml.MakeXml builds the request. The shared context collects
 * changes that are sometimes saved here and sometimes left to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.Model;
using FenteDex.Framework.DFe;
using static FenteDex.Framework.DFe.XmlTools;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using System.ServiceModel;
using FenteDex.Framework.Model.Functions;
using FenteDex.Services.Dfe.Communication.Helpers;
using System.Text;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce : ServiceController, IService
    {
        /// <summary>
        /// Realiza consulta da situação de determinada nota fiscal emitida
        /// </summary>
        /// <exception cref="FenteDex.Framework.InfraStandard.Commons.Exceptions.NfRejectionException"></exception>
        private retConsSitNFe Svc_Consulta_Situacao(T008_Nfe_Solicitacoes t008, bool IsTratarErroInterno = false)
        {
            // Under the access-key layout, the first two digits are the issuer's state code and
            // the two digits at offset 20 are the document model. Both are used to pick the
            // consulta-protocolo endpoint, so the key must hold at least 22 characters.
            var UfEmitente = t008.T008_ChaveAcesso.Substring(0, 2);
            ParametersMakeXml parameters = new ParametersMakeXml();
            int retryCount = 0;
            var Modelo = t008.T008_ChaveAcesso.Substring(20, 2);
            // ServiceData is looked up once, before the loop, and reused by every retry.
            parameters.ServiceData = GetServiceData(Documentos, enum_DFe_ServicosSefaz.NfeConsultaProtocolo, Modelo, UfEmitente);
            retConsSitNFe retorno;
            do
            {
                // The request payload is rebuilt on each pass from the trimmed key, so a retry
                // always sends the key as it stands on t008 at that moment.
                parameters.NFeNFCe_Fiscal = new NFeNFCe_AutorizacaoXml() { ChaveAcesso = t008.T008_ChaveAcesso.Trim() };
                retorno = SefazHelper.WsConsultaProtocolo<retConsSitNFe>(DocXml.MakeXml(TipoEvento.ConsultaSitDFe, parameters), parameters.ServiceData, Certificado, IsXmlNotConverted);
                // Without IsTratarErroInterno the first response is returned as is, whatever its
                // status code. The caller must then inspect CodigoStatus itself.
                if (IsTratarErroInterno == true)
                {
                    // CodigoStatus arrives as text. A non-numeric value makes int.Parse throw a
                    // FormatException before any retry logic runs.
                    int resposta = int.Parse(retorno.CodigoStatus);
                    if (StatesValidate.Contains(resposta) == false)
                    {
                        // Trace of the retry count: the first three unexpected codes raise
                        // retryCount from 0 to 1, 2 and 3, each followed by Check_CodigoStatus and
                        // a new request. The fourth unexpected code finds 3 and throws, so at most
                        // four requests are sent.
                        if (retryCount >= 3)
                        {
                            throw new NfRejectionException(resposta, retorno.Resposta);
                        }
                        retryCount++;
                        // Check_CodigoStatus runs before the next request is sent, with the code,
                        // the response text and the request row.
                        Check_CodigoStatus(resposta, retorno.Resposta, t008);
                    }
                    else
                        return retorno;
                }
                else return retorno;
            } while (!string.IsNullOrEmpty(t008.T008_ChaveAcesso));

            // Reached only when the loop condition fails, that is when the access key on t008 is
            // null or empty after a retry. The last response's code and text are carried into the
            // exception.
            throw new NfRejectionException(int.Parse(retorno.CodigoStatus), retorno.Resposta);
        }

        /// <summary>
        /// Submits one event for the request in t008. It resolves the target authority, builds the
        /// event once, then signs and sends it inside a loop of at most three attempts. Only
        /// rejection 578 and an empty response use up attempts. Every other response sets the
        /// counter to zero, so that pass is the last one.
        /// </summary>
        private void Svc_EventosDFe(ContextModel context, T008_Nfe_Solicitacoes t008)
        {
            envEventoNFe envEvento = new envEventoNFe();
            // This counter is decremented, not incremented. It counts down the remaining attempts,
            // and the loop stops when it reaches zero.
            int retryCount = 3;
            string UfEnvio = string.Empty;
            string Uf = string.Empty;
            // When contingency is active on the company and the request is model 55, the type
            // switch is skipped entirely. The endpoint name SVC-RS and code 91 are used for every
            // event type.
            if (GetUfEmpresa.C005_ContigenciaNFAtivada && t008.T008_Modelo == "55")
            {
                Uf = "SVC-RS";
                UfEnvio = "91";
            }
            else
            {
                // Uf selects the endpoint in GetServiceData, and UfEnvio is the code written into
                // the event itself. The two can differ: the model-55 branch below uses SVC-RS for
                // the endpoint but "92" for the event.
                switch (t008.T008_Tipo)
                {
                    case (int)enum_DFe_TipoDFe.NFCe:
                    case (int)enum_DFe_TipoDFe.CCe:
                    case (int)enum_DFe_TipoDFe.NF_CONJUGADO_COM_EMIT:
                        {
                            UfEnvio = Uf = GetUfEmpresa.C005_ID.ToString();
                        }
                        break;
                    // The three manifestation types listed here always go to code "91", whatever
                    // the company's state.
                    case (int)enum_DFe_TipoDFe.Manifestacao_Ciencia:
                    case (int)enum_DFe_TipoDFe.Manifestacao_Desconhecimento:
                    case (int)enum_DFe_TipoDFe.Manifestacao_Operacao_Nao_Realizada:
                        {
                            UfEnvio = Uf = "91";
                        }
                        break;
                    case (int)enum_DFe_TipoDFe.NFe:
                    case (int)enum_DFe_TipoDFe.Manifestacao_Conf_Operacao:
                        {
                            // These two types need the key here to read the model. A missing key
                            // is reported before any XML is built.
                            if (string.IsNullOrEmpty(t008.T008_ChaveAcesso))
                                throw new InvalidOperationException("Evento sem Chave de acesso, favor autorizar primeiramente a NF.");

                            // The model is read from the key, not from T008_Modelo. So a model-55
                            // key switches to SVC-RS even when contingency is off.
                            Uf = t008.T008_ChaveAcesso.ObterDadosChaveAcessoDFe(enum_DFe_ChaveAcesso.Modelo) == "55" ? "SVC-RS" : GetUfEmpresa.C005_ID.ToString();
                            UfEnvio = t008.T008_ChaveAcesso.ObterDadosChaveAcessoDFe(enum_DFe_ChaveAcesso.Modelo) == "55" ? "92" : GetUfEmpresa.C005_ID.ToString();
                        }
                        break;
                    default:
                        {
                            Uf = UfEnvio = GetUfEmpresa.C005_ID.ToString();
                        }
                        break;

                }
            }

            ParametersMakeXml parameters = new ParametersMakeXml();
            // The key must be at least 22 characters long for every event type, because offset 20
            // is read here even in branches that never checked the key.
            parameters.ServiceData = GetServiceData(Documentos, enum_DFe_ServicosSefaz.RecepcaoEvento, t008.T008_ChaveAcesso.Substring(20, 2), Uf);
            parameters.T008 = t008;
            // The event layout version follows the version of the service that was found, so the
            // XML built next matches the endpoint it is sent to.
            parameters.Evento = new EventosXml() { Uf = UfEnvio, Versao = parameters.ServiceData.Versao };

            // The XML produced by MakeXml is turned back into an envEventoNFe object. That lets
            // each retry edit DataHora_Evento and serialize the event again.
            envEvento = XmlHandler.UnSerializer(DocXml.MakeXml(TipoEvento.Eventos, parameters), typeof(envEventoNFe)) as envEventoNFe;
            string envEventStr;
            XmlDocument signedEnvioEvento = new XmlDocument();
            string retornoEventosXml = string.Empty;
            string szTipoEventoCancel = ((long)TipoEvento.Cancelamento).ToString();
            string szTipoEventoCCe = ((long)TipoEvento.Carta_Correcao_Eletronica).ToString();
            // The loop runs while attempts remain. Every branch except 578 sets retryCount to 0,
            // so after those branches the loop condition is false and the loop exits.
            while (!retryCount.Equals(0))
            {
                // Serializing and signing happen inside the loop, because the signature covers
                // infEvento. After a date correction, a signature from an earlier pass would no
                // longer match the content.
                envEventStr = XmlHandler.DoSerializer(envEvento, "http://www.portalfiscal.inf.br/nfe");
                envEventStr = Sign(envEventStr, Certificado, "infEvento", "evento", IsCertificateBD);

                signedEnvioEvento.LoadXml(envEventStr);

                // A response whose Retorno is null is treated like a lost call and costs one
                // attempt, in the else branch below.
                retEnvEventoNFe retEnvEventoNFe = SefazHelper.WsRecepcaoEvento<retEnvEventoNFe>(envEventStr, parameters.ServiceData, Certificado, false, IsXmlNotConverted);
                if (retEnvEventoNFe.Retorno != null)
                {
                    retornoEventosXml = retEnvEventoNFe.XmlRetorno;
                    XElement elementos = XElement.Parse(retornoEventosXml);

                    int codigoRetorno = retEnvEventoNFe.Retorno.Informacoes.CodigoStatus;
                    string resposta = retEnvEventoNFe.Retorno.Informacoes.Resposta;
                    // The right-hand check is always true inside the loop, so only the code
                    // decides between the date-retry branch and the final-response branch.
                    if (codigoRetorno == (int)enum_DFe_CodigoStatus.Rejeicao578DataFuturaEmissaoNFe && !retryCount.Equals(0))
                    {
                        // Takes the last dhRegEvento in the response as the authority's clock. Its
                        // offset is compared with the event's own date.
                        var dhServidor = elementos.Descendants(ExtensionsUsage.GetXName("dhRegEvento", DocXml.Doc)).LastOrDefault().Value;

                        //Verifica o tempo do evento, caso diferente ele recria o evento
                        if (!envEvento.Evento.infEvento.DataHora_Evento.Substring(19, 6).Equals(dhServidor.Substring(19, 6)))
                        {
                            // For values shaped like yyyy-MM-ddTHH:mm:ss±hh:mm, the first 19
                            // characters are the date and time and the last 6 the UTC offset. Only
                            // the offset is replaced with the server's, and the local date and
                            // time are kept.
                            envEvento.Evento.infEvento.DataHora_Evento = envEvento.Evento.infEvento.DataHora_Evento.Substring(0, 19) + dhServidor.Substring(19, 6);
                        }
                        // Trace: three 578 responses in a row take the counter from 3 to 2, 1 and
                        // 0, and the third one throws with the authority's code and text.
                        retryCount -= 1;
                        if (retryCount.Equals(0))
                            throw new NfRejectionException(codigoRetorno, resposta);
                    }
                    else
                    {
                        // Set before the switch so that both continue and break end the loop after
                        // this response.
                        retryCount = 0;
                        switch (codigoRetorno)
                        {
                            case (int)enum_DFe_CodigoStatus.Rejeicao650EventoCienciaNFeCanceladaOuDenegada:
                                {
                                    // With retryCount at zero, continue only re-tests the loop
                                    // condition, which fails. Rejection 650 ends the method's loop
                                    // without throwing and without updating anything.
                                    continue;
                                }
                            case (int)enum_DFe_CodigoStatus.Aceito135EventoRegistradoEVinculadoNFe:
                            case (int)enum_DFe_CodigoStatus.Aceito128LoteProcessado:
                                {
                                    // Registration date and protocol are copied only when the
                                    // elements exist. An accepted response without them leaves the
                                    // T027 values unchanged.
                                    if (elementos.Descendants(ExtensionsUsage.GetXName("dhRegEvento", DocXml.Doc)).FirstOrDefault() != null)
                                        parameters.Evento.T027.T027_dhRegEvento = DateTime.Parse(elementos.Descendants(ExtensionsUsage.GetXName("dhRegEvento", DocXml.Doc)).FirstOrDefault().Value);

                                    if (elementos.Descendants(ExtensionsUsage.GetXName("nProt", DocXml.Doc)).FirstOrDefault() != null)
                                        parameters.Evento.T027.T027_Protocolo = elementos.Descendants(ExtensionsUsage.GetXName("nProt", DocXml.Doc)).FirstOrDefault().Value;

                                    // The event type stored on T027 as a string is parsed to long
                                    // and passed with the accepted code, so UpdateStateT033 can
                                    // set the manifestation state of the received invoice.
                                    UpdateStateT033(context, parameters.Evento.T027.T027_ChaveAcesso, long.Parse(parameters.Evento.T027.T027_Tipo), codigoRetorno);
                                    // Stores the signed request together with the full response
                                    // XML for this request.
                                    AddOrUpdateXML_AgregateEvents(context, t008, envEventStr, elementos.ToString());

                                    retornoEventosXml = retEnvEventoNFe?.XmlRetorno;
                                    continue;
                                }
                            case (int)enum_DFe_CodigoStatus.Rejeicao218NFeJaCancelada:
                            case (int)enum_DFe_CodigoStatus.Rejeicao220PrazoCancelamentoSuperior:
                            case (int)enum_DFe_CodigoStatus.Rejeicao501PrazoCancelamentoSuperiorAoPrevisto:
                            case (int)enum_DFe_CodigoStatus.Rejeicao580EventoExigeNFeAutorizada:
                                {
                                    // On these rejections the current situation of the invoice is
                                    // queried without internal retry handling. This tells whether
                                    // a cancellation was already registered, for example after
                                    // repeated cancel attempts.
                                    retConsSitNFe retornoConsultaNFe = Svc_Consulta_Situacao(t008);
                                    // The cancellation event is found by its type code as a
                                    // string, the same code that is compared with T027_Tipo.
                                    procEventoNFe procEventoNFe = retornoConsultaNFe.ProtocoloEvento.FirstOrDefault(e => e.Evento.infEvento.Tipo_Evento == szTipoEventoCancel);
                                    // Resposta com protocolo de Evento - Ocorre quando tenta cancelar várias vezes uma determinada NF
                                    if (procEventoNFe != null)
                                    {
                                        // A cancellation protocol only counts when the invoice's
                                        // own status is cancelled. Otherwise the query's response
                                        // text is raised as a plain exception.
                                        if (int.Parse(retornoConsultaNFe.CodigoStatus) != (int)enum_DFe_CodigoStatus.NFeCancelada)
                                            throw new Exception(retornoConsultaNFe.Resposta);
                                        //faz update dos eventos e cancelamento
                                        #region Keep T027

                                        context.T027_EventosNFe.RemoveRange(context.T027_EventosNFe
                                        .Where(e => e.T027_Tipo.Equals(szTipoEventoCancel) && e.T027_ChaveAcesso.Equals(parameters.Evento.T027.T027_ChaveAcesso) && !e.T027_Id.Equals(parameters.Evento.T027.T027_Id)).ToList()); 
                                        context.SaveChanges();

                                        #endregion
                                        // The current row is rewritten with sequence 1 and with
                                        // the registration date and protocol taken from the
                                        // existing cancellation event.
                                        parameters.Evento.T027.T027_Sequencial = 1;
                                        parameters.Evento.T027.T027_dhRegEvento = DateTime.Parse(procEventoNFe.RetornoEvento.infEvento.dhRegEvento);
                                        parameters.Evento.T027.T027_Protocolo = procEventoNFe.RetornoEvento.infEvento.nProt;
                                        // Here the type and state come from the event found by the
                                        // query, not from the rejection code received.
                                        UpdateStateT033(context, parameters.Evento.T027.T027_ChaveAcesso, long.Parse(procEventoNFe.RetornoEvento.infEvento.tpEvento), long.Parse(procEventoNFe.RetornoEvento.infEvento.cStat));
                                    }
                                    else
                                        throw new InvalidOperationException(resposta + "\nProtocolo de cancelamento não encontrado!");

                                    // The query's XML replaces the event response, so it is the
                                    // document saved to disk after the loop.
                                    retornoEventosXml = retornoConsultaNFe?.XmlRetorno;
                                    break;
                                }
                            case (int)enum_DFe_CodigoStatus.Rejeicao573EventoDuplicado:
                                {
                                    // A duplicate event is handed to VerificaXml, and the loop
                                    // ends without throwing.
                                    VerificaXml(context, t008);
                                    break;
                                }
                            case (int)enum_DFe_CodigoStatus.Rejeicao596ChaveVinculadaAOutroCPFCNPJ:
                                {
                                    // When the key is linked to another CPF/CNPJ, the request row
                                    // is passed to t008_Remove and the loop ends.
                                    t008_Remove(context, t008);
                                    break;
                                }
                            default:
                                throw new NfRejectionException(codigoRetorno, resposta);
                        }
                    }
                }
                else
                {
                    // An empty response costs one attempt, like 578. After three in a row the
                    // method stops with an exception.
                    retryCount -= 1;
                    if (retryCount.Equals(0))
                        throw new InvalidOperationException("Evento sem resposta do serviço da SEFAZ.");
                }

            }
            // Only correction letters and cancellations store the returned XML with the invoice's
            // return record. Other event types finish here.
            if (parameters.Evento.T027.T027_Tipo.Equals(szTipoEventoCCe) || parameters.Evento.T027.T027_Tipo.Equals(szTipoEventoCancel))
            {
                if (parameters.Evento.T009 == null)
                    throw new Exception("Retorno da nota com chave de acesso nº " + t008.T008_ChaveAcesso + " não encontrado. Contate o suporte!");

                // The existing zipped XML, the event or query response, the key, the configured
                // folder and the version are passed in, and the result replaces T009_XML_Zip.
                parameters.Evento.T009.T009_XML_Zip = SaveXmlToDisk(parameters.Evento.T009.Get_T009_XML_Zip(), retornoEventosXml, parameters.Evento.T009.T009_ChaveAcesso, BaseController.SettingFileStatic.Config_Dfe_PastaXml, parameters.ServiceData.Versao, DocXml.Doc);

                // A cancellation also marks the invoice's movement as reversed. These changes are
                // only tracked on the entities and are not saved in this method.
                if (parameters.Evento.T027.T027_Tipo.Equals(szTipoEventoCancel))
                    parameters.Evento.T009.NotasFiscais_Movimentos.IsEstornado = true;
            }
        }

        /// <summary>
        /// Inutilização: Utilizado para solicitar a inutilização de número de NF-e/NFC-e não utilizados
        /// </summary>
        protected void Svc_InutilizacaoNFe(ContextModel context, T008_Nfe_Solicitacoes t008)
        {
            StringBuilder msgLog = new StringBuilder();
            string xmlEnvio = string.Empty;
            // Inutilization always uses the company's own state code, both for the endpoint and
            // for the request.
            string UfDIst = GetUfEmpresa.C005_ID.ToString();
            string xmlRetorno = string.Empty;

            try
            {
                #region Preparar Cabeçalho
                ParametersMakeXml parameters = new ParametersMakeXml();
                // Unlike the event flow, the model comes from T008_Modelo, because there is no
                // access key for numbers that were never issued.
                parameters.ServiceData = GetServiceData(Documentos, enum_DFe_ServicosSefaz.NfeInutilizacao, t008.T008_Modelo, UfDIst);
                parameters.T008 = t008;
                #endregion

                xmlEnvio = DocXml.MakeXml(TipoEvento.Inutilizacao, parameters);
                // Signing happens before validation, so the XML checked against the schema is the
                // signed one that is sent.
                xmlEnvio = Sign(xmlEnvio, Certificado, "infInut", "inutNFe", IsCertificateBD);
                // The schema set is chosen by name: inutNFe_v followed by the service version
                // string. A failed validation stops the request before anything is sent.
                XmlHandler.Validate(xmlEnvio, GetXmlSchemaSet("inutNFe_v" + parameters.ServiceData.Versao, DocXml.Doc, null));

                retInutNFe retorno = SefazHelper.WsInutilizacao<retInutNFe>(xmlEnvio, parameters.ServiceData, Certificado, IsXmlNotConverted);
                infInut infInut = retorno.Dados;
                xmlRetorno = retorno.XmlRetorno;

                // Code 102 stores a return record with the authority's processing time and its
                // protocol number.
                if (int.Parse(infInut.CodigoStatus) == (int)enum_DFe_CodigoStatus.Aceito102InutilizacaoNumeracaoHomologada)
                {
                    T009_Nfe_Retornos RetNFe = new T009_Nfe_Retornos()
                    {
                        T009_DataHora_Retorno = DateTime.Parse(infInut.DataHoraProcessamento),
                        T009_DataHora_Solicitacao = t008.T008_DataHora,
                        T009_IDNF = t008.T008_IDNF,
                        T009_NumeroTentativas = t008.T008_NumeroTentativas,
                        T009_XML_Zip = ZipFile.Compress_FileToDB(retorno.XmlRetorno),
                        T009_NumeroImpressoes = 1,
                        T009_Protocolo = infInut.Protocolo,
                        NotasFiscais_Movimentos = t008.NotasFiscais_Movimentos,
                        T009_Modelo = t008.T008_Modelo,
                    };
                    context.T009_Nfe_Retornos.Add(RetNFe);
                }
                else if (new[] { (int)enum_DFe_CodigoStatus.Rejeicao256ProtocoloJaInformado, (int)enum_DFe_CodigoStatus.Rejeicao563JaExisteUmaInutilizacaoParaEssaFaixaDeNumerosInformada }.Contains(int.Parse(infInut.CodigoStatus)))
                {
                    // For codes 256 and 563 the range is taken as already inutilized. The record
                    // has no protocol, and the local clock is used as the return time.
                    T009_Nfe_Retornos RetNFe = new T009_Nfe_Retornos()
                    {
                        T009_DataHora_Retorno = DateTime.Now,
                        T009_DataHora_Solicitacao = t008.T008_DataHora,
                        T009_IDNF = t008.T008_IDNF,
                        T009_NumeroTentativas = t008.T008_NumeroTentativas,
                        T009_XML_Zip = ZipFile.Compress_FileToDB(retorno.XmlRetorno),
                        T009_NumeroImpressoes = 1,
                        NotasFiscais_Movimentos = t008.NotasFiscais_Movimentos,
                        T009_Modelo = t008.T008_Modelo,
                    };
                    context.T009_Nfe_Retornos.Add(RetNFe);
                }
                else throw new Exception(infInut.Resposta);

                //Seta propriedade IsInutilizado do Numero da nota
                T010_NumerosDeNFEmitidas numeroInutilizado = t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.T010_NumerosDeNFEmitidas
                    .FirstOrDefault(n => n.T010_ID.Equals(t008.NotasFiscais_Movimentos.Numero_Nota_Fiscal));
                if (numeroInutilizado != null)
                    numeroInutilizado.T010_IsInutilizado = true;
            }
            catch (NfRejectionException ex)
            {
                //Gera logs e salva arquivos retornados
                TrataExcecaoRetorno($"Inutilização de Números", xmlEnvio, xmlRetorno, ex.FullMessage(), NameThread);

                // After the sent and returned XML are logged, the rejection is turned into a plain
                // Exception with the same message and inner exception.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Cria registro se não existir na tabela de T027_EventosNFe
        /// </summary>
        /// <param name="chaveacesso"></param>
        /// <param name="dhevento"></param>
        private int EventosDFe_Criar(string chaveacesso, DateTime dhevento)
        {
            // Returns the id of the science-of-operation event for a key, creating the row when it
            // is missing. It opens and disposes its own context instead of sharing the caller's.
            string szTipoEvento;
            using (ContextModel context = GetContextModel())
            {
                szTipoEvento = ((long)TipoEvento.Manifestacao_Ciencia).ToString();
                // Looks only for the science type for this key. An existing row is returned
                // unchanged, and its stored date is not updated to dhevento.
                var eventoT027 = context.T027_EventosNFe.FirstOrDefault(e => e.T027_Tipo == szTipoEvento && e.T027_ChaveAcesso == chaveacesso);
                if (eventoT027 != null)
                {
                    return eventoT027.T027_Id;
                }
                else
                {
                    var model = context.T027_EventosNFe.Add(new T027_EventosNFe()
                    {
                        T027_ChaveAcesso = chaveacesso,
                        T027_dhEvento = dhevento,
                        T027_Sequencial = EventosDFe_GetSequencial(context, szTipoEvento, chaveacesso),
                        T027_Tipo = szTipoEvento
                    });
                    // Saved at once, so the generated T027_Id can be read from the tracked entity
                    // that Add returned.
                    context.SaveChanges();
                    return model.Entity.T027_Id;
                }
            }
        }
        /// <summary>
        /// Gives the next sequence number for a type and key pair. With no rows it is 1, and
        /// otherwise one above the highest, so rows with 1 and 2 give 3.
        /// </summary>
        private int EventosDFe_GetSequencial(ContextModel context, string tipo, string chaveAcesso)
        {
            // Only rows already in the database are read. Two calls before a save would return the
            // same number.
            List<T027_EventosNFe> eventos = context.T027_EventosNFe.Where(e => e.T027_Tipo == tipo && e.T027_ChaveAcesso == chaveAcesso).ToList();
            if (!eventos.Any()) { return 1; }
            else
            {
                return eventos.Max(e => e.T027_Sequencial) + 1;
            }
        }

        /// <summary>
        /// Atualiza status em T033_NFeDestinadas
        /// </summary>
        private void UpdateStateT033(ContextModel context, string chaveAcesso, long lTipoEvento = -1, long lState = -1)
        {
            // Received invoices are matched by key. A key that is not in T033 makes the method
            // return without changes.
            var nfeDestinada = context.T033_NFeDestinadas.FirstOrDefault(e => e.T033_chNFe == chaveAcesso);
            if (nfeDestinada != null)
            {
                #region Altera a situação em T033_NFesetinadas
                // First the event type sets the confirmation state, or for cancellation the
                // invoice situation. Types not listed, and the default -1, change nothing.
                switch (lTipoEvento)
                {
                    case (long)enum_ManifestacaoDestinatario_TipoEvento.Cancelamento:
                        {
                            nfeDestinada.T033_cSitNFe = (short)enum_NFe_situacao.Autorizado;
                            break;
                        }
                    case (long)enum_ManifestacaoDestinatario_TipoEvento.Ciencia_da_Operacao:
                        {
                            nfeDestinada.T033_cSitConf = (short)enum_T033_Destinadas_cSitConf.Ciencia_da_Operacao;
                            break;
                        }
                    case (long)enum_ManifestacaoDestinatario_TipoEvento.Confirmacao_da_operacao:
                        {
                            nfeDestinada.T033_cSitConf = (short)enum_T033_Destinadas_cSitConf.Confirmado;
                            break;
                        }
                    case (long)enum_ManifestacaoDestinatario_TipoEvento.Desconhecimento_da_Operacao:
                        {
                            nfeDestinada.T033_cSitConf = (short)enum_T033_Destinadas_cSitConf.Desconhecido;
                            break;
                        }
                    case (long)enum_ManifestacaoDestinatario_TipoEvento.Operacao_nao_Realizada:
                        {
                            nfeDestinada.T033_cSitConf = (short)enum_T033_Destinadas_cSitConf.Nao_Relizado;
                            break;
                        }
                    default: break;
                }

                // The state switch runs second, so it can overwrite the situation set by the type
                // switch. For example, a cancellation type with code
                // Rejeicao101Cancelamento593CCeAutorizado ends as Cancelado, not Autorizado.
                switch (lState)
                {
                    case (int)enum_DFe_CodigoStatus.Aceito100LoteProcessado:
                        {
                            nfeDestinada.T033_cSitNFe = (short)enum_NFe_situacao.Autorizado;
                            break;
                        }
                    case (int)enum_DFe_CodigoStatus.Rejeicao101Cancelamento593CCeAutorizado:
                        {
                            nfeDestinada.T033_cSitNFe = (short)enum_NFe_situacao.Cancelado;
                            break;
                        }
                    case (int)enum_DFe_CodigoStatus.Rejeicao110ChaveDoCertificadoTransmissorIInvalido:
                        {
                            nfeDestinada.T033_cSitNFe = (short)enum_NFe_situacao.DenegadoPeloSEFAZ;
                            break;
                        }
                    default: break;
                }
                #endregion
            }
        }

        /// <summary>
        /// Faz consulta em "revisar pasta" de documentos fiscais não mapeados
        /// </summary>
        private void DoWork_Destinadas(ContextModel context)
        {
            string xmlRetorno = string.Empty;

            // Set only when the NSU query runs. It decides in finally whether the last-query
            // timestamp is updated.
            bool IsVerificarRetornoUltimoNSU = false;
            try
            {
                #region [ Consulta em Chaves depois do ultimo Nsu ]
                if (IsCanRun_TimeDestinadas && IsCanRun_UsoIdevido)
                {
                    IsVerificarRetornoUltimoNSU = true;
                    // The last NSU is read from system config with default "0". Zero, or an empty
                    // T033 table, restarts the query from NSU 0.
                    long ultimoNsu = GetSysConfig<long>(ConstS084_Field_DestinadaUltimoNsu, "0");
                    if (!context.T033_NFeDestinadas.Any() || ultimoNsu == 0)
                        xmlRetorno = DoWork_Destinadas_Consulta(context, 0, TipoEvento.ConsultaDestinadas);
                    else
                        xmlRetorno = DoWork_Destinadas_Consulta(context, ultimoNsu, TipoEvento.ConsultaDestinadas);
                }
                #endregion

                #region [ Consulta por interesse da NFS-e de 3 meses para trás ]

                var IdEventos = new[] { ((int)TipoEvento.Manifestacao_Ciencia).ToString() };
                // Selects received summaries (schema starting with resNFe) that have a science
                // event and whose emission date lies at most 3 months back by SqlDateDiff. The
                // query runs even when the flag below then skips the loop.
                var joinedEvents = context.T033_NFeDestinadas
                    .Join(context.T027_EventosNFe, a => a.T033_chNFe, b => b.T027_ChaveAcesso, (a, b) => new { t33 = a, t27 = b })
                    .Where(a => IdEventos.Contains(a.t27.T027_Tipo) && a.t33.T033_Schema.StartsWith("resNFe")
                     && EFCoreFunctions.SqlDateDiff("MONTH", a.t33.T033_dEmi, DateTime.Now) <= 3).ToList();

                if (IsCanRun_UsoIdevido)
                {
                    foreach (var item in joinedEvents)
                    {
                        // One query per selected NSU, with the extra flag set. xmlRetorno keeps
                        // only the last response, which is the one logged in finally.
                        xmlRetorno = DoWork_Destinadas_Consulta(context, item.t33.T033_NSU, TipoEvento.ConsultaDestinadas, true);
                    }
                }
                #endregion
            }
            #region Catch´s
            catch (WrongTypeResponseSefaz ex)
            {
                //Log de erro para o EventLogger
                EventLog_Write_DFe("O servidor da SEFAZ devolveu um tipo de resposta INESPERADO!", NameThread, enum_Notification.Warning, ex.Request, ex.Response);
            }
            catch (CommunicationException communicationException)
            {
                // Communication and cast failures are logged as warnings and everything else as
                // errors. None of these exceptions is rethrown, so the caller does not see the
                // failure.
                EventLog_Write_DFe(communicationException.FullMessage(), NameThread, enum_Notification.Warning, null, null);
            }
            catch (InvalidCastException EventoNaoEncontrado)
            {
                EventLog_Write_DFe(EventoNaoEncontrado.FullMessage(), NameThread, enum_Notification.Warning, null, null);
            }
            catch (Exception ex)
            {
                EventLog_Write_DFe(ex.FullMessage(), NameThread, enum_Notification.Error, null, null);
            }
            #endregion
            #region Update Cronometro << Destinadas_Cronometro >>
            finally
            {
                // Atualiza o cronômetro de consulta Destinada
                if (IsVerificarRetornoUltimoNSU == true)
                {
                    // Stores the current time as the last query time in dd/MM/yyyy HH:mm:ss. This
                    // is done only when the timed NSU query ran, even if it failed.
                    GetSysConfig<DateTime>(ConstS084_Field_DataHoraConsutaDestinada, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"),
                        valueUpdate: DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
                }
                // Logged on every run, whether or not anything was queried. Math.Abs keeps the
                // interval in the message non-negative.
                EventLog_Write_DFe($"Próxima consulta somente daqui a {Math.Abs(VAR_S084_TimeDestinadas)} minutos.", NameThread, enum_Notification.Information, null, xmlRetorno);
            }
            #endregion
        }
    }
}
