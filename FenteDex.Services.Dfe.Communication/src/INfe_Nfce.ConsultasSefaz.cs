/*
 * Queries SEFAZ web services for the NFe/NFC-e controller: the NFC-e CSC pair, service status with
 * the server clock and offset, the customer's registry status, and DF-e distribution. It also
 * appends loyalty events after authorization or cancellation, and stores distributed documents in
 * T033_NFeDestinadas. Each query follows the same path: GetServiceData picks the endpoint and
 * version, DocXml.MakeXml builds the request from a ParametersMakeXml, and a SefazHelper call
 * posts it with Certificado. State shared across calls goes through GetSysConfig keys: the CSC
 * pair, the last distribution NSU and the misuse timestamp. Destinada_Save routes each distributed
 * item by its schema name and saves after every item.
 */
using System;
using System.Linq;
using System.Text;
using System.ServiceModel;
using System.IO;
using FenteDex.Framework.Model;
using FenteDex.Framework.DFe.NF;
using System.Xml.Linq;
using Microsoft.EntityFrameworkCore;
using System.Xml;
using System.Xml.Serialization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using System.Numerics;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Proxy.Utilitarios;
using System.Net;
using FenteDex.Framework.InfraStandard;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Converters;
using FenteDex.Framework.Infra;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using System.Net.Http;
using System.Security.Cryptography;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Services.Dfe.Communication.Helpers;
using ZipFile = FenteDex.Framework.InfraStandard.Commons.ZipFile;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce : ServiceController, IService
    {
        #region [ CONSULTAS ]

        /// <summary>
        /// Returns the CSC pair stored in config without contacting SEFAZ when both values are
        /// present. Otherwise it asks the CscNFCe service for model "65" with the requested
        /// operation. A GetServiceDataException is turned into InvalideNFCe_TokenID.
        /// </summary>
        private retAdmCscNFCe Svc_Consulta_CscNFCe(TipoOperacaoCSC tipoOperacao)
        {
            //Outro parametro
            ParametersMakeXml parameters = new ParametersMakeXml();

            #region [ ----------Declaração de Variáveis---------- ]
            // The company's UF id, as a string, selects the endpoint in GetServiceData.
            var codigoUf = this.GetUfEmpresa.C005_ID.ToString();
            // Both keys are optional and default to empty, so a missing key reads as empty and
            // forces the SEFAZ request below.
            string tokenID = this.GetSysConfig<string>(ConstS084_Field_IdCSC, string.Empty, BaseController.enum_SysConfig.isOptional);
            string secureCSC = this.GetSysConfig<string>(ConstS084_Field_CodigoCSC, string.Empty, BaseController.enum_SysConfig.isOptional);
            #endregion
            //TOKEN
            if (!string.IsNullOrEmpty(tokenID) && !string.IsNullOrEmpty(secureCSC))
            {
                // This locally built response fills only DadosCsc. Every other field of
                // retAdmCscNFCe keeps its default, so callers should read only the CSC entry from
                // it.
                return new retAdmCscNFCe
                {
                    DadosCsc = {
                        new DadosCsc {
                            Codigo = secureCSC,
                            Identificador = tokenID,
                        }
                    }
                };

            }
            try
            {

                // GetServiceData throws GetServiceDataException when no service is configured for
                // this UF and model; the catch below converts it.
                parameters.ServiceData = GetServiceData(documento: this.Documentos, servico: enum_DFe_ServicosSefaz.CscNFCe, modelo: "65", codigoUf);
                parameters.Consulta_Csc = new NFeNFCe_ConsCsc
                {
                    Versao = parameters.ServiceData.Versao,
                    EnumTipoOp = tipoOperacao,
                };
                //POST na SEFAZ
                var response = SefazHelper.WsCscNFCe<retAdmCscNFCe>(DocXml.MakeXml(TipoEvento.ConsultaCsc, parameters), parameters.ServiceData, Certificado, IsConvertPostData: this.IsXmlNotConverted);

                // Only the first CSC entry is used. An empty list gives null, nothing is handed to
                // config, and the response is still returned.
                var cscCode = response.DadosCsc.FirstOrDefault();

                if (cscCode != null)
                {
                    // The returned identifier and code are passed as the default values of the
                    // same two keys read at the top of the method.
                    this.GetSysConfig<string>(ConstS084_Field_IdCSC, cscCode.Identificador, BaseController.enum_SysConfig.isOptional);
                    this.GetSysConfig<string>(ConstS084_Field_CodigoCSC, cscCode.Codigo, BaseController.enum_SysConfig.isOptional);
                }

                return response;

            }
            catch (GetServiceDataException)
            {
                // Reaching here means the early return did not fire, so tokenID or the code read
                // at the start was empty.
                throw new InvalideNFCe_TokenID(tokenID);
            }


        }

        /// <summary>
        /// Returns true only when the status code parses to 107. In that case it sets datahoraws
        /// from the returned time and updates the ref offset. Any other status is logged and
        /// returns false, and both ref values stay unchanged.
        /// </summary>
        private bool Svc_Consulta_StatusServidorSefaz(ref DateTime datahoraws, string modelo, ref string timeZoneSefaz)
        {
            ParametersMakeXml parameters = new ParametersMakeXml();
            string codigoUf;

            // The UF key becomes the literal "SVC-RS" only when the company's UF has contingency
            // active and the document is NFe. Every other case uses the numeric UF id.
            if (this.GetUfEmpresa.C005_ContigenciaNFAtivada == true && DocXml.Doc == Documento.NFe)
            {
                codigoUf = "SVC-RS";
            }
            else
            {
                codigoUf = this.GetUfEmpresa.C005_ID.ToString();
            }

            parameters.ServiceData = GetServiceData(documento: this.Documentos, servico: enum_DFe_ServicosSefaz.NfeStatusServico, modelo: modelo, uf: codigoUf);
            var Xml = DocXml.MakeXml(TipoEvento.ConsultaStatusSefaz, parameters);

            // The schema name is built from the service version, so version "4.00" looks up
            // "consStatServ_v4.00". An XML that fails validation returns false without posting and
            // without logging.
            if (!XmlHandler.Validate(Xml, XmlTools.GetXmlSchemaSet(schemaname: $"consStatServ_v{parameters.ServiceData.Versao}", this.DocXml.Doc)))
                return false;

            //POST na SEFAZ
            var response = SefazHelper.WsStatusServico<retConsStatServ>(Xml, parameters.ServiceData, Certificado, IsConvertPostData: this.IsXmlNotConverted);

            var cStat = response.CodigoStatus;
            var xMotivo = response.Resposta;

            // int.Parse throws on a non-numeric code, and nothing here catches it, so the
            // exception reaches the caller.
            if (int.Parse(cStat) == 107)
            {
                // The return time is preferred over the receipt time. Both fields are assumed
                // non-null, and if both are null the Substring below throws.
                var sDateHoraReq = response.DataHoraRetorno ?? response.DataHoraRecebimento!;

                // The first 19 characters hold the date and time to the second and leave out the
                // offset, so the parsed value has no offset applied.
                datahoraws = DateTime.Parse(sDateHoraReq.Substring(0, 19));

                BaseController.EventLog_Write_DFe($"Horário obtido do servidor SEFAZ (UF:{codigoUf} - MODELO:{modelo}): {datahoraws}", NameThread: NameThread, eEvent: enum_Notification.Info, szXmlSend: null, szXmlReceive: response.XmlRetorno);

                //Ajusta o fuso horário da solicitação
                string timeZoneThisWs = sDateHoraReq.Substring(sDateHoraReq.Length - 6);

                // The last six characters hold the offset, for example "-03:00". The ref value is
                // replaced only when it differs, which leaves the same result as always assigning
                // it.
                if (timeZoneSefaz != timeZoneThisWs)
                {
                    timeZoneSefaz = timeZoneThisWs;
                }

                return true;
            }

            //OCORREU UM ERRO

            BaseController.EventLog_Write_DFe("Ocorreu um erro ao tentar obter o status do serviço!\n" + cStat + " - " + xMotivo, NameThread: NameThread, eEvent: enum_Notification.Error, szXmlSend: null, szXmlReceive: response.XmlRetorno);

            return false;
        }

        /// <summary>
        /// Returns false only when the registry answers 111 or 112 and no entry matching the
        /// customer's document has cSit "1". It returns true when there is no customer, the IE is
        /// "ISENTO" or empty, the UF has registry lookup disabled, or the response is null. Every
        /// exception, including a rejected status, is logged and also ends in true.
        /// </summary>
        private bool Svc_Consulta_Cliente(ContextModel context, T008_Nfe_Solicitacoes request)
        {
            #region [ Código de consulta recuperada atravez de Produção ]

            try
            {
                ParametersMakeXml parameters = new ParametersMakeXml();

                // Requests with no customer skip the lookup entirely.
                if (request.NotasFiscais_Movimentos.NotasFiscais_Clientes == null)
                    return true;

                if (request.NotasFiscais_Movimentos.NotasFiscais_Clientes.IE == "ISENTO" ||
                    string.IsNullOrEmpty(request.NotasFiscais_Movimentos.NotasFiscais_Clientes.IE))
                    return true;

                #region [ ----------Declaração de Variáveis---------- ]
                var cliente = request.NotasFiscais_Movimentos.NotasFiscais_Clientes;
                // If no UF matches the customer's sigla, cadastroUf is null and the next line
                // throws; the generic catch logs it and the method returns true.
                var cadastroUf = context.C005_UF.FirstOrDefault(u => u.C005_Sigla == cliente.UF);
                var codigoUf = cadastroUf.C005_ID.ToString();

                if (cadastroUf.C005_IsConsultaCadastroSefaz == false)
                    return true;

                #endregion

                // Always uses model "55" for the registry service, whatever document this
                // controller handles.
                parameters.ServiceData = GetServiceData(documento: this.Documentos, servico: enum_DFe_ServicosSefaz.NfeConsultaCadastro, modelo: "55", uf: codigoUf);

                parameters.Consulta_Cadastro = new NFeNFCe_ConsCadXml
                {
                    Versao = parameters.ServiceData.Versao,
                    Documento = cliente.IE,
                    Uf = cliente.UF,
                };
                var Xml = DocXml.MakeXml(TipoEvento.ConsultaCadastro, parameters);

                // An empty XML is thrown inside the try, so it is logged by the generic catch and
                // still yields true.
                if (string.IsNullOrEmpty(Xml))
                {
                    throw new InvalidOperationException("Não foi montado o XML, perante os dados.");
                }

                //POST na SEFAZ
                var response = SefazHelper.WsConsultaCadastro<retConsCad>(Xml, parameters.ServiceData, Certificado);

                if (response == null)
                    return true;

                var cStat = int.Parse(response.infCons.Status);
                var xMotivo = response.infCons.Motivo;

                // Formatting is stripped so the digits can be matched with Contains against the
                // registry's CNPJ or CPF.
                var cpfCnpj = cliente.CPF_CNPJ.RemoveIlegalChars();



                if (cStat == 111 || cStat == 112)
                {
                    // The document type of the customer's number decides whether entries are
                    // matched by CNPJ or by CPF.
                    if (cpfCnpj.GetIdentificationDocType() == TipoDeDocumentoIDEnum.JURIDICO)
                    {
                        // Contains checks that the customer's digits include the entry's CNPJ. An
                        // entry with a null CNPJ makes Contains throw, which the generic catch
                        // turns into true.
                        var consultCad = response.infCons.infCad.FirstOrDefault(a => cpfCnpj.Contains(a.CNPJ));

                        // No matching entry gives null, so the comparison is false, just as for
                        // any cSit other than "1".
                        return consultCad?.cSit == "1";
                    }
                    else
                    {
                        var consultCad = response.infCons.infCad.FirstOrDefault(a => cpfCnpj.Contains(a.CPF));

                        return consultCad?.cSit == "1";
                    }
                }
                else
                {
                    // This exception is raised inside the try and caught by the generic handler,
                    // so a rejected status is logged as Fatal and the method returns true.
                    throw new InvalidOperationException(cStat.ToString() + " - " + xMotivo);
                }

            }
            catch (System.Net.WebException wex)
            {
                // When the server sent an HTTP reply, its status, description and full body are
                // logged. Otherwise only the exception message is logged.
                StringBuilder sbErro = new StringBuilder();

                if (wex.Response != null)
                {
                    sbErro.AppendLine($"Codigo do Status: {((HttpWebResponse)wex.Response).StatusCode}");
                    sbErro.AppendLine($"Descrição do Status: {((HttpWebResponse)wex.Response).StatusDescription}");
                    sbErro.AppendLine();
                    sbErro.AppendLine("Resposta Servidor:");

                    StreamReader sr = new System.IO.StreamReader(wex.Response.GetResponseStream());

                    sbErro.AppendLine(sr.ReadToEnd());

                }
                else
                {
                    sbErro.AppendLine(wex.Message);
                }

                BaseController.EventLog_Write_DFe("Retorno WebService: " + sbErro.ToString(), NameThread: NameThread, eEvent: enum_Notification.Error, szXmlReceive: null, szXmlSend: null);

            }
            catch (WrongTypeResponseSefaz ex)
            {
                BaseController.EventLog_Write_DFe("O servidor da SEFAZ devolveu um tipo de resposta INESPERADO!", NameThread: NameThread, eEvent: enum_Notification.Error, szXmlSend: ex.Request, szXmlReceive: ex.Response);

            }
            catch (Exception ex)
            {
                BaseController.EventLog_Write_DFe(ex.FullMessage(), NameThread: NameThread, eEvent: enum_Notification.Fatal, szXmlSend: null, szXmlReceive: null);

            }
            // Every catch falls through to here, so a communication failure never blocks the
            // request.
            return true;
            #endregion
        }

        /// <summary>
        /// Runs a DF-e distribution request, with the service fixed to UF "91" and model "55". It
        /// tracks misuse detection in isForbidden so the finally block can record when it happened.
        /// Misuse is detected from the status code or from a 403 Forbidden message, and both cases
        /// end in a CommunicationException.
        /// </summary>
        private retDistDFeInt Svc_DistribuicaoGeral(TipoEvento eTpEvento, ParametersMakeXml parameters)
        {
            // Read in finally: either detection path sets it, and it stays false for the
            // misuse-wait guard and for other failures.
            bool isForbidden = false;
            try
            {
                // Only the ConsultaDestinadas event is blocked while the misuse wait is running.
                // The message shows the wait as a positive number of minutes through Math.Abs.
                if (!IsCanRun_UsoIdevido && eTpEvento == TipoEvento.ConsultaDestinadas)
                    throw new CommunicationException($"TSNS [ {Result_CodExtra_USOINDEVIDO} ] - Devido a nova politica de USO INDEVIDO, sistema ainda não pode iniciar consulta de Distribuição de DF-e, AGUARDANDO {Math.Abs(VAR_S084_TimeUsoIdevido)} minutos...");

                FenteDex.Framework.InfraStandard.DataContract.ServicoSefaz serviceData = GetServiceData(documento: this.Documentos, servico: enum_DFe_ServicosSefaz.NFeDistribuicaoDFe, modelo: "55", uf: "91");

                if (parameters.Consulta_Destinadas != null)
                {
                    // The request versions are copied from the endpoint so the built XML declares
                    // the version the service expects.
                    parameters.Consulta_Destinadas.Versao = serviceData.Versao;
                }

                if (parameters.Evento != null)
                {
                    parameters.Evento.Versao = serviceData.Versao;
                }

                parameters.ServiceData = serviceData;

                // Every version field is set before this line, because MakeXml reads parameters,
                // including ServiceData.
                var XmlMontado = DocXml.MakeXml(eTipo: eTpEvento, parameters);

                var validateConsDestinadas = XmlHandler.Validate(XmlMontado, XmlTools.GetXmlSchemaSet(schemaname: $"distDFeInt_v{serviceData.Versao}", schema: this.DocXml.Doc));

                //POST na SEFAZ
                var response = SefazHelper.WsDistribuicaoDFe<retDistDFeInt>(XmlMontado, serviceData, Certificado);

                // A non-numeric status makes int.Parse throw, and the catch rethrows it unchanged
                // unless its message matches the 403 check.
                var cStat = int.Parse(response.Status);
                var xMotivo = response.Motivo;

                if (cStat == Result_CodExtra_USOINDEVIDO)
                {
                    isForbidden = true;
                    //Registra a detecação do uso indevido na SEFAZ.

                    BaseController.EventLog_Write_DFe($"USO INDEVIDO: \n{response.XmlRetorno!.ToPrettyXml()}", NameThread: NameThread, eEvent: enum_Notification.Fatal);

                    //Ajusta o NSU para o valor que a SEFAZ supostamente usou na hora!
                    if (parameters?.Consulta_Destinadas != null && response.Ultimo_NSU.ToLong() > 0 && response.Ultimo_NSU.ToLong() > parameters?.Consulta_Destinadas?.Nsu)
                    {
                        BaseController.EventLog_Write_DFe($"Ultimo NSU consultado na SEFAZ (AN) [{response.Ultimo_NSU}] difere do NSU agora consultado pelo serviço [{parameters?.Consulta_Destinadas?.Nsu}]!\n" +
                                                        $"Sugere-se que exista mais de um sistema usando o certificado que encontra-se consultado as notas!", NameThread: NameThread, eEvent: enum_Notification.Error);

                        BaseController.EventLog_Write_DFe($"NSU atualizado para [{response.Ultimo_NSU}]!", NameThread: NameThread, eEvent: enum_Notification.Error);

                        // The last argument carries the new NSU as a string, converted through
                        // ToLong so a padded value like "000150" is written as "150".
                        GetSysConfig<long>(ConstS084_Field_DestinadaUltimoNsu, "0", BaseController.enum_SysConfig.isOptional, response.Ultimo_NSU.ToLong().ToString());
                    }
                    //-----------------------

                    throw new CommunicationException(cStat + " - " + xMotivo);
                }


                return response;
            }
            catch (Exception ex)
            {
                // Both "403" and "forbidden" must appear in the message, and the second match
                // ignores case through ToLower.
                if (ex != null && ex.Message != null && ex.Message.Contains("403") && ex.Message.ToLower().Contains("forbidden"))
                {
                    isForbidden = true;
                    // Throwing from the catch still runs finally, which records the time because
                    // isForbidden was set first.
                    throw new CommunicationException("403 (Forbidden) - Servidor rejeitou consulta diretamente por USO INDEVIDO.");
                }
                else
                    throw;
            }
            finally
            {
                // The current time is formatted "dd/MM/yyyy HH:mm:ss" and passed both as the
                // default and as the value for the misuse timestamp key.
                if (isForbidden)
                {
                    //Registra horario em que foi detectado o USO INDEVIDO, para que POS consultas sejam paralizadas por 1 hora.
                    GetSysConfig<DateTime>(ConstS084_Field_DataHoraUsoIndevido, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), BaseController.enum_SysConfig.isOptional, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
                }
            }
        }

        #endregion

        #region [ INTEGRAÇÃO ]


        /// <summary>
        /// After authorization, sends ticket data when both the stored return and the ticket data
        /// exist. It then appends a loyalty sale event and saves the context whether or not
        /// anything changed.
        /// </summary>
        private void SendIntegration_Auth(ContextModel context, T008_Nfe_Solicitacoes t008, FenteDex.Framework.InfraStandard.Proxy.TicketLog.ConsultarUpload_Req? dadosTicket)
        {
            if (t008.NotasFiscais_Movimentos.T009_Nfe_Retornos != null && dadosTicket != null)
            {
                // The XML path is resolved from the stored return XML, the document type and the
                // configured XML folder.
                var pathXml = XmlTools.GetPathXml(this.DocXml.Doc, BaseController.SettingFileStatic.Config_Dfe_PastaXml, t008.NotasFiscais_Movimentos.T009_Nfe_Retornos.Get_T009_XML_Str());

                TicketLog.Svc_Consulta_SetInfo(dadosTicket, pathXml, enum_ServiceOrApp.Service);
            }

            //---------------------------
            //FIDELIDADE
            //---------------------------

            base.GetProxyFidelidade(context, t008);

            if (!string.IsNullOrEmpty(t008.NotasFiscais_Movimentos.JsonFidelidade))
            {
                // The null-forgiving operator means JSON that deserializes to null throws on the
                // next line.
                var jsonFilidade = Json.Deserializejson<Proxy_Fidelidade>(t008.NotasFiscais_Movimentos.JsonFidelidade);

                // The sale is recorded as VendaContingencia while offline contingency is active,
                // and as VendaNormal otherwise.
                jsonFilidade!.Eventos.Add(new Proxy_Fidelidade_Eventos
                {
                    Status = this.IsInContingenciaOffLine_NFe_NFCe ? enum_ProgramaFidelidade_Evento.VendaContingencia : enum_ProgramaFidelidade_Evento.VendaNormal,
                    DataHoraEvento = DateTime.Now,
                });

                t008.NotasFiscais_Movimentos.JsonFidelidade = Json.SerializeJson<Proxy_Fidelidade>(jsonFilidade, true, false);

                // The sync stamp is cleared in the same step that the JSON changes.
                t008.NotasFiscais_Movimentos.SynchFidelidade_Stamp = null;
            }

            context.SaveChanges();

        }

        /// <summary>
        /// Mirrors SendIntegration_Auth for cancellation: no ticket step, and the appended loyalty
        /// event is Estorno.
        /// </summary>
        private void SendIntegration_Cancel(ContextModel context, T008_Nfe_Solicitacoes t008)
        {
            //---------------------------
            //FIDELIDADE
            //---------------------------
            base.GetProxyFidelidade(context, t008);

            if (!string.IsNullOrEmpty(t008.NotasFiscais_Movimentos.JsonFidelidade))
            {
                var jsonFilidade = Json.Deserializejson<Proxy_Fidelidade>(t008.NotasFiscais_Movimentos.JsonFidelidade);

                jsonFilidade!.Eventos.Add(new Proxy_Fidelidade_Eventos
                {
                    Status = enum_ProgramaFidelidade_Evento.Estorno,
                    DataHoraEvento = DateTime.Now,
                });

                t008.NotasFiscais_Movimentos.JsonFidelidade = Json.SerializeJson<Proxy_Fidelidade>(jsonFilidade, true, false);

                t008.NotasFiscais_Movimentos.SynchFidelidade_Stamp = null;
            }

            context.SaveChanges();
        }

        #endregion

        #region [ CONSULTA DESTINADAS ]
        /// <summary>
        /// Saves each distributed document on its own, so a failing item is logged as Fatal and the
        /// loop goes on with the next one.
        /// </summary>
        private void Destinada_Save(ContextModel context, DFe_B10 oRetornos)
        {

            BaseController.EventLog_Write_DFe("Encontrado (" + oRetornos.Documento.Count.ToString() + ") documento(s).", NameThread, enum_Notification.Info);

            foreach (DFe_B11 Item2 in oRetornos.Documento)
            {
                try
                {
                    // Schema names are matched exactly, version included. An unlisted schema
                    // stores nothing, but SaveChanges still runs for it.
                    switch (Item2.schema)
                    {
                        case "resNFe_v1.00.xsd":
                        case "resNFe_v1.01.xsd":
                            Destinada_Save_Resumida_NFe(context, Item2);
                            break;
                        case "procNFe_v3.10.xsd":
                        case "procNFe_v4.00.xsd":
                            Destinada_Save_Detalhada_NFe(context, Item2);
                            break;
                        case "resEvento_v1.00.xsd":
                        case "resEvento_v1.01.xsd":
                            Destinada_Save_Resumida_Evento(context, Item2);
                            break;
                        case "procEventoNFe_v1.00.xsd":
                            Destinada_Save_Detalhada_Evento(context, Item2);
                            break;
                    }
                    context.SaveChanges();
                }
                catch (Exception ex)
                {
                    BaseController.EventLog_Write_DFe(ex.FullMessage(), NameThread, enum_Notification.Fatal);
                }
            }
        }


        /// <summary>
        /// Stores a summary NFe only when it carries an issuer CNPJ. A new key gets a full row with
        /// cSitConf 0. An existing row only has its schema updated, and only when that schema is
        /// empty or does not start with "procNFe", so a stored full document is never downgraded.
        /// The XML is returned in every case.
        /// </summary>
        private string Destinada_Save_Resumida_NFe(ContextModel context, DFe_B11 xmlDecompress)
        {
            using (StreamReader sr = new System.IO.StreamReader(ZipFile.DecompressBase64(xmlDecompress.Value)))
            {
                // The raw XML is parsed as received, so escaped entities are kept in the stored
                // XML and decoded in the parsed fields.
                XElement xeleXml = XElement.Parse(sr.ReadToEnd());
                // If the payload is not a DFe_C, the as cast yields null and the next line throws;
                // Destinada_Save logs it.
                var resNFe = XmlHandler.UnSerializer(xeleXml.ToString(), typeof(DFe_C)) as DFe_C;

                string chaveAcesso = resNFe.chNFe;

                var oT033 = context.T033_NFeDestinadas.FirstOrDefault(e => e.T033_chNFe == chaveAcesso);

                // Summaries issued under a CPF have an empty CNPJ and are skipped.
                if (!String.IsNullOrEmpty(resNFe.CNPJ))//CNPJ
                {
                    if (oT033 == null)
                    {
                        context.T033_NFeDestinadas.Add(new T033_NFeDestinadas
                        {
                            T033_NSU = long.Parse(xmlDecompress.NSU),
                            T033_chNFe = chaveAcesso,
                            T033_CNPJ = resNFe.CNPJ,
                            T033_xNome = resNFe.xNome,
                            T033_IE = resNFe.IE,
                            T033_dEmi = DateTimeOffset.Parse(resNFe.dhEmi).DateTime,
                            T033_tpNF = short.Parse(resNFe.tpNF),
                            T033_vNF = resNFe.vNF.ToDouble(),
                            T033_dhRecbto = DateTime.Parse(resNFe.dhRecbto),
                            T033_cSitNFe = short.Parse(resNFe.cSitNFe),
                            T033_cSitConf = 0,
                            T033_Schema = xmlDecompress.schema,
                            T033_resNFe = xeleXml.ToString(),
                        });

                        Utility_Events.SavePathLogs($"DFe (Resumida - Adicionada)\n" +
                                                    $"NSU:{xmlDecompress.NSU} - Tipo:{xmlDecompress.schema}\n" +
                                                    $"{xeleXml.ToString().ToPrettyXml()}...", NameThread, enum_ServiceOrApp.Service, enum_Notification.Info, "Destinada_Save_Resumida_NFe");

                    }
                    else if (string.IsNullOrEmpty(oT033.T033_Schema))
                    {
                        oT033.T033_Schema = xmlDecompress.schema;
                    }
                    else if (!oT033.T033_Schema.StartsWith("procNFe"))
                    {
                        oT033.T033_Schema = xmlDecompress.schema;
                    }
                }

                return xeleXml.ToString();
            }
        }

        /// <summary>
        /// Stores a full NFe only when its recipient CNPJ matches the company's. It inserts a new
        /// row, or replaces the schema, receipt time and XML when the stored schema differs; a row
        /// with the same schema is left untouched. The XML is returned in every case.
        /// </summary>
        private string Destinada_Save_Detalhada_NFe(ContextModel context, DFe_B11 xmlDecompress)
        {
            using (StreamReader sr = new System.IO.StreamReader(ZipFile.DecompressBase64(xmlDecompress.Value)))
            {
                // Parsed as received, as the summary path, so escaped entities are kept.
                XElement xeleXml = XElement.Parse(sr.ReadToEnd());
                var procNFe = XmlHandler.UnSerializer(xeleXml.ToString(), typeof(NFeProc_Root)) as NFeProc_Root;

                // The key is Id without its first three characters, so it matches T033_chNFe as
                // written by the summary path.
                string chaveAcesso = procNFe.NFe.Dados.Id.Substring(3);

                var oT033 = context.T033_NFeDestinadas.FirstOrDefault(e => e.T033_chNFe == chaveAcesso);

                // A recipient with no CNPJ, such as a CPF, yields null, which does not match a set
                // company CNPJ.
                if (procNFe?.NFe.Dados.Destinatario?.CNPJ?.ToCPFCNPJ() == this.GetEmpresa.CNPJ)//CNPJ
                {
                    string IdAutorizacao = 100.ToString();
                    // The receipt time comes from the protocol whose status is 100; the
                    // null-forgiving operator assumes a protocol list is present.
                    var protNFe = procNFe!.Protocolo!.FirstOrDefault(p => p.infProt.CodigoStatus == IdAutorizacao);

                    // Without such a protocol, the emission date and time is used as the receipt
                    // time instead.
                    var dthRecebimento = DateTime.Parse(protNFe != null ? protNFe.infProt.DataRecebimento : procNFe.NFe.Dados.Identificacao.dhEmi!);

                    if (oT033 == null)
                    {
                        context.T033_NFeDestinadas.Add(new T033_NFeDestinadas
                        {
                            T033_NSU = long.Parse(xmlDecompress.NSU),
                            T033_chNFe = chaveAcesso,
                            T033_CNPJ = procNFe.NFe.Dados.Emitente.CNPJ ?? procNFe.NFe.Dados.Emitente.CPF,
                            T033_xNome = procNFe.NFe.Dados.Emitente.xNome,
                            T033_IE = procNFe.NFe.Dados.Emitente.IE,
                            T033_dEmi = DateTimeOffset.Parse(procNFe.NFe.Dados.Identificacao.dhEmi).DateTime,
                            T033_tpNF = short.Parse(procNFe.NFe.Dados.Identificacao.tpNF),
                            T033_vNF = procNFe.NFe.Dados.Totais.ICMSTot.vNF.ToDouble(),
                            T033_Schema = xmlDecompress.schema,
                            T033_dhRecbto = dthRecebimento,
                            T033_resNFe = xeleXml.ToString(),
                        });


                        Utility_Events.SavePathLogs($"DFe (Detalhada - Adicionada)\n" +
                                                    $"NSU:{xmlDecompress.NSU} - Tipo:{xmlDecompress.schema}\n" +
                                                    $"{xeleXml.ToString().ToPrettyXml()}...", NameThread, enum_ServiceOrApp.Service, enum_Notification.Info, "Destinada_Save_Detalhada_NFe");

                    }
                    else if (xmlDecompress.schema != oT033.T033_Schema)
                    {
                        if (oT033.T033_Schema != xmlDecompress.schema)
                        {
                            Utility_Events.SavePathLogs($"DFe (Detalhada - Atualizada)\n" +
                                                        $"NSU:{xmlDecompress.NSU} - Tipo:{xmlDecompress.schema}\n" +
                                                        $"{xeleXml.ToString().ToPrettyXml()}...", NameThread, enum_ServiceOrApp.Service, enum_Notification.Info, "Destinada_Save_Detalhada_NFe");
                        }

                        oT033.T033_Schema = xmlDecompress.schema;

                        // The receipt time and XML are replaced together with the schema, so the
                        // row always describes the latest stored document.
                        oT033.T033_dhRecbto = dthRecebimento;

                        oT033.T033_resNFe = xeleXml.ToString();
                    }
                }

                return xeleXml.ToString();
            }
        }

        #endregion

    }


}
