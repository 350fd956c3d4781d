/*
 * Drives the CT-e side of a DF-e request queue: each queued T008 request is sent to SEFAZ, handled
 * as an event, or used for periodic upkeep, and the results are kept as T009 returns, T027 events
 * and XML files on disk. Autorizacao and Eventos each open a read-committed transaction and run
 * DoWork_Envia or DoWork_Events. They commit, and only then call Print, which queues follow-up
 * reprint or e-mail requests in a separate context. Outros runs on a schedule held in a static
 * dictionary shared by all instances. On that schedule VerificaXml checks stored returns again
 * against the SEFAZ situation query, and DoWork_GetDateTimeSefaz refreshes the clock offset and
 * time zone held in BaseControllerSvc. The XML is built by the versioned IDocumento chosen in the
 * constructor, and the flag IsInContingenciaOffLine_CTe is read and set across these steps.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Microsoft.EntityFrameworkCore;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.CT;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using FenteDex.Framework.Model.Functions;

namespace FenteDex.Services.Dfe.Communication;


/// <summary>
/// Implements IService for CT-e on top of ServiceController, whose certificate, company, UF,
/// contingency flag and error-saving members it uses throughout.
/// </summary>
public class ICte : ServiceController, IService
{
    #region Construtor
    /// <summary>
    /// Accepts only Documento.CTe and throws InvalidCastException for any other document.
    /// Version.v300 selects ICte_v300 and every other value selects ICte_v400, so a new version
    /// added to the enum falls back to ICte_v400 unless it is handled here.
    /// </summary>
    public ICte(ContextModel context, Documento doc, Version version)
    {
        if (doc != Documento.CTe) throw new InvalidCastException("Não existe documento para essa modalidade!");

        if (version == Version.v300) DocXml = new ICte_v300(context);
        else DocXml = new ICte_v400(context);
    }
    #endregion
    #region Enumerators
    public enum Version
    {
        v300,
        v400
    }
    /// <summary>
    /// Keys of the upkeep schedule; their int values index MaintenceDateControl.
    /// </summary>
    private enum DateTimeMaintenance { SefazTime, VerificacaoDados }
    #endregion
    #region Propriedades
    /// <summary>
    /// Document kinds passed to every GetServiceData lookup; a new array is built on each read.
    /// </summary>
    private Documento[] Documentos
    {
        get
        {
            return new[] {
                Documento.CTe,
                Documento.MDFe,
            };
        }
    }

    /// <summary>
    /// Builds the upkeep schedule lazily on first read. SefazTime starts 30 minutes in the past and
    /// VerificacaoDados one minute ahead, set against the 30 and 1 minute thresholds that Outros
    /// checks. The backing field is static, so all ICte instances in the process share one
    /// schedule.
    /// </summary>
    private Dictionary<int, DateTime> MaintenceDateControl
    {
        get
        {
            if (_MaintenceDateControl == null)
            {
                _MaintenceDateControl = new Dictionary<int, DateTime> {
                   {(int)DateTimeMaintenance.SefazTime, DateTime.Now.AddMinutes(-30)},
                   {(int)DateTimeMaintenance.VerificacaoDados, DateTime.Now.AddMinutes(1)} };
            }
            return _MaintenceDateControl;
        }
        set => _MaintenceDateControl = value;
    }

    private static Dictionary<int, DateTime> _MaintenceDateControl;

    /// <summary>
    /// Versioned XML builder chosen in the constructor; MakeXml, UpdateXml and Doc all come from
    /// it.
    /// </summary>
    private IDocumento DocXml { get; set; }
    /// <summary>
    /// Label written with every log entry; each public entry point sets it before doing any work.
    /// </summary>
    private string NameThread { get; set; }

    #endregion

    #region Metodos

    /// <summary>
    /// Sends one authorization request. CorrectData runs before the transaction opens. The send,
    /// the queue update and SaveChanges share one read-committed transaction, and printing runs
    /// only after the commit, so a print failure cannot undo a committed authorization. Each
    /// exception type has its own handling, mostly T008_SaveError with the open transaction. The
    /// finally block reports the service status as online unless contingency is active.
    /// </summary>
    public void Autorizacao(ContextModel context, T008_Nfe_Solicitacoes t008)
    {
        this.NameThread = $"[{Documento.CTe.GetEnumDescription()}] - Autorização";
        var email = string.Empty;
        this.CorrectData(context, t008, false);

        using (var dbTransaction = context.Database.BeginTransaction(IsolationLevel.ReadCommitted))
        {
            try
            {
                DoWork_Envia(context, t008);
                // In contingency the customer e-mail stays empty, so no e-mail request is queued
                // for a document that SEFAZ has not yet authorized.
                if (!this.IsInContingenciaOffLine_CTe)
                    email = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes != null ? t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.EMail : string.Empty;

                // The copy count comes from the note model's setting and drops to zero when the
                // request does not ask for a printout.
                short qtdeVias = (short)t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.QtdeCopiasNFe;
                if (!t008.T008_IsPrintDANFE) qtdeVias = 0;
                // Outside contingency the request is finished and leaves the queue; in contingency
                // it stays queued for another attempt.
                if (!this.IsInContingenciaOffLine_CTe)
                    base.t008_Remove(context, t008);
                else
                {
                    // Only the first pass prints, because the attempt count grows and
                    // T008_IsPrintDANFE is cleared, so later passes hit the zero-copy rule above.
                    // Example: a model with 2 copies, printing asked for and zero attempts prints
                    // 2 copies now and 0 on every retry.
                    if (t008.T008_NumeroTentativas > 0 && !t008.T008_IsPrintDANFE)
                        qtdeVias = 0;
                    t008.T008_NumeroTentativas++;
                    t008.T008_IsPrintDANFE = false;
                }
                context.SaveChanges();
                dbTransaction.Commit();
                // Print opens its own context, so it runs only after this transaction has
                // committed.
                this.Print(t008, qtdeVias, email);
            }
            catch (CommunicationException e) { StatusPdvServiceDFe(t008.T008_Modelo, false); T008_SaveError(context, t008, e.FullMessage(showStackTrace: false), dbTransaction); }
            catch (SolicitacaoCanceladaException) { try { dbTransaction.Rollback(); } catch { } }
            catch (WrongSefazWSVersionException) { T008_SaveError(context, t008, "Versão do XML não suportada! Entre em contato com o SUPORTE!", dbTransaction); }
            catch (DbUpdateConcurrencyException) { context = null; }
            catch (CertificateExpirationException ex) { BaseController.EventLog_Write_DFe(ex.FullMessage(showStackTrace: false), this.NameThread, enum_Notification.erro); T008_SaveError(context, t008, ex.FullMessage(showStackTrace: false), dbTransaction); StatusPdvServiceDFe(string.Empty, true); Framework.Infra.Common.ParaServico(enum_ServiceOrApp.Service); }
            catch (TryAgainException) { BaseController.EventLog_Write_DFe($"Falha ao transmitir DF-e. Tentativa {t008.T008_NumeroTentativas} de 3", this.NameThread, eEvent: enum_Notification.Info); T008_SaveError(context, t008, "Tentativas de transmissão do DF-e excedidas! Entre em contato com o SUPORTE!", dbTransaction); }
            catch (InvalidOperationException ex) { BaseController.EventLog_Write_DFe(ex.Message, this.NameThread, enum_Notification.erro); T008_SaveError(context, t008, ex.FullMessage(showStackTrace: false), dbTransaction); }
            catch (Exception ex) { BaseController.EventLog_Write_DFe($"{ex.FullMessage(showStackTrace: false)}\n\nStack:\n{ex.StackTrace}", this.NameThread, enum_Notification.erro); T008_SaveError(context, t008, ex.FullMessage(showStackTrace: false), dbTransaction); }
            finally { StatusPdvServiceDFe(t008.T008_Modelo, !this.IsInContingenciaOffLine_CTe); }
        }
    }

    public string Download(ContextModel context, T008_Nfe_Solicitacoes t008)
    {
        // CT-e não suporta download por chave (produção)! Retornar VAZIO!
        return string.Empty;
    }

    /// <summary>
    /// Runs one event request. A CertificateExpirationException, which DoWork_Events rethrows as a
    /// plain Exception, ends up logged here like any other failure.
    /// </summary>
    public void Eventos(ContextModel context, T008_Nfe_Solicitacoes t008)
    {
        this.NameThread = $"[{Documento.CTe.GetEnumDescription()}] - Eventos";

        try
        {
            DoWork_Events(context, t008);
        }
        catch (DbUpdateConcurrencyException) { context = null; }
        catch (Exception e) { BaseController.EventLog_Write_DFe(e.FullMessage(showStackTrace: false), this.NameThread, enum_Notification.erro); }
    }

    /// <summary>
    /// Runs periodic upkeep from the shared schedule. Stored returns are checked again once at
    /// least one minute has passed since the last check, and the SEFAZ clock is read again after at
    /// least 30 minutes. Each stored time is updated only after its step returns, so a step that
    /// throws leaves its time unchanged. Errors here are only logged.
    /// </summary>
    public void Outros(ContextModel context)
    {
        this.NameThread = $"[{Documento.CTe.GetEnumDescription()}] - Outros";

        try
        {
            if (BaseController.GetDateControl((int)DateTimeMaintenance.VerificacaoDados, DateIntervalEnum.Minutos, MaintenceDateControl) >= 1)
            {
                this.VerificaXml();
                BaseController.SetDateControl((int)DateTimeMaintenance.VerificacaoDados, MaintenceDateControl);
            }

            if (BaseController.GetDateControl((int)DateTimeMaintenance.SefazTime, DateIntervalEnum.Minutos, MaintenceDateControl) >= 30)
            {
                this.DoWork_GetDateTimeSefaz();
                BaseController.SetDateControl((int)DateTimeMaintenance.SefazTime, MaintenceDateControl);
            }
            context.SaveChanges();
        }
        catch (Exception ex)
        {
            BaseController.EventLog_Write_DFe($"{ex.FullMessage(showStackTrace: false)}", this.NameThread, enum_Notification.erro);
        }
    }

    public void AssistenteXml_InsertXml(ContextModel context, T009_Nfe_Retornos? t009, InconsistentData? item, ObservableCollection<OrphanProduct> orphanProducts, ObservableCollection<InconsistentData> tempFaults)
    {
    }

    public void AssistenteXml_ValidateMovimento(ContextModel dbContext, T009_Nfe_Retornos T009, ObservableCollection<InconsistentData> tempFaults, InconsistentData? fault = null)
    {
    }

    #region Envio
    /// <summary>
    /// Builds and validates the CT-e, sends it synchronously and stores the result. The outer loop
    /// repeats only when the reply is empty (DfeEmptyReturnMessage); every other path ends at the
    /// final break or throws. Rejections are logged with the request and the reply, then rethrown
    /// as a plain Exception, which Autorizacao saves on the request.
    /// </summary>
    private void DoWork_Envia(ContextModel context, T008_Nfe_Solicitacoes t008)
    {
        var xmlRetorno = string.Empty;
        var codigosContingências = new List<int>();
        var returnMsg = string.Empty;
        // Counts passes through the loop and is handed to ValidateContingencia by reference.
        var i = 0;
        var Parameters = new ParametersMakeXml { T008 = t008, CTe_Fiscal = new CTe_AutorizacaoXml { Envio = new CTe_EnvioXml() } };

        while (true)
        {
            try
            {
                i++;
                // The emitter's UF and the service data are looked up again on each pass.
                var Uf = this.Get_UfEmitente(context, t008);
                Parameters.ServiceData = this.GetServiceData(Documentos, enum_DFe_ServicosSefaz.CTeRecepcaoSincV4, t008.T008_Modelo, Uf);

                var ServiceDataQrCode = this.GetServiceData(Documentos, enum_DFe_ServicosSefaz.cte_qrcode, t008.T008_Modelo, Uf);

                // The QR code URL is set only when a cte_qrcode service is configured for that
                // model and UF.
                if (ServiceDataQrCode is not null)
                    Parameters.CTe_Fiscal.QrdCode_Url = ServiceDataQrCode.url;

                

                #region createXML + validate
                try
                {
                    Parameters.CTe_Fiscal.Envio.Xml = this.DocXml.MakeXml(TipoEvento.Envio, Parameters);
                    // The schema set is chosen by the service version, so the XML must match the
                    // version of the endpoint found above.
                    XmlHandler.Validate(Parameters.CTe_Fiscal.Envio.Xml, XmlTools.GetXmlSchemaSet($"cte_v{Parameters.ServiceData.Versao}", this.DocXml.Doc));

                    this.ValidateContingencia(ref i, BaseController.IsContingenciaOffLineFenteDex_CTe, IsInContingenciaOffLine_CTe, Documento.CTe.GetAtt_Modelo(), Parameters.CTe_Fiscal.Envio.Xml, GetUfEmpresa.C005_ContigenciaCTeAtivada);

                    protCTe_Root protCte = null;

                    
                    var retorn = Helpers.SefazHelper.WsAutorizacao<retCTe>(Parameters.CTe_Fiscal.Envio.Xml, Parameters.ServiceData, this.Certificado, true);

                    Parameters.CTe_Fiscal.Envio.Objeto_Xml_Sinc = retorn;

                    protCte = Parameters.CTe_Fiscal.Envio.Objeto_Xml_Sinc.Protocolo;
                    returnMsg = Parameters.CTe_Fiscal.Envio.Objeto_Xml_Sinc.XmlRetorno;
                    // A reply has arrived, so the contingency flag is cleared before its status is
                    // examined.
                    this.IsInContingenciaOffLine_CTe = false;

                    // A missing protocol leaves the reply's own status and reason, which then
                    // decide the outcome.
                    var status = int.Parse(protCte == null ? retorn.CodigoStatus : protCte.infProt.CodigoStatus);
                    var motivo = protCte == null ? retorn.Resposta : protCte.infProt.Resposta;
                    var chave = protCte == null ? string.Empty : protCte.infProt.ChaveAcesso;

                    // Characters 6 to 19 of the key are compared with the company CNPJ. A protocol
                    // for another CNPJ is only logged, and its status is still processed below.
                    if (!string.IsNullOrEmpty(chave) && chave.Substring(6, 14).ToCPFCNPJ() != this.GetEmpresa.CNPJ)
                    {
                        var msg = new StringBuilder();
                        msg.Append($"A SEFAZ-{this.GetUfEmpresa.C005_Sigla} retornou um protocolo inválido para o documento!\n");
                        msg.Append("O serviço gerou uma solicitação de atualização [Tipo:12]!\n\n");
                        msg.Append($"PROTOCOLO retornoado:\n{returnMsg}\n\n");
                        BaseController.EventLog_Write_DFe(msg.ToString(), this.NameThread, eEvent: enum_Notification.Info);
                    }

                    // Codes in stats lead to the situation query loop and codes in
                    // stats_Contngencia raise UsoDenegadoException. Any other code of 200 or more
                    // is a rejection, and a code below 200 is accepted with the reply kept as the
                    // return message.
                    var stats = new List<int>() { 204, 539 };
                    var stats_Contngencia = new List<int>() { 205, 301, 302, 303 };

                    //204 Duplicidade de NF-e [chave de acesso já autorizada]
                    if (stats.Contains(status))
                    {
                        var Processada = false;

                        // Runs at most two situation queries: the first with the current key and
                        // the second with the same key after its emission type is flipped. An
                        // authorized answer adopts the returned key and rebuilds the XML with that
                        // protocol. A second failed query throws the original rejection status and
                        // reason.
                        while (true)
                        {
                            var retConsultaStatus = this.Svc_Consulta_Situacao(t008);//Vai consultar todas situações de DF-e 
                            returnMsg = retConsultaStatus.XmlRetorno;

                            if (int.Parse(retConsultaStatus.CodigoStatus) == (int)enum_CStat.Autorizado_o_uso_do_CTe)
                            {
                                Parameters.CTe_Fiscal.ProtocoloConsultaSituacao = retConsultaStatus;
                                t008.T008_ChaveAcesso = retConsultaStatus.Protocolo.infProt.ChaveAcesso;
                                t008.T008_IsContingenciaOffLine = t008.T008_ChaveAcesso.Substring(34, 1).Equals("9");
                                Parameters.CTe_Fiscal.Envio.Xml = this.DocXml.UpdateXml(TipoEvento.Envio, Parameters);
                                break;
                            }
                            else if (!Processada)
                            {
                                // Flips index 34 between '9', meaning contingency, and '1'. For
                                // example, a key with '1' there sets the flag and gets '9', and a
                                // key with '9' gets '1'.
                                Parameters.T008.T008_IsContingenciaOffLine = !t008.T008_ChaveAcesso.Substring(34, 1).Equals("9");// Ao trocar o modo, automaticamente troca também a chave
                                t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(34, 1).Insert(34, Parameters.T008.T008_IsContingenciaOffLine ? "9" : "1");
                                // 204 - Rejeição: Duplicidade de NF-e, com diferença na Chave de Acesso [16-43] = AAMM+CNPJ+mod+serie+nNF !!!!!!! (Trocar a chave de acesso para INUTILIZACAO, não vai rejeitar!)
                                t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(43, 1);//remove dv
                                // The check digit at index 43 depends on every earlier digit, so
                                // it is calculated again after the change.
                                t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Insert(43, this.CalculatingDv(t008.T008_ChaveAcesso));//adiciona dv calculado
                                Processada = true;
                            }
                            else
                                throw new NfRejectionException(status, motivo);
                        }
                    }

                    else if (stats_Contngencia.Contains(status))
                    {
                        throw new UsoDenegadoException(returnMsg);
                    }
                    else if (codigosContingências.Contains(status))
                    {
                        throw new ContingenciaOffLineException(motivo);
                    }
                    else if (status >= 200)//Erro nos dados, Avisar ao cliente
                    {
                        throw new NfRejectionException(status, motivo);
                    }
                    xmlRetorno = returnMsg;
                }
                catch (DfeEmptyReturnMessage) { continue; }
                catch (ContingenciaOffLineException ex1)
                {
                    // Contingency does not end the send. The request is marked, and its message
                    // joins the UF-specific contingency text with the reason. The XML is still
                    // saved and recorded below, without a return message.
                    this.IsInContingenciaOffLine_CTe = true;
                    t008.T008_IsContingenciaOffLine = true;
                    t008.T008_MensagemErro = string.Format(this.IsContingenciaOffLineMsg, this.GetUfEmpresa.C005_Sigla) + "\n" + ex1.Message;
                }
                #endregion

                // The value returned by SaveXmlToDisk replaces the sent XML and must deserialize
                // as CTeProc_Root for AddOrUpdateT009. VerificaXml then checks this single
                // request.
                Parameters.CTe_Fiscal.Envio.Xml = XmlTools.SaveXmlToDisk(Parameters.CTe_Fiscal.Envio.Xml, xmlRetorno, t008.T008_ChaveAcesso, BaseController.SettingFileStatic.Config_Dfe_PastaXml, Parameters.ServiceData.Versao, this.DocXml.Doc);
                this.AddOrUpdateT009(context, t008, Parameters.CTe_Fiscal.Envio.Xml);
                this.VerificaXml(t008);
            }
            catch (WrongTypeResponseSefaz e)
            {
                TrataExcecaoRetorno("Envio de CT-e", e.Request, e.Response, e.FullMessage(showStackTrace: false), this.NameThread);
                throw new Exception(e.Message, e.InnerException);
            }
            catch (WrongSefazWSVersionException) { throw new WrongSefazWSVersionException(); }

            catch (NfRejectionException e)
            {
                // The rejection status goes to TimeZoneAdjust_Sefaz together with the shared CT-e
                // time zone, passed by reference, before the error is logged and rethrown.
                TimeZoneAdjust_Sefaz(e.cStat, ref BaseControllerSvc.TimeZoneCte);
                TrataExcecaoRetorno("Envio de CT-e", Parameters.CTe_Fiscal.Envio.Xml, returnMsg, e.FullMessage(showStackTrace: false), this.NameThread);
                throw new Exception(e.Message, e.InnerException);
            }
            break;
        }
    }

    /// <summary>
    /// Stores the processed XML as a T009 row, found by access key first and by IDNF second. The
    /// XML must deserialize as CTeProc_Root, or an InvalidOperationException carries it out. New
    /// rows are added. An existing row gets only the XML when IsAgregateEvento is set, and
    /// otherwise is rewritten only for contingency requests.
    /// </summary>
    private void AddOrUpdateT009(ContextModel context, T008_Nfe_Solicitacoes t008, string sXML, bool IsAgregateEvento = false)
    {
        var dataHoraRetorno = string.Empty;
        var chaveAcesso = string.Empty;
        var protocolo = string.Empty;
        var qrcodeparms = string.Empty;

        // A row stored under an older key is still found through its IDNF.
        var t009 = context.T009_Nfe_Retornos.FirstOrDefault(r => r.T009_ChaveAcesso == t008.T008_ChaveAcesso);

        if (t009 == null)
            t009 = context.T009_Nfe_Retornos.FirstOrDefault(r => r.T009_IDNF == t008.T008_IDNF);

        var xmlRetorno = XmlHandler.UnSerializer(sXML, typeof(CTeProc_Root));
        CTeRootNormal cteNormalProc = null;
        CTeRootOS cteOsProc = null;

        bool IsCte = true;


        if (xmlRetorno is CTeProc_Root)
        {
            // A proc holds either a normal CT-e or a CT-e OS, and IsCte picks which one supplies
            // the key and the QR code parameters.
            cteNormalProc = ((CTeProc_Root)xmlRetorno).CTe ?? null;
            cteOsProc = ((CTeProc_Root)xmlRetorno).CTeOS ?? null;
            protCTe_Root protCte = null;

            protCte = ((CTeProc_Root)xmlRetorno).Protocolo.FirstOrDefault();
            IsCte = cteNormalProc != null;
            // Substring(3) drops the three-character prefix of the Id, leaving the bare access
            // key.
            var chave = IsCte ? cteNormalProc.Dados.Id.Substring(3) : cteOsProc.Dados.Id.Substring(3);
            // A protocol is used only outside contingency, and its key must equal the key in the
            // document body or an InvalidOperationException is thrown.
            if (protCte != null && !this.IsInContingenciaOffLine_CTe)
            {
                dataHoraRetorno = protCte.infProt.DataRecebimento;
                chaveAcesso = protCte.infProt.ChaveAcesso;
                // When SEFAZ sends an empty protocol number, the IDNF followed by the current date
                // as yyyyMMdd is stored instead; for IDNF 57 that is 57 and then eight date
                // digits.
                protocolo = string.IsNullOrEmpty(protCte.infProt.Protocolo) ? $"{t008.T008_IDNF}{DateTime.Now:yyyyMMdd}" : protCte.infProt.Protocolo;

                if (chave != protCte.infProt.ChaveAcesso)
                    throw new InvalidOperationException($"A chave de acesso da DFe com a chave de acesso do protocolo retornado pela SEFAZ diferem!\n" +
                        $"Corpo: {chave} !\n" +
                        $"Prot.: {protCte.infProt.ChaveAcesso} !");
            }
            else
            {
                // With no usable protocol, because none came back or contingency is active, the
                // row takes the current time, the request's key and the IDNF-plus-date protocol.
                dataHoraRetorno = DateTime.Now.ToString();
                chaveAcesso = t008.T008_ChaveAcesso;
                protocolo = $"{t008.T008_IDNF}{DateTime.Now:yyyyMMdd}";
            }

            qrcodeparms = IsCte ? ((CTeProc_Root)xmlRetorno).CTe.InfSuplementar.qrCodCTe : ((CTeProc_Root)xmlRetorno).CTeOS.InfSuplementar.qrCodCTe;
        }
        else
        {
            throw new InvalidOperationException("Não foi possível deserializar o XML retornado!\n" + sXML);
        }

        if (t009 == null)
        {
            context.T009_Nfe_Retornos.Add(new T009_Nfe_Retornos
            {
                T009_DataHora_Retorno = DateTime.Parse(dataHoraRetorno),
                T009_DataHora_Solicitacao = t008.T008_DataHora,
                T009_IDNF = t008.T008_IDNF,
                T009_NumeroTentativas = t008.T008_NumeroTentativas,
                T009_XML_Zip = ZipFile.Compress_FileToDB(sXML),
                T009_NumeroImpressoes = 1,
                T009_ChaveAcesso = chaveAcesso,
                T009_Protocolo = protocolo,
                T009_Modelo = t008.T008_Modelo,
                T009_Estacao = t008.T008_Estacao,
                T009_UsuarioSO = t008.T008_UsuarioSO,
                T009_IsContingenciaOffLine = t008.T008_IsContingenciaOffLine,
                T009_QRCode = Utils.QRCode.GetImageQrCode(qrcodeparms),
                T009_QrCodeParams = qrcodeparms,

                NotasFiscais_Movimentos = t008.NotasFiscais_Movimentos
            });
        }
        else if (IsAgregateEvento)
        {
            // Event merges replace only the stored XML and keep the protocol, key and dates.
            t009.T009_XML_Zip = ZipFile.Compress_FileToDB(sXML);
        }
        else
        {
            // For a request not in contingency an existing row is left unchanged. The station and
            // the QR code parameters are filled only when they are still empty.
            if (!t008.T008_IsContingenciaOffLine) return;
            t009.T009_DataHora_Retorno = DateTime.Parse(dataHoraRetorno);
            t009.T009_XML_Zip = ZipFile.Compress_FileToDB(sXML);
            t009.T009_ChaveAcesso = chaveAcesso;
            t009.T009_Protocolo = protocolo;
            t009.T009_Estacao = t009.T009_Estacao ?? t008.T008_Estacao;

            if (string.IsNullOrEmpty(t009.T009_QrCodeParams) && !string.IsNullOrEmpty(qrcodeparms))
            {
                t009.T009_QrCodeParams = qrcodeparms;
            }
        }
    }

    /// <summary>
    /// Appends a signed event and its SEFAZ return to the stored proc XML of the document, found by
    /// key and then by IDNF among rows that have XML. An event type already present is not added
    /// again, so only the first event of each tpEvento is kept. The merged XML is written back
    /// through AddOrUpdateT009 in event mode, and nothing happens when no stored XML exists.
    /// </summary>
    private void AddOrUpdateXML(ContextModel context, T008_Nfe_Solicitacoes t008, string sXMLEnv, string sXMLRet)
    {
        var t009 = context.T009_Nfe_Retornos.FirstOrDefault(r => r.T009_ChaveAcesso == t008.T008_ChaveAcesso && r.T009_XML_Zip != null);

        if (t009 == null)
            t009 = context.T009_Nfe_Retornos.FirstOrDefault(r => r.T009_IDNF == t008.T008_IDNF && r.T009_XML_Zip != null);

        if (t009 != null)
        {
            var cteProc = XmlHandler.UnSerializer(t009.Get_T009_XML_Str(), typeof(CTeProc_Root)) as CTeProc_Root;
            var evento = XmlHandler.UnSerializer(sXMLEnv, typeof(eventoCTe)) as eventoCTe;
            var cteEventRet = XmlHandler.UnSerializer(sXMLRet, typeof(retEventoCT)) as retEventoCT;

            if (cteProc.Eventos == null) cteProc.Eventos = new List<procEventoCTe>();
            if (!cteProc.Eventos.Any(a => a.RetornoEvento.infEvento.tpEvento == cteEventRet.infEvento.tpEvento))
            {
                cteProc.Eventos.Add(new procEventoCTe { Evento = evento, RetornoEvento = cteEventRet });
                this.AddOrUpdateT009(context, t008, XmlHandler.DoSerializer(cteProc, "http://www.portalfiscal.inf.br/cte"), true);
            }
        }
    }

    /// <summary>
    /// Queries SEFAZ for the situation of the request's key, taking the UF from its first two
    /// characters and passing characters 20 and 21 to GetServiceData. By default the first reply is
    /// returned whatever its status. With IsTratarErroInterno, a status in StatesValidate returns
    /// at once; any other status runs Check_CodigoStatus and the query repeats. At most four
    /// requests are sent before an NfRejectionException carries the last status. The loop also ends
    /// if the key becomes empty.
    /// </summary>
    private retConsSitCTe Svc_Consulta_Situacao(T008_Nfe_Solicitacoes t008, bool IsTratarErroInterno = false)
    {
        var Uf = t008.T008_ChaveAcesso.Substring(0, 2);
        var Parameters = new ParametersMakeXml();
        var tentativas = 0;
        var tpAmb = t008.T008_ChaveAcesso.Substring(20, 2);

        Parameters.ServiceData = this.GetServiceData(Documentos, enum_DFe_ServicosSefaz.CteConsultaV4, tpAmb, Uf);

        retConsSitCTe retorno;
        do
        {
            // The key is trimmed and the query XML built again on each attempt, so a key changed
            // by Check_CodigoStatus is used on the next request.
            Parameters.CTe_Fiscal = new CTe_AutorizacaoXml { ChaveAcesso = t008.T008_ChaveAcesso.Trim() };

            retorno = Helpers.SefazHelper.WsConsultaProtocolo<retConsSitCTe>(this.DocXml.MakeXml(TipoEvento.ConsultaSitDFe, Parameters), Parameters.ServiceData, this.Certificado);

            if (!IsTratarErroInterno) return retorno;

            var status = int.Parse(retorno.CodigoStatus);
            if (this.StatesValidate.Contains(status)) return retorno;

            if (tentativas >= 3)
            {
                break;
            }

            tentativas++;
            this.Check_CodigoStatus(status, retorno.Resposta, t008);
        } while (!string.IsNullOrEmpty(t008.T008_ChaveAcesso));

        throw new NfRejectionException(int.Parse(retorno.CodigoStatus), retorno.Resposta);
    }
    #endregion

    #region Eventos
    /// <summary>
    /// Handles every request type other than authorization inside one read-committed transaction.
    /// The switch mostly sets the e-mail address and copy count. Reimpressao stores the PDF at
    /// once, and the SEFAZ event types go through Svc_Eventos. The request then leaves the queue or
    /// stays for a retry, the transaction commits, and Print queues any copy or e-mail.
    /// </summary>
    private void DoWork_Events(ContextModel context, T008_Nfe_Solicitacoes t008)
    {
        var email = string.Empty;
        short qtde_via = 0;

        using (var dbTransaction = context.Database.BeginTransaction(IsolationLevel.ReadCommitted))
        {
            try
            {
                switch (t008.T008_Tipo)
                {
                    // The customer entry is reloaded so that an address changed since the request
                    // was read is the one used.
                    case (int)enum_BeltaDex_T008.ReenvioEmail:
                        context.Entry(t008.NotasFiscais_Movimentos.NotasFiscais_Clientes).Reload();
                        if (t008.NotasFiscais_Movimentos.NotasFiscais_Clientes != null)
                            email = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.EMail;
                        break;
                    case (int)enum_BeltaDex_T008.Inutilizacao: qtde_via = 1; break;
                    // Reprints call Print with saveindb set, which stores the generated PDF on the
                    // T009 row; the e-mail is still empty here.
                    case (int)enum_BeltaDex_T008.Reimpressao: this.Print(t008, 0, email, true); break;

                    case (int)enum_BeltaDex_T008.Cancelamento:
                    case (int)enum_BeltaDex_T008.ConsultaProtocolo:
                    case (int)enum_BeltaDex_T008.CartaCorrecao: this.Svc_Eventos(context, t008); 
                        // Only the cancellation applies the model's settings for sending and
                        // printing a cancellation copy.
                        if (t008.T008_Tipo == (int)enum_BeltaDex_T008.Cancelamento)
                        {
                            // The model decides whether a cancellation copy goes by e-mail;
                            // without that setting any address is cleared.
                            if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsEnviarViaCancelamento)
                            {
                                if (!string.IsNullOrEmpty(t008.NotasFiscais_Movimentos.NotasFiscais_Clientes?.EMail))
                                    email = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.EMail;
                            }
                            else
                                email = string.Empty;
                            qtde_via = t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsEmitirViaCancelamento ? (short)1 : (short)0;
                        }
                        break;

                    // Copies of the printout go to the recipients stored on the request itself.
                    case (int)enum_BeltaDex_T008.EmitirCopiaDANFE: email = t008.T008_Destinatarios; break;
                }

                if (!this.IsInContingenciaOffLine_CTe)
                {
                    // Outside contingency only ManifestacaoDestinatario requests stay queued for
                    // reprocessing, and their second and later passes print nothing.
                    var allowedEventTypes = new List<int>
                    {
                        (int)enum_BeltaDex_T008.ManifestacaoDestinatario
                    };

                    //Following events are allowed to reprocess 
                    if (!allowedEventTypes.Contains(t008.T008_Tipo))
                        base.t008_Remove(context, t008);
                    else
                    {
                        //Ajuste para NAO imprimir mais de uma vez
                        if (t008.T008_NumeroTentativas > 0)
                            qtde_via = 0;
                        t008.T008_NumeroTentativas++;
                    }
                }
                else
                {
                    // In contingency every request stays queued and only its first pass prints.
                    if (t008.T008_NumeroTentativas > 0)
                        qtde_via = 0;
                    t008.T008_NumeroTentativas++;
                }

                context.SaveChanges();
                dbTransaction.Commit();

                this.Print(t008, qtde_via, email);
            }
            catch (InvalidDataCanRemoveException e)
            {
                // The request is dropped from the queue and the removal is committed, with the
                // reason kept in the log.
                BaseController.EventLog_Write_DFe($"Solicitação {t008.T008_Tipo}-{(enum_BeltaDex_T008)t008.T008_Tipo} de IDNF: {t008.T008_IDNF} foi removido da fila!\n{e.Message}", this.NameThread, eEvent: enum_Notification.Info);

                base.t008_Remove(context, t008);
                context.SaveChanges();
                dbTransaction.Commit();
            }
            catch (WrongTypeResponseSefaz e)
            {
                var msg = new StringBuilder();
                msg.Append("O servidor da SEFAZ devolveu um tipo de resposta INESPERADO!\n");
                msg.Append($"XML enviado:\n{e.Request.ToPrettyXml()}\n\n");
                msg.Append($"XML resposta:\n{e.Response.ToPrettyXml()}\n\n");
                BaseController.EventLog_Write_DFe(msg.ToString(), this.NameThread, eEvent: enum_Notification.Info);
                T008_SaveError(context, t008, e.Message + "\n\n Detalhes no LOG.", dbTransaction);
            }

            catch (TryAgainException)
            {
                // TryAgainException commits whatever the work saved and leaves the request queued,
                // with no error recorded.
                context.SaveChanges();
                dbTransaction.Commit();
            }
            catch (CommunicationException e)
            {
                T008_SaveError(context, t008, e.FullMessage(showStackTrace: false), dbTransaction);
            }
            catch (SolicitacaoCanceladaException) { try { dbTransaction.Rollback(); } catch { } }
            catch (WrongSefazWSVersionException) { T008_SaveError(context, t008, "Versão do XML não suportada! Entre em contato com o SUPORTE!", dbTransaction); }
            catch (DbUpdateConcurrencyException) { context = null; }
            catch (CertificateExpirationException e) { throw new Exception(e.Message); }
            catch (Exception e) { T008_SaveError(context, t008, e.FullMessage(showStackTrace: false), dbTransaction); }
        }
    }

    /// <summary>
    /// Sends one event request to SEFAZ. The event XML is built once, then serialized, signed over
    /// infEvento and validated against the event schema on every attempt. Three attempts are shared
    /// between status 578 and replies with no infEvento, and the last failure of either kind
    /// throws. After a final reply, the document's situation is queried and the status decides what
    /// is recorded.
    /// </summary>
    private void Svc_Eventos(ContextModel context, T008_Nfe_Solicitacoes t008)
    {
        var eventoCTe = new eventoCTe();
        var tentativas = 3;

        var Parameters = new ParametersMakeXml();

        var xmlDoc = new XmlDocument();
        var Xml = string.Empty;

        // The UF code and the event type numbers are kept as strings because they are compared
        // with string fields in T027 and in the event XML.
        var ufCode = this.GetUfEmpresa.C005_ID.ToString();
        var EnumCancelStr = ((int)enum_DFe_EventosNFev100.CANCELAMENTO).ToString();
        var CartaCorrecao = ((int)enum_DFe_EventosNFev100.CARTA_CORRECAO).ToString();

        // Characters 20 and 21 of the access key, together with the company UF, select the event
        // reception service.
        Parameters.ServiceData = this.GetServiceData(Documentos, enum_DFe_ServicosSefaz.CteRecepcaoEventoV4, t008.T008_ChaveAcesso.Substring(20, 2), ufCode);


        Parameters.T008 = t008;

        Parameters.Evento = new EventosXml()
        {
            Uf = ufCode,
            Versao = Parameters.ServiceData.Versao
        };

        // The built XML is turned into an object so that its event time can be changed between
        // attempts.
        var strXML = this.DocXml.MakeXml(TipoEvento.Eventos, Parameters);
        eventoCTe = XmlHandler.UnSerializer(strXML, typeof(eventoCTe)) as eventoCTe;


               while (!tentativas.Equals(0))
        {
            strXML = XmlHandler.DoSerializer(eventoCTe, "http://www.portalfiscal.inf.br/cte");
            strXML = XmlTools.Sign(strXML, this.Certificado, "infEvento", "eventoCTe", this.IsCertificateBD);



            // The signed XML is loaded into a document and validated against the event's schema
            // before every send.
            xmlDoc.LoadXml(strXML);

            XmlHandler.Validate(xmlDoc.InnerXml, XmlTools.GetXmlSchemaSet(Parameters.Evento.Schema, this.DocXml.Doc));

            var retEvento = Helpers.SefazHelper.WsRecepcaoEvento<retEventoCT>(strXML, Parameters.ServiceData, this.Certificado);

            if (retEvento.infEvento != null)
            {
                Xml = retEvento.XmlRetorno;

                var retxml = XElement.Parse(Xml);
                var status = int.Parse(retEvento.infEvento.cStat);
                var motivo = retEvento.infEvento.xMotivo;

                // The event time keeps its first 19 characters and takes the six-character offset
                // from the last dhRegEvento in the reply, so the resend carries the SEFAZ time
                // zone.
                if (status == 578 && !tentativas.Equals(0))
                {
                    // Segunda tentativa de envio, a SEFAZ retorna a data e hora do InfProtCT no dhRegEvento do retEventoCT
                    var dataHoraSefaz = retxml.Descendants(ExtensionsUsage.GetXName("dhRegEvento", this.DocXml.Doc)).LastOrDefault().Value;

                    if (!eventoCTe.infEvento.DataHora_Evento.Substring(19, 6).Equals(dataHoraSefaz.Substring(19, 6)))
                    {
                        eventoCTe.infEvento.DataHora_Evento = eventoCTe.infEvento.DataHora_Evento.Substring(0, 19) + dataHoraSefaz.Substring(19, 6);
                    }
                    tentativas--;
                    if (tentativas.Equals(0))
                        throw new NfRejectionException(status, motivo);
                    continue;
                }
                else
                {
                    // Any other status ends the retries; the situation query below runs once for
                    // every final reply.
                    tentativas = 0;
                }


                var returnConsultaStatus = this.Svc_Consulta_Situacao(t008);//Vai consultar todas situações de DF-e 

                switch (status)
                {
                    // Accepted: the registration time and protocol number found in the reply go on
                    // the T027 record, and the event is merged into the stored XML.
                    case 135:
                        if (retxml.Descendants(ExtensionsUsage.GetXName("dhRegEvento", this.DocXml.Doc)).FirstOrDefault() != null)
                            Parameters.Evento.T027.T027_dhRegEvento = DateTime.Parse(retxml.Descendants(ExtensionsUsage.GetXName("dhRegEvento", this.DocXml.Doc)).FirstOrDefault().Value);
                        if (retxml.Descendants(ExtensionsUsage.GetXName("nProt", this.DocXml.Doc)).FirstOrDefault() != null)
                            Parameters.Evento.T027.T027_Protocolo = retxml.Descendants(ExtensionsUsage.GetXName("nProt", this.DocXml.Doc)).FirstOrDefault().Value;

                        this.AddOrUpdateXML(context, t008, strXML, retxml.ToString());
                        break;
                    // For these codes the cancellation already registered at SEFAZ is taken from
                    // the situation query. That query must report 101. Other cancellation rows for
                    // the same key are deleted, and this one takes sequence 1 with the SEFAZ time
                    // and protocol. With no cancellation in the reply an InvalidOperationException
                    // is thrown.
                    case 218:
                    case 220:
                    case 501:
                    case 580:
                        var Procs = returnConsultaStatus.ProtocoloEvento.FirstOrDefault(e => e.RetornoEvento.infEvento.tpEvento == EnumCancelStr);
                        if (Procs != null)
                        {
                            if (int.Parse(returnConsultaStatus.CodigoStatus) != 101) throw new Exception(returnConsultaStatus.Resposta);
                            context.T027_EventosNFe.RemoveRange(context.T027_EventosNFe.Where(e => e.T027_Tipo.Equals(EnumCancelStr) && e.T027_ChaveAcesso.Equals(Parameters.Evento.T027.T027_ChaveAcesso) && !e.T027_Id.Equals(Parameters.Evento.T027.T027_Id)).ToList());
                            context.SaveChanges();

                            Parameters.Evento.T027.T027_Sequencial = 1;
                            Parameters.Evento.T027.T027_dhRegEvento = DateTime.Parse(Procs.RetornoEvento.infEvento.dhRegEvento);
                            Parameters.Evento.T027.T027_Protocolo = Procs.RetornoEvento.infEvento.nProt;
                        }
                        else
                            throw new InvalidOperationException(motivo + "\nProtocolo de cancelamento não encontrado!");
                        break;

                    case 573://Duplicidade de registro de evento 
                    case 631://Duplicidade de evento com numero de sequencia e DateTime das mesmas tbs (Elementos do arquivo nSeqEvento e dhEvento)
                        // A duplicate makes VerificaXml check this request's stored return against
                        // SEFAZ.
                        this.VerificaXml(t008);
                        break;

                    // Status 650 ends the loop without recording anything.
                    case 650:
                        break;

                    default:
                        throw new NfRejectionException(status, motivo);
                }
                // The situation query's reply, not the event reply, is what gets saved to disk
                // below.
                Xml = returnConsultaStatus?.XmlRetorno;
                break;
            }
            else
            {
                // A reply without infEvento uses up one of the three attempts.
                tentativas--;
                if (tentativas.Equals(0))
                    throw new InvalidOperationException("Evento sem resposta do serviço da SEFAZ.");
            }
        }

        // Correction letters and cancellations need the T009 row on Parameters.Evento or an
        // exception is thrown. Its XML is saved to disk with the situation reply, and a
        // cancellation also sets IsEstornado on the movement.
        if (Parameters.Evento.T027.T027_Tipo.Equals(CartaCorrecao) || Parameters.Evento.T027.T027_Tipo.Equals(EnumCancelStr))
        {
            if (Parameters.Evento.T009 == null)
                throw new Exception($"Retorno da nota com chave de acesso nº {t008.T008_ChaveAcesso} não encontrado. Contate o suporte!");

            Parameters.Evento.T009.T009_XML_Zip = XmlTools.SaveXmlToDisk(Parameters.Evento.T009.Get_T009_XML_Zip(), Xml, Parameters.Evento.T009.T009_ChaveAcesso, BaseController.SettingFileStatic.Config_Dfe_PastaXml, Parameters.ServiceData.Versao, this.DocXml.Doc);
            if (Parameters.Evento.T027.T027_Tipo.Equals(EnumCancelStr))
                Parameters.Evento.T009.NotasFiscais_Movimentos.IsEstornado = true;
        }
    }
    #endregion

    /// <summary>
    /// Refreshes the shared CT-e clock offset and time zone. With Config_Dfe_IsUseTimeSefaz set,
    /// TimeAdjustCte becomes SEFAZ time minus local time when the status query succeeds and about
    /// zero when it fails. Without that setting the offset is zero and the local offset is used.
    /// Example: a SEFAZ clock two minutes ahead of the local one gives an offset of two minutes.
    /// </summary>
    private void DoWork_GetDateTimeSefaz()
    {
        if (BaseController.SettingFileStatic.Config_Dfe_IsUseTimeSefaz)
        {
            DateTime datahoraws = default;
            short tentativas = 0;

            // Version errors repeat the query up to three more times, and after the fourth the
            // loop ends with TimeAdjustCte unchanged. Every other outcome runs once.
            while (true)
            {
                try { BaseControllerSvc.TimeAdjustCte = Svc_Consulta_StatusServidorSefaz(ref datahoraws, ref BaseControllerSvc.TimeZoneCte) ? datahoraws.Subtract(DateTime.Now) : DateTime.Now.Subtract(DateTime.Now); }
                catch (WrongTypeResponseSefaz e)
                {
                    var msg = new StringBuilder();
                    msg.Append("O servidor da SEFAZ devolveu um tipo de resposta INESPERADO!\n");
                    msg.Append($"XML enviado:\n{e.Request.ToPrettyXml()}\n\n");
                    msg.Append($"XML resposta:\n{e.Response.ToPrettyXml()}\n\n");
                    BaseController.EventLog_Write_DFe(msg.ToString(), this.NameThread, eEvent: enum_Notification.Info);
                    BaseControllerSvc.TimeAdjustCte = DateTime.Now.Subtract(DateTime.Now);
                }
                catch (WrongSefazWSVersionException) { tentativas++; if (tentativas <= 3) continue; }
                catch (Exception e)
                {
                    BaseControllerSvc.TimeAdjustCte = DateTime.Now.Subtract(DateTime.Now);
                    BaseController.EventLog_Write_DFe($"Ocorreu um erro ao tentar obter o status do serviço ({this.DocXml.Doc.GetAtt_Modelo()}) - SEFAZ-{this.GetUfEmpresa.C005_Sigla}!\n\n{e.FullMessage(showStackTrace: false)}", this.NameThread, eEvent: enum_Notification.Info);
                }
                break;
            }

            // If SEFAZ supplied no time zone, the local UTC offset in zzz form is used.
            if (string.IsNullOrEmpty(BaseControllerSvc.TimeZoneCte))
                BaseControllerSvc.TimeZoneCte = DateTime.Now.ToString("zzz");
        }
        else
        {
            BaseController.EventLog_Write_DFe($"O TSDFe está configurado para utilizar o data/horário do S.0.!", this.NameThread, eEvent: enum_Notification.Info);
            BaseControllerSvc.TimeAdjustCte = new TimeSpan(0);
            BaseControllerSvc.TimeZoneCte = DateTime.Now.ToString("zzz");
        }
    }

    /// <summary>
    /// Asks the SEFAZ status service for the company's UF. A status XML that fails validation
    /// returns false without sending. When SEFAZ reports the service in operation, the first 19
    /// characters of the reply time become datahoraws and the last six become the time zone. Any
    /// other status is logged and returns false.
    /// </summary>
    protected bool Svc_Consulta_StatusServidorSefaz(ref DateTime datahoraws, ref string timeZoneSefaz)
    {
        ParametersMakeXml Parameters = new ParametersMakeXml();
        var ufCode = this.GetUfEmpresa.C005_ID.ToString();

        Parameters.ServiceData = this.GetServiceData(Documentos, enum_DFe_ServicosSefaz.CteStatusServicoV4, this.DocXml.Doc.GetAtt_Modelo(), ufCode);

        var Xml = this.DocXml.MakeXml(TipoEvento.ConsultaStatusSefaz, Parameters);

        if (!XmlHandler.Validate(Xml, XmlTools.GetXmlSchemaSet($"consStatServCTe_v{Parameters.ServiceData.Versao}", this.DocXml.Doc)))
            return false;

        var retorno = Helpers.SefazHelper.WsStatusServico<retConsStatServCTe>(Xml, Parameters.ServiceData, this.Certificado);

        string statcode = retorno.CodigoStatus;
        string mot = retorno.Resposta;

        if (int.Parse(statcode) == (int)enum_CStat.Serviço_em_Operação)
        {
            var xml_ret = retorno.XmlRetorno.ToPrettyXml();
            // The reply's return time is preferred, and the reception time is used when it is
            // null.
            var data = retorno.DataHoraRetorno ?? retorno.DataHoraRecebimento;
            datahoraws = DateTime.Parse(data.Substring(0, 19));

            BaseController.EventLog_Write_DFe($"Horário obtido do servidor SEFAZ (UF:{ufCode} - MODELO:{this.DocXml.Doc.GetAtt_Modelo()}): {datahoraws}\nXml Retorno:\n{xml_ret}", this.NameThread, enum_Notification.aviso);
            var timezonews = data.Substring(data.Length - 6);
            if (timeZoneSefaz != timezonews) timeZoneSefaz = timezonews;

            return true;
        }
        else
            BaseController.EventLog_Write_DFe($"Ocorreu um erro ao tentar obter o status do serviço!\n{statcode} - {mot}\nXml Retorno:\n{retorno.XmlRetorno}", this.NameThread, enum_Notification.erro);

        return false;
    }

    #region OtherMethods
    /// <summary>
    /// Checks stored returns against SEFAZ in a context of its own. With a request, every return of
    /// its IDNF is checked, and SEFAZ is queried only when the stored XML fails the checks below.
    /// Without a request, up to ten of the newest unchecked returns of this model from the last
    /// three months are always queried. Each return is saved separately. Only a finished check or a
    /// rejection sets the check dates, so other failures leave the return to be picked up again.
    /// </summary>
    private void VerificaXml(T008_Nfe_Solicitacoes t008 = null)
    {
        try
        {
            using (var dbContext = base.GetContextModel())
            {
                var modelo = this.DocXml.Doc.GetAtt_Modelo();
                List<T009_Nfe_Retornos> retornos = null;

                if (t008 != null)
                    retornos = dbContext.T009_Nfe_Retornos.Where(a => a.T009_IDNF.Equals(t008.T008_IDNF)).ToList();
                else
                    retornos = dbContext.T009_Nfe_Retornos.Where(a => new[] { modelo }.Contains(a.T009_Modelo) && a.T009_dtVerificacao == null && EFCoreFunctions.SqlDateDiff("MONTH", a.T009_DataHora_Retorno, DateTime.Now) <= 3)
                                                          .OrderByDescending(a => a.T009_IDNF)
                                                          .Take(10)
                                                          .ToList();

                foreach (var retorno in retornos)
                {
                    var verificado = false;
                    T008_Nfe_Solicitacoes t008_ = null;

                    if (t008 == null) 
                    {
                        // A request is built in memory only to carry the return's key and model
                        // into the queries below.
                        t008_ = new T008_Nfe_Solicitacoes 
                        {
                            T008_IDNF = retorno.T009_IDNF,
                            T008_DataHora = DateTime.Now,
                            T008_NumeroTentativas = 0,
                            T008_Tipo = (int)enum_BeltaDex_T008.ConsultaSolicitacoes,
                            T008_ChaveAcesso = retorno.T009_ChaveAcesso,
                            T008_Estacao = Environment.MachineName,
                            T008_IsPrintDANFE = false,
                            T008_Modelo = retorno.T009_Modelo,
                            T008_IsContingenciaOffLine = false,
                            T008_UsuarioSO = "FENTEDEX"
                        };
                    }
                    else
                        t008_ = t008;

                    try
                    {
                        var t009Xml = retorno.Get_T009_XML_Str();

                        // Without a request every return needs a query; with one, the stored XML
                        // decides.
                        bool comandErr = t008 == null;

                        if (!comandErr && !string.IsNullOrEmpty(t009Xml))
                        {
                            CTeProc_Root CTeRootProc = null;

                            try
                            {
                                CTeRootProc = XmlHandler.UnSerializer(t009Xml, typeof(CTeProc_Root)) as CTeProc_Root;
                            }
                            catch { }

                            if (CTeRootProc != null)
                            {
                                // The key is taken from the stored document body, overriding the
                                // request's.
                                t008_.T008_ChaveAcesso = CTeRootProc.CTe.Dados.Id.Substring(3);

                                // A query is needed when there is no authorized protocol, when
                                // that protocol's key differs from the body's, or when the XML has
                                // no Signature text.
                                comandErr = !CTeRootProc.Protocolo.Any(a => a.infProt.CodigoStatus == ((int)enum_CStat.Autorizado_o_uso_do_CTe).ToString());

                                if (!comandErr)
                                {
                                    var infProt = CTeRootProc.Protocolo.FirstOrDefault(a => a.infProt.CodigoStatus == ((int)enum_CStat.Autorizado_o_uso_do_CTe).ToString()).infProt;
                                    var infCte = CTeRootProc.CTe;
                                    comandErr = (infProt.ChaveAcesso != infCte.Dados.Id.Substring(3));
                                }

                                if (!comandErr)
                                {
                                    comandErr = !t009Xml.Contains("Signature");
                                }
                            }
                        }
                        else if (!comandErr)
                        {
                            BaseController.EventLog_Write_DFe($"Documento eletronico com chave [{t008_.T008_ChaveAcesso}] sem XML, Avaliar se podemos criar uma T008 em contingencia para envio!", this.NameThread, enum_Notification.erro);
                        }                      

                        // Returns whose XML holds retInutNFe are never queried.
                        if (comandErr && !t009Xml.Contains("retInutNFe"))
                        {
                            // A missing key is rebuilt from the movement's date, model, series,
                            // number and random code and from the return's contingency flag.
                            if (string.IsNullOrEmpty(t008_.T008_ChaveAcesso))
                                t008_.T008_ChaveAcesso = this.GetChaveAcesso(retorno.NotasFiscais_Movimentos.DataHora_Movimento.Value,
                                                                             retorno.T009_Modelo,
                                                                             retorno.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Serie,
                                                                             retorno.NotasFiscais_Movimentos.Numero_Nota_Fiscal,
                                                                             retorno.NotasFiscais_Movimentos.CodigoAleatorio, retorno.T009_IsContingenciaOffLine);

                            var returnSvcCSit = Svc_Consulta_Situacao(t008_);

                            if (returnSvcCSit != null)
                            {                                
                                if (returnSvcCSit.Protocolo != null)
                                {
                                    AtualizaProtocolo(dbContext, t008_, returnSvcCSit);
                                    // The changes are saved and the return reloaded because
                                    // AtualizaProtocolo and AtualizaStatus query T009 again and may change it.
                                    dbContext.SaveChanges();
                                    dbContext.Entry(retorno).Reload();                                 
                                }

                                if (returnSvcCSit.ProtocoloEvento != null && returnSvcCSit.ProtocoloEvento.Any())
                                {
                                    AtualizaStatus(dbContext, t008_, returnSvcCSit);
                                    dbContext.SaveChanges();
                                    dbContext.Entry(retorno).Reload();
                                }    
                                
                                // The stored XML is read again, as the updates above may have merged the
                                // protocol and events into it; those events carry their own signatures.
                                t009Xml = retorno.Get_T009_XML_Str();
                                // When the CTe element in the stored XML has no XML-DSig
                                // signature, it is signed over infCte and stored again.
                                if (XElement.Parse(t009Xml).DescendantsAndSelf(XName.Get("CTe", NamespacesDFe.SchemasDFeCte)).FirstOrDefault()?.Element(XName.Get("Signature", "http://www.w3.org/2000/09/xmldsig#")) == null)
                                {
                                    t009Xml = XmlTools.Sign(t009Xml, this.Certificado, "infCte", "CTe", this.IsCertificateBD);
                                    retorno.T009_XML_Zip = ZipFile.Compress_FileToDB(t009Xml);
                                }

                                BaseController.EventLog_Write_DFe($"Documento eletronico com chave [{t008_.T008_ChaveAcesso}] ATUALIZADA!", this.NameThread, eEvent: enum_Notification.Info);
                            }
                            else
                            {
                                BaseController.EventLog_Write_DFe($"Documento eletronico com chave [{t008_.T008_ChaveAcesso}] não encontrado na base da SEFAZ, Avaliar se podemos criar uma T008 em contingencia para envio!", this.NameThread, enum_Notification.erro);
                            }
                        }
                        verificado = true;
                    }
                    catch (NfRejectionException e)
                    {
                        if (new[] { (int)enum_CStat.Rejeição_CTe_não_consta_na_base_de_dados_da_SEFAZ }.Contains(e.cStat))
                            BaseController.EventLog_Write_DFe($"Documento eletronico com chave [{t008_.T008_ChaveAcesso}] não encontrado na base da SEFAZ, Avaliar se podemos criar uma T008 em contingencia para envio!", this.NameThread, enum_Notification.erro);
                        verificado = true;
                    }
                    catch (WrongTypeResponseSefaz e)
                    {
                        BaseController.EventLog_Write_DFe($"O servidor da SEFAZ devolveu um tipo de resposta INESPERADO!", NameThread, szXmlSend: e.Request, szXmlReceive: e.Response, eEvent: enum_Notification.Info);
                        T008_SaveError(dbContext, t008_, e.Message + "\nDetalhos no LOG.");
                    }
                    catch (CommunicationException e)
                    {
                        T008_SaveError(dbContext, t008_, e.FullMessage(showStackTrace: false));
                    }
                    catch (WrongSefazWSVersionException) { T008_SaveError(dbContext, t008_, "Versão do XML não suportada! Entre em contato com o SUPORTE!"); }
                    catch (CertificateExpirationException ex) { BaseController.EventLog_Write_DFe(ex.FullMessage(showStackTrace: false), NameThread, enum_Notification.erro); Framework.Infra.Common.ParaServico(enum_ServiceOrApp.Service); }
                    catch (TryAgainException) { BaseController.EventLog_Write_DFe($"Falha ao consultar o status do DF-e. Tentativa {t008_.T008_NumeroTentativas} de 3", NameThread, eEvent: enum_Notification.Info); T008_SaveError(dbContext, t008_, "Tentativas de consultar o status do DF-e excedidas! Entre em contato com o SUPORTE!"); }
                    finally
                    {
                        if (verificado)
                        {
                            retorno.T009_dtVerificacao = DateTime.Now;
                            retorno.T009_dtAtualizacaoStatusDFe = DateTime.Now;
                        }
                    }
                    dbContext.SaveChanges();
                }
            }
        }
        catch (Exception ex)
        {
            BaseController.EventLog_Write_DFe(ex.FullMessage(showStackTrace: false), this.NameThread, enum_Notification.erro);
        }
    }
    /// <summary>
    /// Brings the T009 row into line with a situation reply. The row is found by key. When the
    /// key's CNPJ characters match the company, a row found by IDNF is also accepted and takes the
    /// request's key. Any status above 101 throws. Otherwise the protocol, reception time and
    /// cancellation flag are updated and the reply is saved with the stored XML. No row found
    /// throws as well.
    /// </summary>
    private void AtualizaProtocolo(ContextModel context, T008_Nfe_Solicitacoes t008, retConsSitCTe consSitCTe)
    {
        var t009 = context.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_ChaveAcesso == t008.T008_ChaveAcesso);
        if (t009 == null && t008.T008_ChaveAcesso.Substring(6, 14).ToCPFCNPJ() == this.GetEmpresa.CNPJ)
        {
            t009 = context.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_IDNF == t008.T008_IDNF);
            t009.T009_ChaveAcesso = t008.T008_ChaveAcesso;
        }

        if (t009 != null)
        {
            var status = int.Parse(consSitCTe.CodigoStatus);
            var motivo = consSitCTe.Resposta;

            var msg = new StringBuilder("Status do DF-e de SAÍDA atualizado:\nChave:" + consSitCTe.ChaveAcesso);

            if (status > 101)
            {
                throw new InvalidOperationException($"Retorno inesperado da SEFAZ-{this.GetUfEmpresa.C005_Sigla}\nCódigo:{status}\nMotivo:{motivo}");
            }

            if (t009.T009_Protocolo != consSitCTe.Protocolo.infProt.Protocolo)
            {
                msg.Append($"\nProtolo: de{t009.T009_Protocolo} para {consSitCTe.Protocolo.infProt.Protocolo}");
                t009.T009_Protocolo = consSitCTe.Protocolo.infProt.Protocolo;
            }

            if (t009.T009_DataHora_Retorno != DateTime.Parse(consSitCTe.Protocolo.infProt.DataRecebimento))
            {
                msg.Append($"\nData/Hora Retorno: de{t009.T009_DataHora_Retorno} para {consSitCTe.Protocolo.infProt.DataRecebimento}");
                t009.T009_DataHora_Retorno = DateTime.Parse(consSitCTe.Protocolo.infProt.DataRecebimento);
            }

            if (!t009.NotasFiscais_Movimentos.IsEstornado && status == (int)enum_CStat.CTe_Cancelado)
            {
                msg.Append($"\nStatus: de Autorizada para Cancelada");
                t009.NotasFiscais_Movimentos.IsEstornado = true;
            }

            t009.T009_XML_Zip = XmlTools.SaveXmlToDisk(t009.Get_T009_XML_Zip(), consSitCTe.XmlRetorno, t009.T009_ChaveAcesso, BaseController.SettingFileStatic.Config_Dfe_PastaXml, consSitCTe.versao, this.DocXml.Doc);
        }
        else
            throw new InvalidOperationException($"A DF-e [{t008.T008_ChaveAcesso}] - Id [{t008.T008_IDNF}] não foi encontrada na base de dados.");
    }

    /// <summary>
    /// Applies a situation reply that has events to the T009 row and to the T027 events. The row is
    /// found as in AtualizaProtocolo and always gets a new status time. Protocol, time and
    /// cancellation change only when the reply's key matches the row's or the request's. If the
    /// stored body's key differs from the row's, the body is rewritten with the new key and
    /// emission type and signed again.
    /// </summary>
    private void AtualizaStatus(ContextModel context, T008_Nfe_Solicitacoes t008, retConsSitCTe consSitCTe)
    {
        // Only events of these types are copied from the reply; all others are ignored.
        var allowDFeEvents = new string[] { ((int)enum_DFe_EventosNFev100.CARTA_CORRECAO).ToString(),
                                            ((int)enum_DFe_EventosNFev100.CANCELAMENTO).ToString(),
                                            ((int)enum_DFe_EventosNFev100.REGISTRO_MULTIMODAL).ToString(),
                                            ((int)enum_DFe_EventosNFev100.INFORMACOES_GTV).ToString(),
                                            ((int)enum_DFe_EventosNFev100.COMPROVANTE_ENTREGA).ToString(),
                                            ((int)enum_DFe_EventosNFev100.CANCELAMENTO_COMPROVANTE_ENTREGA).ToString(),
                                            ((int)enum_DFe_EventosNFev100.PRESTACAO_DESACORDO).ToString()};

        var status = int.Parse(consSitCTe.CodigoStatus);
        var motivo = consSitCTe.Resposta;

        var t009 = context.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_ChaveAcesso == t008.T008_ChaveAcesso);
        if (t009 == null && t008.T008_ChaveAcesso.Substring(6, 14).ToCPFCNPJ() == this.GetEmpresa.CNPJ)
        {
            t009 = context.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_IDNF == t008.T008_IDNF);
            t009.T009_ChaveAcesso = t008.T008_ChaveAcesso;
        }

        if (t009 != null)
        {
            t009.T009_dtAtualizacaoStatusDFe = DateTime.Now;
            if (t009.T009_ChaveAcesso == consSitCTe.ChaveAcesso || t008.T008_ChaveAcesso == consSitCTe.ChaveAcesso)
            {
                var msg = new StringBuilder("Status do DF-e de SAÍDA atualizado:\nChave:" + consSitCTe.ChaveAcesso);

                switch (status)
                {
                    case (int)enum_CStat.Autorizado_o_uso_do_CTe:
                        {
                            if (t009.T009_Protocolo != consSitCTe.Protocolo.infProt.Protocolo)
                            {
                                msg.Append($"\nProtolo: de{t009.T009_Protocolo} para {consSitCTe.Protocolo.infProt.Protocolo}");
                                t009.T009_Protocolo = consSitCTe.Protocolo.infProt.Protocolo;
                            }

                            if (t009.T009_DataHora_Retorno != DateTime.Parse(consSitCTe.Protocolo.infProt.DataRecebimento))
                            {
                                msg.Append($"\nData/Hora Retorno: de{t009.T009_DataHora_Retorno} para {consSitCTe.Protocolo.infProt.DataRecebimento}");
                                t009.T009_DataHora_Retorno = DateTime.Parse(consSitCTe.Protocolo.infProt.DataRecebimento);
                            }
                            break;
                        }
                    case (int)enum_CStat.CTe_Cancelado:
                        {
                            if (!t009.NotasFiscais_Movimentos.IsEstornado)
                            {
                                msg.Append($"\nStatus: de Autorizada para Cancelada");
                                t009.NotasFiscais_Movimentos.IsEstornado = true;
                            }
                            break;
                        }
                }

                // The stored body is read back so that its key can be compared with the row's,
                // which may have just changed.
                var cteRoot = XmlHandler.UnSerializer(t009.Get_T009_XML_Str(), typeof(CTeProc_Root)) as CTeProc_Root;
                if (t009.T009_ChaveAcesso != cteRoot.CTe.Dados.Id.Substring(3))
                {
                    msg.Append($"\nChave Acesso: de {t009.T009_ChaveAcesso} para {cteRoot.CTe.Dados.Id.Substring(3)}");
                    cteRoot.CTe.Dados.Id = "CTe" + t009.T009_ChaveAcesso;
                    // The old signature no longer matches the new key, so it is dropped before signing again.
                    cteRoot.CTe.Signature = null;
                    // Index 34 of the key sets the emission type, and the contingency
                    // justification is kept only for type 9.
                    cteRoot.CTe.Dados.Identificacao.TipoEmissao = t009.T009_ChaveAcesso.Substring(34, 1);
                    if (cteRoot.CTe.Dados.Identificacao.TipoEmissao != "9")
                        cteRoot.CTe.Dados.Identificacao.JustificativaContingencia = null;

                    var xmlStr = XmlHandler.DoSerializer(cteRoot, "http://www.portalfiscal.inf.br/cte");                   
                    xmlStr = XmlTools.Sign(xmlStr, this.Certificado, "infCte", "CTe", this.IsCertificateBD);

                    t009.T009_XML_Zip = XmlTools.SaveXmlToDisk(ZipFile.Compress_FileToDB(xmlStr), consSitCTe.XmlRetorno, t009.T009_ChaveAcesso, BaseController.SettingFileStatic.Config_Dfe_PastaXml, consSitCTe.versao, this.DocXml.Doc);
                }
                else
                    t009.T009_XML_Zip = XmlTools.SaveXmlToDisk(t009.Get_T009_XML_Zip(), consSitCTe.XmlRetorno, t009.T009_ChaveAcesso, BaseController.SettingFileStatic.Config_Dfe_PastaXml, consSitCTe.versao, this.DocXml.Doc);

                if (t009.T009_IsContingenciaOffLine = t009.T009_ChaveAcesso.Substring(34, 1) == "9")
                {
                    msg.Append($"\nContingência: de {t009.T009_IsContingenciaOffLine} para {t009.T009_ChaveAcesso.Substring(34, 1) == "9"}");
                    t009.T009_IsContingenciaOffLine = t009.T009_ChaveAcesso.Substring(34, 1) == "9";
                }
            }
        }

        // Each allowed event is inserted into T027 or updated there, then merged into the stored
        // XML.
        foreach (var ProtocoloCancelamento in consSitCTe.ProtocoloEvento.Where(e => allowDFeEvents.Contains(e.RetornoEvento.infEvento.tpEvento)).ToList())
        {
            var evento = ProtocoloCancelamento.Evento.infEvento;

            var retorno = ProtocoloCancelamento.RetornoEvento.infEvento;
 
            var nSeqEvento = int.Parse(retorno.nSeqEvento);
            // An event is identified by key, type and sequence number, so the same sequence seen
            // again updates the existing row.
            var evConfOp = context.T027_EventosNFe.FirstOrDefault(e => e.T027_ChaveAcesso == t008.T008_ChaveAcesso && e.T027_Tipo == retorno.tpEvento && e.T027_Sequencial == nSeqEvento);

            if (evConfOp == null) 
            {
                context.T027_EventosNFe.Add(new T027_EventosNFe
                {
                    T027_ChaveAcesso = t008.T008_ChaveAcesso,
                    T027_dhEvento = DateTime.Parse(evento.DataHora_Evento),
                    T027_dhRegEvento = DateTime.Parse(retorno.dhRegEvento),
                    T027_Protocolo = retorno.nProt,
                    T027_Sequencial = int.Parse(retorno.nSeqEvento),
                    T027_Tipo = retorno.tpEvento,
                    T027_xTExto = retorno.detEvento?.CartaCorrecaoEvento?.Descricao,
                });
            }
            else if(retorno is not null)
            {
                evConfOp.T027_Protocolo = retorno.nProt;
                evConfOp.T027_dhRegEvento = DateTime.Parse(retorno.dhRegEvento);
                evConfOp.T027_xTExto = retorno.detEvento?.CartaCorrecaoEvento?.Descricao;
                // Updates are saved at once, while new rows wait for the caller's SaveChanges.
                context.SaveChanges();
            }


            var eventoStrXml = XmlHandler.DoSerializer(ProtocoloCancelamento.Evento, "http://www.portalfiscal.inf.br/cte");
            var returnXml = XmlHandler.DoSerializer(ProtocoloCancelamento.RetornoEvento, "http://www.portalfiscal.inf.br/cte");

            // The merge skips event types already present in the stored XML.
            this.AddOrUpdateXML(context, t008, eventoStrXml, returnXml);
        }
    }


    /// <summary>
    /// Produces the PDF and queues follow-up work in a context of its own. It returns at once when
    /// there are no copies, no e-mail and no request to save the PDF. Copies queue a single
    /// Reimpressao request carrying the PDF, and an address queues a ReenvioEmail request unless
    /// one already exists for the same IDNF and station. Errors are logged and rethrown, except for
    /// authorization and cancellation requests, whose transactions the caller has already
    /// committed.
    /// </summary>
    private void Print(T008_Nfe_Solicitacoes t008, short copias, string email, bool saveindb = false)
    {
        #region database print
        try
        {
            using (var Context = base.GetContextModel())
            {
                var orientacaoPapel = (Orientacao)BaseController.SettingFileStatic.Config_Dfe_PaginaOrientacao;
                var danfe = new byte[0];

                if (copias <= 0 && string.IsNullOrEmpty(email) && !saveindb) return;

                var t009 = Context.T009_Nfe_Retornos.FirstOrDefault(t => t.T009_IDNF == t008.T008_IDNF);

                if (t009 == null) throw new Exception($"Conhecimento transporte nº {t008.T008_IDNF} não encontrada.");

                // The PDF is generated only for these request types; otherwise the array stays
                // empty and is stored as null.
                if (new List<int> { (int)enum_BeltaDex_T008.Autorizacao, (int)enum_BeltaDex_T008.Cancelamento, (int)enum_BeltaDex_T008.Reimpressao, (int)enum_BeltaDex_T008.Inutilizacao, (int)enum_BeltaDex_T008.Reimpressao }.Contains(t008.T008_Tipo))
                {
                    danfe = this.Print_Pdf(t008, Context, t009.Get_T009_XML_Str(), orientacaoPapel);
                }

                if (saveindb) t009.T009_Danfe = danfe.Length != 0 ? danfe : null;

                if (copias > 0)
                {
                    Context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
                    {
                        T008_ChaveAcesso = t008.T008_ChaveAcesso,
                        T008_DataHora = t008.T008_DataHora,
                        T008_Estacao = t008.T008_Estacao,
                        T008_UsuarioSO = t008.T008_UsuarioSO,
                        T008_IDNF = t008.T008_IDNF,
                        T008_IsContingenciaOffLine = t008.T008_IsContingenciaOffLine,
                        T008_IsPrintDANFE = t008.T008_IsPrintDANFE,
                        T008_Modelo = t008.T008_Modelo,
                        T008_NumeroTentativas = 0,
                        T008_Tipo = (int)enum_BeltaDex_T008.Reimpressao,
                        T008_Danfe = danfe.Length != 0 ? danfe : null
                    });
                }

                if (!string.IsNullOrEmpty(email))
                {
                    if (!Context.T008_Nfe_Solicitacoes.Any(s => s.T008_IDNF.Equals(t008.T008_IDNF) && s.T008_Tipo.Equals((int)enum_BeltaDex_T008.ReenvioEmail) && s.T008_Estacao.Equals(t008.T008_Estacao)))
                    {
                        // The e-mail request always gets a newly generated PDF and the stored XML.
                        danfe = this.Print_Pdf(t008, Context, t009.Get_T009_XML_Str(), orientacaoPapel);
                        Context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
                        {
                            T008_ChaveAcesso = t008.T008_ChaveAcesso,
                            T008_DataHora = t008.T008_DataHora,
                            T008_Estacao = t008.T008_Estacao,
                            T008_UsuarioSO = t008.T008_UsuarioSO,
                            T008_IDNF = t008.T008_IDNF,
                            T008_IsContingenciaOffLine = t008.T008_IsContingenciaOffLine,
                            T008_IsPrintDANFE = t008.T008_IsPrintDANFE,
                            T008_Modelo = t008.T008_Modelo,
                            T008_NumeroTentativas = 0,
                            T008_Tipo = (int)enum_BeltaDex_T008.ReenvioEmail,
                            T008_Danfe = danfe.Length != 0 ? danfe : null,
                            T008_Destinatarios = email,
                            T008_XML = t009.Get_T009_XML_Str()
                        });
                    }
                }

                Context.SaveChanges();
            }
        }
        catch (Exception e)
        {
            BaseController.EventLog_Write_DFe(e.FullMessage(showStackTrace: false), this.NameThread, enum_Notification.erro);
            if (!new[] { (int)enum_BeltaDex_T008.Autorizacao, (int)enum_BeltaDex_T008.Cancelamento }.Contains(t008.T008_Tipo)) throw new Exception(e.Message, e.InnerException);
        }
        #endregion
    }

    /// <summary>
    /// Renders the document XML with the configured page orientation and returns the PDF bytes. The
    /// movement is looked up by IDNF, and its note model's logo is added when one is stored.
    /// </summary>
    private byte[] Print_Pdf(T008_Nfe_Solicitacoes t008, ContextModel Context, string Xml, Orientacao orientacaoPapel)
    {
        var danfeModel = Framework.DFe.Modelo.DanfeViewModelCreator.CriarDeStringXml(Xml, orientacaoPapel, true);

        #region bitmap handler
        using (Framework.DFe.Danfe danfe = new Framework.DFe.Danfe(danfeModel))
        {
            var movimento = Context.NotasFiscais_Movimentos.FirstOrDefault(a => a.Codigo == t008.T008_IDNF);

            if (movimento.Modelo_Notas_Fiscais.Logotipo != null)
                danfeModel.LogoMarca = new MemoryStream(movimento.Modelo_Notas_Fiscais.Logotipo);

            using (var ms = new MemoryStream())
            {
                danfe.Gerar();
                danfe.Salvar(ms);
                ms.Position = 0;

                return ms.ToArray();
            }
        }
        #endregion
    }
    #endregion
    #endregion
}
