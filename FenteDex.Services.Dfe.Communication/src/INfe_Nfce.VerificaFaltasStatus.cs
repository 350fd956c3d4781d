/*
 * Looks for outgoing NF-e and NFC-e documents (models 55 and 65) that never got a local request or
 * return record and asks SEFAZ about them. It also queues automatic manifestation events for
 * received documents and copies status-query results into the stored return row and its event
 * rows. VerificaFaltas drives its own SEFAZ queries and calls SaveChanges per document.
 * AtualizaStatus and AtualizaProtocolo only change tracked entities, so their caller must save the
 * context afterwards. Consulta_RetornoAutorizacao tries a receipt query through
 * Svc_Consulta_Recibo first and falls back to a situation query. All of them share instance state
 * such as Certificado, DocXml, Documentos and NameThread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.Infra;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.DataContract;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using FenteDex.Services.Dfe.Communication.Helpers;
using System.ServiceModel;
using FenteDex.Framework.Model.Functions;
using static FenteDex.Framework.Infra.Common;
using ZipFile = FenteDex.Framework.InfraStandard.Commons.ZipFile;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce : ServiceController, IService
    {
        #region Generics methods
        /// <summary>
        /// Works through movements up to 90 days old that have no T008 request and no T009 return,
        /// excluding number-void records. Each one is queried at SEFAZ by access key, and a T009 is
        /// built from the authorized protocol when the document turns out to exist. Only the first
        /// ten matches, newest first, are handled per call. Any exception not caught inside the
        /// retry loop ends the whole run at the outer catch.
        /// </summary>
        private void VerificaFaltas(ContextModel context)
        {
            try
            {
                // Obtem os movimentos dos últimos 90 dias que ainda não possuem solicitação nem retorno
                List<long> Ids = context.Dapper_Query<long>(
                    @"SELECT a.Codigo FROM  NotasFiscais_Movimentos a WITH (NOLOCK) 
                        WHERE  a.Codigo NOT IN (SELECT a.T009_IDNF FROM [T009_Nfe_Retornos] a WITH (NOLOCK)) 
                        AND a.Codigo NOT IN (SELECT a.T008_IDNF FROM [T008_Nfe_Solicitacoes] a WITH (NOLOCK)) 
                        AND a.Codigo_Modelo IN (SELECT a.Código FROM [Modelo - Notas Fiscais] a WITH (NOLOCK) WHERE (a.Modelo IN ('55','65'))) 
                        AND (DATEDIFF(DAY, a.DataHora_Movimento, GETDATE()) <= 90) AND ISNULL(a.JustificativaDeCancelamento, '') NOT like 'Inutilizacao de numero de nota fiscal%'
                        ORDER BY a.DataHora_Movimento DESC"
                    ).ToList();

                // The raw SQL only yields ids, and the entities are then reloaded so their
                // navigation properties (such as Modelo_Notas_Fiscais) can be used. An empty id
                // list gives an empty loop and no SaveChanges call.
                List<NotasFiscais_Movimentos> movimentos = context.NotasFiscais_Movimentos.Where(a => Ids.Contains(a.Codigo)).OrderByDescending(a => a.DataHora_Movimento).Take(10).ToList();
                foreach (var movimento in movimentos)
                {
                    // Counts SEFAZ queries for this movement. It makes the second key a
                    // contingency key and, at the "count > 1" branch, limits each movement to two
                    // queries.
                    int count = 0;
                    // The loop normally runs once. It repeats only through the `continue` below,
                    // which retries with the contingency form of the key. Every other path breaks
                    // out or throws.
                    while (true)
                    {
                        // On the first pass count is 0, so the normal key is built. After one
                        // failed query count is 1, so the contingency variant is requested from
                        // the same emission date, model, series, number and random code.
                        string chave = GetChaveAcesso(
                            dtEmissao: movimento.DataHora_Movimento.Value,
                            modNF: movimento.Modelo_Notas_Fiscais.Modelo,
                            serieNF: movimento.Modelo_Notas_Fiscais.Serie,
                            NumeroNF: movimento.Numero_Nota_Fiscal,
                            codigoNF: movimento.CodigoAleatorio,
                            IsContigenciaOff: (count > 0)
                        );

                        // 1. Criar chave primaria T008
                        T008_Nfe_Solicitacoes t008 = new T008_Nfe_Solicitacoes()
                        {
                            T008_IDNF = movimento.Codigo,
                            T008_DataHora = DateTime.Now,
                            T008_NumeroTentativas = 0,
                            T008_Tipo = 1000, // Consulta
                            T008_ChaveAcesso = chave,
                            T008_Estacao = System.Environment.MachineName,
                            T008_IsPrintDANFE = false,
                            T008_Modelo = movimento.Modelo_Notas_Fiscais.Modelo,
                            T008_IsContingenciaOffLine = false,
                            T008_UsuarioSO = "EMISSOR",
                            NotasFiscais_Movimentos = movimento
                        };

                        // The rejection, unexpected-response, certificate and retry exceptions are
                        // handled here and end this movement only. Any other exception skips to
                        // the outer catch.
                        try
                        {
                            // Incremented before the query so that, when SEFAZ answers with a
                            // non-100 code on the second pass, count is 2 and the "count > 1"
                            // branch treats the document as absent.
                            count++;
                            // Passing false as the second argument is the same choice made in
                            // Consulta_RetornoAutorizacao. A null result means no usable answer
                            // and is only logged below.
                            FenteDex.Framework.DFe.NF.retConsSitNFe consSitNFe = Svc_Consulta_Situacao(t008, false);
                            if (consSitNFe != null)
                            {
                                // Status 100 means SEFAZ holds this document as authorized, so the
                                // local XML is rebuilt and stored as a T009. A non-numeric
                                // CodigoStatus makes int.Parse throw and ends the run at the outer
                                // catch.
                                if (100 == int.Parse(consSitNFe.CodigoStatus))
                                {
                                    // Fez sentido... agora basta montar o XML e criar o T009
                                    ParametersMakeXml parameters = new ParametersMakeXml()
                                    {
                                        T008 = t008,
                                        NFeNFCe_Fiscal = new NFeNFCe_AutorizacaoXml
                                        {
                                            Envio = new NFeNFCe_EnvioXml()
                                        },
                                    };

                                    // NFC-e (model 65) XML needs the QR-code service URLs for the
                                    // company's state and the CSC data, so they are looked up only
                                    // for that model.
                                    if (t008.T008_Modelo.Equals("65"))
                                    {
                                        FenteDex.Framework.InfraStandard.DataContract.ServicoSefaz serviceData = GetServiceData(Documentos, FenteDex.Framework.InfraStandard.Commons.Enumerators.enum_DFe_ServicosSefaz.ConsultaQRCode, "65", GetUfEmpresa.C005_ID.ToString());
                                        parameters.NFeNFCe_Fiscal.QrdCode_Url = serviceData.url;
                                        parameters.NFeNFCe_Fiscal.QrdCode_UrlChave = serviceData.UrlChave;
                                        parameters.DadosCscNFce = DadosCscNFce;
                                    }

                                    // The XML is regenerated locally from the movement data, then
                                    // parsed back into NFe_Root so it can be combined with the
                                    // protocol and events SEFAZ returned.
                                    parameters.NFeNFCe_Fiscal.Envio.Xml = DocXml.MakeXml(TipoEvento.Envio, parameters);
                                    // Joins the rebuilt document with the protocol and event list
                                    // returned by the situation query into one processed-document
                                    // root.
                                    var nfeProc_ = new NFeProc_Root()
                                    {
                                        NFe = FenteDex.Framework.InfraStandard.Commons.XmlHandler.UnSerializer(parameters.NFeNFCe_Fiscal.Envio.Xml, typeof(NFe_Root)) as NFe_Root,
                                        Protocolo = new List<protNFe_Root>() { consSitNFe.Protocolo },
                                        Eventos = consSitNFe.ProtocoloEvento
                                    };

                                    // Serializes the processed root under the portal fiscal NFe
                                    // namespace and hands it to AddOrUpdateT009. The row is
                                    // persisted only by the SaveChanges that follows the retry
                                    // loop.
                                    AddOrUpdateT009(context, t008, XmlHandler.DoSerializer(nfeProc_, "http://www.portalfiscal.inf.br/nfe"), false);

                                    BaseController.EventLog_Write_DFe(
                                        szMessage: $@"Documento eletronico com chave [{chave}] CRIADA - T009!",
                                        NameThread: NameThread
                                    , eEvent: enum_Notification.Info);
                                }
                                else if (count > 1)
                                {
                                    // Já tenho certeza que não existe na base da SEFAZ!
                                    throw new NfRejectionException(int.Parse(consSitNFe.CodigoStatus), consSitNFe.Resposta);
                                }
                                else if (Check_CodigoStatus(codigoStatus: int.Parse(consSitNFe.CodigoStatus), resposta: consSitNFe.Resposta, t008: t008) == false)
                                    break;
                                else
                                {
                                    // Parses both the key just built and the key now held by t008.
                                    // They start out equal, so this check only catches a change
                                    // made to t008's key during the query or the status check.
                                    objChaveAcesso _chave = GetChaveAcessoObjeto(chave);
                                    objChaveAcesso _t008 = GetChaveAcessoObjeto(t008.T008_ChaveAcesso);
                                    // Only CNPJ, number, model, series, random code and state code
                                    // are compared, so keys that differ in other parts still lead
                                    // to the contingency retry. A difference in any of these six
                                    // fields is reported as a rejection instead.
                                    if (_t008.Cnpj != _chave.Cnpj || _t008.NumeroNF != _chave.NumeroNF || _t008.Modelo != _chave.Modelo || _t008.Serie != _chave.Serie || _t008.CodigoNF != _chave.CodigoNF || _t008.CodigoUF != _chave.CodigoUF)
                                    {
                                        throw new NfRejectionException(int.Parse(consSitNFe.CodigoStatus), consSitNFe.Resposta);
                                    }
                                    // Retries with count now 1, so the next key is the contingency
                                    // one. Because count becomes 2 on that pass, any non-100
                                    // answer then ends in the rejection branch.
                                    continue;
                                }
                            }
                            else
                            {
                                // A null answer is only logged. No request is created here for
                                // contingency sending.
                                BaseController.EventLog_Write_DFe($@"Documento eletronico com chave [{t008.T008_ChaveAcesso}] não encontrado na base da SEFAZ, Avaliar se podemos criar uma T008 em contingencia para envio!", NameThread, enum_Notification.Warning);
                            }
                            // Reached after a successful T009 creation or a null answer, and ends
                            // the work on this movement.
                            break;
                        }
                        catch (NfRejectionException ex)
                        {
                            // Code 217 is logged as "not in the SEFAZ base". Every other rejection
                            // code, including the one thrown for differing key fields, gets the
                            // "differs from protocol" message.
                            if (new List<int>() { 217 }.Contains(ex.cStat))
                            {
                                // 217 - Documento não consta na base da SEFAZ
                                BaseController.EventLog_Write_DFe($@"VerificaFaltas - Documento eletronico com chave [{chave}] não encontrado na base da SEFAZ, Avaliar se podemos criar uma T008 em contingencia para envio!", NameThread, enum_Notification.Warning);
                            }
                            else
                            {
                                BaseController.EventLog_Write_DFe($@"VerificaFaltas - Documento eletronico com chave [{chave}] não encontrado na base da SEFAZ, difere do retornado pelo protocolo [{t008.T008_ChaveAcesso}]!", NameThread, enum_Notification.Warning);
                            }
                            // Every rejection ends this movement. SaveChanges still runs and the
                            // next movement is processed.
                            break;
                        }
                        catch (WrongTypeResponseSefaz ex)
                        {
                            // Logged at Information level with the raw request and response
                            // attached for inspection.
                            BaseController.EventLog_Write_DFe("O servidor da SEFAZ devolveu um tipo de resposta INESPERADO!", NameThread, enum_Notification.Information, ex.Request, ex.Response);
                            break; // Encerrar o tratamento desta NFe e passar para a proxima.
                        }
                        catch (CertificateExpirationException ex)
                        {
                            BaseController.EventLog_Write_DFe(ex.FullMessage(false), NameThread, enum_Notification.Warning);
                            // Stops the DFe service after an expired certificate. This loop still
                            // moves on to SaveChanges and the next movement.
                            Common.ParaServico(enum_ServiceOrApp.Service_DFe);
                            break;
                        }
                        catch (TryAgainException)
                        {
                            // T008_NumeroTentativas starts at 0 here and changes only if the
                            // called code updates it. No retry is done in this method.
                            BaseController.EventLog_Write_DFe($@"Falha ao consultar o status do DF-e. Tentativa {t008.T008_NumeroTentativas} de 3", NameThread, eEvent: enum_Notification.Info);
                            break;
                        }
                    }
                    // Saving once per movement keeps the documents already finished even if a
                    // later movement throws into the outer catch.
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Logs and swallows the error. Movements saved before the failure stay saved, and
                // the rest wait for the next call.
                BaseController.EventLog_Write_DFe(ex.FullMessage(false), NameThread, enum_Notification.Warning);
            }
        }

        /// <summary>
        /// Queues an acknowledgement event of type 210210 for received documents, but only when the
        /// station setting (default "1") enables it.
        /// </summary>
        private void DoWork_Generate_Event_Auto()
        {
            // The empty catch at the end swallows every error, including config, query and save
            // failures, so a failed run leaves no trace.
            try
            {
                // Configuracao
                if (GetSysConfig<bool>(ConstS084_Field_IsCienciaOperacaoAuto, "1", BaseController.enum_SysConfig.Estacao))
                {
                    using (ContextModel context = GetContextModel())
                    {
                        // Picks received documents with situation 0 or 1 whose record is a summary
                        // ("resNFe" schema) and whose emission date is at most 10 days old by SQL
                        // day difference.
                        var listT033 = context.T033_NFeDestinadas.Where(a => new int[] { 0, 1 }.Contains(a.T033_cSitNFe) &&
                            a.T033_Schema.StartsWith("resNFe") &&
                            EFCoreFunctions.SqlDateDiff("DAY", a.T033_dEmi, DateTime.Now) <= 10).ToList();

                        // Quais os eventos devo ter ciencia?
                        string[] IdstipoManifestacao = new string[] { "210210" };

                        // Each document makes its own existence queries inside the loop. New
                        // requests are only tracked here and written by the single SaveChanges
                        // after the loop.
                        foreach (var item in listT033)
                        {
                            // An existing 210210 event with a protocol means the acknowledgement
                            // was already accepted, so nothing is created. An event without a
                            // protocol does not count, so a new one is created.
                            if (context.T027_EventosNFe.Any(a => a.T027_ChaveAcesso == item.T033_chNFe && a.T027_Protocolo != null && IdstipoManifestacao.Contains(a.T027_Tipo)))
                            {
                                Console.Write("Nada faz!");
                            }
                            else
                            {
                                // The same timestamp goes into the event and its request so both
                                // records agree.
                                var dhEvento = DateTime.Now;
                                // EventosDFe_Criar returns the new event id. A value of 0 or less
                                // is treated as failure, and no request is queued.
                                int IdT027 = EventosDFe_Criar(item.T033_chNFe, dhEvento);
                                if (IdT027 > 0)
                                {
                                    // Skips adding a second type-14 request when one already
                                    // exists for this key and event id. The request's T008_IDNF
                                    // holds the event id, not a movement id.
                                    if (!context.T008_Nfe_Solicitacoes.Any(a => a.T008_ChaveAcesso == item.T033_chNFe && a.T008_IDNF == IdT027))
                                        context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes()
                                        {
                                            T008_IDNF = IdT027,
                                            T008_Tipo = 14, // New_Event   
                                            T008_Estacao = System.Environment.MachineName,
                                            T008_UsuarioSO = System.Environment.UserName,
                                            T008_DataHora = dhEvento,
                                            T008_NumeroTentativas = 0,
                                            T008_ChaveAcesso = item.T033_chNFe
                                        });
                                }
                            }
                        }

                        // A single save for the whole batch, so one failing insert loses every
                        // request queued in this run.
                        context.SaveChanges();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Copies a situation-query result into the stored T009 and its movement, and inserts any
        /// missing events. It never saves, so the caller must call SaveChanges. It throws when the
        /// returned key matches neither the T009 key nor the request key.
        /// </summary>
        private void AtualizaStatus(ContextModel context, FenteDex.Framework.InfraStandard.Model.T008_Nfe_Solicitacoes t008, FenteDex.Framework.DFe.NF.retConsSitNFe consSitNFe)
        {
            // Only these event types are copied into T027 and passed to UpdateStateT033. All other
            // events in the response are ignored.
            var allowDFeEvents = new string[] { "110110", "110111", "110751", "110750", "210200", "210210", "210220", "210240" };

            // Parsed once and used both by the switch and by UpdateStateT033 for every event.
            int codigoStatus = int.Parse(consSitNFe.CodigoStatus);
            var t009 = context.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_ChaveAcesso == t008.T008_ChaveAcesso);
            if (t009 == null)
            {
                // Characters 6 to 19 of the access key hold the emitter's CNPJ. Only when the key
                // belongs to this company is the T009 found by document id, and its stored key is
                // then overwritten with the request's key.
                if (t008.T008_ChaveAcesso.Substring(6, 14).ToCPFCNPJ() == GetEmpresa.CNPJ)
                {
                    t009 = context.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_IDNF == t008.T008_IDNF);
                    if (t009 != null)
                    {
                        t009.T009_ChaveAcesso = t008.T008_ChaveAcesso;
                    }
                }
            }

            // When no T009 is found, the status update is skipped but the event loop below still
            // runs.
            if (t009 != null)
            {
                t009.T009_dtAtualizacaoStatusDFe = DateTime.Now;
                // Either key may match because the T009 key and the request key can differ, for
                // example after the contingency retry.
                if (t009.T009_ChaveAcesso == consSitNFe.ChaveAcesso || t008.T008_ChaveAcesso == consSitNFe.ChaveAcesso)
                {
                    StringBuilder log = new StringBuilder("Status do DF-e de SAÍDA atualizado:\nChave:" + consSitNFe.ChaveAcesso);

                    switch (codigoStatus)
                    {
                        // Updates protocol number and receipt time only when they differ from the
                        // stored values, recording each change in the log.
                        case 100: // AUTORIZADA
                            if (t009.T009_Protocolo != consSitNFe.Protocolo.infProt.Protocolo)
                            {
                                log.Append($"\nProtolo: de{t009.T009_Protocolo} para {consSitNFe.Protocolo.infProt.Protocolo}");
                                t009.T009_Protocolo = consSitNFe.Protocolo.infProt.Protocolo;
                            }
                            if (t009.T009_DataHora_Retorno != DateTime.Parse(consSitNFe.Protocolo.infProt.DataRecebimento))
                            {
                                log.Append($"\nData/Hora Retorno: de{t009.T009_DataHora_Retorno} para {consSitNFe.Protocolo.infProt.DataRecebimento}");
                                t009.T009_DataHora_Retorno = DateTime.Parse(consSitNFe.Protocolo.infProt.DataRecebimento);
                            }
                            break;
                        // Cancellation only sets IsEstornado on the movement, and only if it is
                        // not already set.
                        case 101: // CANCELADA
                            if (!t009.NotasFiscais_Movimentos.IsEstornado)
                            {
                                log.Append($"\nStatus: de Autorizada para Cancelada");
                                t009.NotasFiscais_Movimentos.IsEstornado = true;
                            }
                            break;
                    }

                    // The stored XML Id is "NFe" followed by the 44-digit key, so Substring(3)
                    // gives the key to compare against T009_ChaveAcesso.
                    FenteDex.Framework.DFe.NF.NFeProc_Root nfeProc_ = XmlHandler.UnSerializer(t009.Get_T009_XML_Str(), typeof(FenteDex.Framework.DFe.NF.NFeProc_Root)) as FenteDex.Framework.DFe.NF.NFeProc_Root;
                    if (t009.T009_ChaveAcesso != nfeProc_.NFe.Dados.Id.Substring(3))
                    {
                        log.Append($"\nChave Acesso: de {t009.T009_ChaveAcesso} para {nfeProc_.NFe.Dados.Id.Substring(3)}");

                        nfeProc_.NFe.Dados.Id = ($"NFe{t009.T009_ChaveAcesso}");
                        // The key character at index 34 is the emission type. When the key
                        // changed, the XML's tpEmis must follow it, and xJust is kept only for
                        // type "9" (offline contingency).
                        nfeProc_.NFe.Dados.Identificacao.tpEmis = t009.T009_ChaveAcesso.Substring(34, 1);
                        if (nfeProc_.NFe.Dados.Identificacao.tpEmis != "9")
                        {
                            // Limpar a justificativa quando não for contingência off-line
                            nfeProc_.NFe.Dados.Identificacao.xJust = null;
                        }
                        // After the Id and tpEmis change, the XML is reserialized and signed again
                        // on the "infNFe" element with the instance certificate.
                        string xmlRecriado = XmlHandler.DoSerializer(nfeProc_, "http://www.portalfiscal.inf.br/nfe");
                        xmlRecriado = XmlTools.Sign(xmlRecriado, Certificado, "infNFe", "NFe", IsCertificateBD);
                        // The re-signed XML is compressed, then stored on disk together with the
                        // SEFAZ reply, and the returned value becomes the T009 zip content.
                        t009.T009_XML_Zip = XmlTools.SaveXmlToDisk(ZipFile.Compress_FileToDB(xmlRecriado), consSitNFe.XmlRetorno, t009.T009_ChaveAcesso, SettingFileStatic.Config_Dfe_PastaXml, consSitNFe.versao, this.DocXml.Doc);
                    }
                    else
                    {
                        // When the key already matches, the stored zip is kept as is and only
                        // saved to disk with the new reply.
                        t009.T009_XML_Zip = XmlTools.SaveXmlToDisk(t009.Get_T009_XML_Zip(), consSitNFe.XmlRetorno, t009.T009_ChaveAcesso, SettingFileStatic.Config_Dfe_PastaXml, consSitNFe.versao, this.DocXml.Doc);
                    }
                    // Syncs the offline-contingency flag with the emission-type digit of the final
                    // key. For example, a key with "9" at index 34 sets the flag to true.
                    if (t009.T009_IsContingenciaOffLine != (t009.T009_ChaveAcesso.Substring(34, 1) == "9"))
                    {
                        log.Append($"\nContingência: de {t009.T009_IsContingenciaOffLine} para {t009.T009_ChaveAcesso.Substring(34, 1) == "9"}");
                        t009.T009_IsContingenciaOffLine = (t009.T009_ChaveAcesso.Substring(34, 1) == "9");
                    }
                }
                else
                {
                    // A returned key that matches neither local key is refused rather than stored
                    // against the wrong document.
                    throw new InvalidOperationException($"Protocolo retornado com divergência na chave de acesso: DF-e [{t009.T009_ChaveAcesso}] - Sefaz [{consSitNFe.ChaveAcesso}]");
                }
            }
            // Events are handled in ascending sequence order, so T033 state updates apply in the
            // order they were registered.
            foreach (var procEvento in consSitNFe.ProtocoloEvento.Where(e => allowDFeEvents.Contains(e.Evento.infEvento.Tipo_Evento)).OrderBy(a => a.RetornoEvento.infEvento.nSeqEvento).ToList())
            {
                var retorno = procEvento.RetornoEvento.infEvento;

                // Sempre atualiza o estado da T033 da nota
                UpdateStateT033(context, t008.T008_ChaveAcesso, long.Parse(retorno.tpEvento ?? "-1"), codigoStatus);

                // The filter above already guarantees this condition.
                if (allowDFeEvents.Contains(procEvento.Evento.infEvento.Tipo_Evento))
                {
                    var evento = procEvento.Evento.infEvento;
                    var Seq = int.Parse(retorno.nSeqEvento);
                    // An event is identified by key, type and sequence number. For example, a
                    // second correction with sequence 2 is inserted even when sequence 1 already
                    // exists.
                    if (context.T027_EventosNFe.Any(e => e.T027_ChaveAcesso == t008.T008_ChaveAcesso && e.T027_Tipo == retorno.tpEvento && e.T027_Sequencial == Seq) == false)
                    {
                        // Não foi encontrado na nosa base precisa inserir!
                        T027_EventosNFe evt = new T027_EventosNFe()
                        {
                            T027_ChaveAcesso = t008.T008_ChaveAcesso,
                            T027_dhEvento = DateTime.Parse(evento.DataHora_Evento),
                            T027_dhRegEvento = DateTime.Parse(retorno.dhRegEvento),
                            T027_Protocolo = retorno.nProt,
                            T027_Sequencial = int.Parse(retorno.nSeqEvento),
                            T027_Tipo = retorno.tpEvento,
                            T027_xTExto = evento.detEvento.TextoCorrecao ?? evento.detEvento.Justificativa
                        };
                        // Only tracked here. It is persisted by the caller's SaveChanges.
                        context.T027_EventosNFe.Add(evt);
                    }
                }
            }
        }

        /// <summary>
        /// A narrower variant of AtualizaStatus. It updates protocol, receipt time, the
        /// cancellation flag and the saved XML, and does no key, XML-Id or event sync. It throws
        /// when no T009 exists or the status is not in StatesValidate, and it never saves.
        /// </summary>
        private void AtualizaProtocolo(ContextModel context, FenteDex.Framework.InfraStandard.Model.T008_Nfe_Solicitacoes t008, FenteDex.Framework.DFe.NF.retConsSitNFe consSitNFe)
        {
            FenteDex.Framework.InfraStandard.Model.T009_Nfe_Retornos t009 = context.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_ChaveAcesso == t008.T008_ChaveAcesso);
            if (t009 == null)
            {
                // Same fallback as in AtualizaStatus: by document id, only for this company's
                // CNPJ, and the found row takes the request's key.
                if (t008.T008_ChaveAcesso.Substring(6, 14).ToCPFCNPJ() == GetEmpresa.CNPJ)
                {
                    t009 = context.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_IDNF == t008.T008_IDNF);
                    if (t009 != null)
                    {
                        t009.T009_ChaveAcesso = t008.T008_ChaveAcesso;
                    }
                }
            }

            if (t009 != null)
            {
                int codigoStatus = int.Parse(consSitNFe.CodigoStatus);
                string Resposta = consSitNFe.Resposta;
                StringBuilder log = new StringBuilder("Status do DF-e de SAÍDA atualizado:\nChave:" + consSitNFe.ChaveAcesso);

                // The status is checked before any field changes, so an unexpected code leaves the
                // T009 untouched.
                if (!StatesValidate.Contains(codigoStatus))
                {
                    throw new InvalidOperationException($"Retorno inesperado da SEFAZ-{GetUfEmpresa.C005_Sigla}\nCódigo:{codigoStatus}\nMotivo:{Resposta}");
                }

                if (t009.T009_Protocolo != consSitNFe.Protocolo.infProt.Protocolo)
                {
                    log.Append($"\nProtolo: de{t009.T009_Protocolo} para {consSitNFe.Protocolo.infProt.Protocolo}");
                    t009.T009_Protocolo = consSitNFe.Protocolo.infProt.Protocolo;
                }
                if (t009.T009_DataHora_Retorno != DateTime.Parse(consSitNFe.Protocolo.infProt.DataRecebimento))
                {
                    log.Append($"\nData/Hora Retorno: de{t009.T009_DataHora_Retorno} para {consSitNFe.Protocolo.infProt.DataRecebimento}");
                    t009.T009_DataHora_Retorno = DateTime.Parse(consSitNFe.Protocolo.infProt.DataRecebimento);
                }
                // Cancellation (101) marks the movement as reversed. Other accepted codes leave
                // IsEstornado unchanged.
                if (!t009.NotasFiscais_Movimentos.IsEstornado && codigoStatus == 101)
                {
                    log.Append($"\nStatus: de Autorizada para Cancelada");
                    t009.NotasFiscais_Movimentos.IsEstornado = true;
                }

                // Keeps the existing zipped XML and writes it to disk alongside the new SEFAZ
                // reply.
                t009.T009_XML_Zip = XmlTools.SaveXmlToDisk(t009.Get_T009_XML_Zip(), consSitNFe.XmlRetorno, t009.T009_ChaveAcesso, SettingFileStatic.Config_Dfe_PastaXml, consSitNFe.versao, this.DocXml.Doc);
            }
            else
            {
                // Raised only when neither the key lookup nor the id fallback found a T009.
                throw new InvalidOperationException($"A DF-e [{t008.T008_ChaveAcesso}] - Id [{t008.T008_IDNF}] não foi encontrada na base de dados.");
            }
        }

        /// <summary>
        /// Looks up the authorization result for a sent document. A receipt query runs first when
        /// the stored reply text has neither "chNFe" nor "nProt", and a situation query runs
        /// otherwise or as the fallback. It returns true with xmlRetorno and szChaveAcesso set from
        /// the first query that answers, and false when both give nothing.
        /// </summary>
        private bool Consulta_RetornoAutorizacao(FenteDex.Framework.InfraStandard.Model.T008_Nfe_Solicitacoes t008, ParametersMakeXml parameters, string ufEmitente, FenteDex.Framework.DFe.NF.protNFe_Root retorno, ref string xmlRetorno, ref string szChaveAcesso)
        {
            // Verifica se o protocolo possue chave de acesso e numero de protocolo de processamento
            string Resposta = parameters.NFeNFCe_Fiscal.Envio.Objeto_Xml.Protocolo.infProt.Resposta;
            // A reply carrying "chNFe" or "nProt" already identifies the document, so the receipt
            // step is skipped and only the situation query runs.
            if (!Resposta.Contains("chNFe") && !Resposta.Contains("nProt"))
            {
                try
                {
                    // A null result, including every error that Svc_Consulta_Recibo swallows,
                    // falls through to the situation query.
                    FenteDex.Framework.DFe.NF.retConsReciNFe consReciNFe = Svc_Consulta_Recibo(t008, parameters, ufEmitente, retorno);
                    if (consReciNFe != null)
                    {
                        // Only the first protocol of the receipt reply is used. An empty list
                        // gives an empty key while still returning true.
                        retorno = consReciNFe.Protocolo.FirstOrDefault();
                        xmlRetorno = consReciNFe.XmlRetorno;
                        szChaveAcesso = (retorno == null ? string.Empty : retorno.infProt.ChaveAcesso);
                        return true;
                    }
                }
                catch (Exception e)
                {
                    // Errors are only written to the console, so the situation query below is
                    // still attempted.
                    Console.Write(e);
                }
            }

            try
            {
                // The same situation query VerificaFaltas uses, by t008's access key.
                FenteDex.Framework.DFe.NF.retConsSitNFe consSitNFe = Svc_Consulta_Situacao(t008, false);
                if (consSitNFe != null)
                {
                    retorno = consSitNFe.Protocolo;
                    xmlRetorno = consSitNFe.XmlRetorno;
                    // A reply without a protocol still returns true, with an empty key string.
                    szChaveAcesso = (retorno == null ? string.Empty : retorno.infProt.ChaveAcesso);
                    return true;
                }
            }
            catch (Exception e)
            {
                Console.Write(e);
            }
            // Reached only when both queries gave no result or threw.
            return false;
        }
        /// <summary>
        /// Builds and sends a receipt-query request to the model's return-authorization service for
        /// the emitter's state. Any failure returns null instead of throwing.
        /// </summary>
        private FenteDex.Framework.DFe.NF.retConsReciNFe Svc_Consulta_Recibo(FenteDex.Framework.InfraStandard.Model.T008_Nfe_Solicitacoes t008, ParametersMakeXml parameters, string ufEmitente, FenteDex.Framework.DFe.NF.protNFe_Root retorno)
        {
            try
            {
                // With no prior return the status is 0 and the reply text is empty, so no receipt
                // number is extracted.
                int codigoStatus = (retorno == null ? 0 : int.Parse(retorno.infProt.CodigoStatus));
                var Resposta = (retorno == null ? string.Empty : parameters.NFeNFCe_Fiscal.Envio.Objeto_Xml.Protocolo.infProt.Resposta);
                // For status 204 the receipt number is taken from a bracketed "nRec" part of the
                // reply text.
                if (codigoStatus == 204 && Resposta.Contains("[") && Resposta.Contains("]") && Resposta.Contains("nRec"))
                {
                    // Takes the text between the first '[' and the first ']'. For example, "...
                    // [nRec: 123456]" gives "nRec: 123456".
                    var nRec = Resposta.Substring(Resposta.IndexOf('[') + 1, Resposta.IndexOf(']') - Resposta.IndexOf('[') - 1);
                    // Removes "nRec", colons and spaces, so "nRec: 123456" becomes "123456".
                    nRec = nRec.Replace("nRec", string.Empty).Replace(":", string.Empty).Replace(" ", string.Empty);
                    parameters.NFeNFCe_Fiscal.Envio.Objeto_Xml.ReciboLote = new infRec()
                    {
                        Numero = nRec
                    };
                }
                // The service entry is stored on parameters, so MakeXml and the schema check both
                // see its version.
                parameters.ServiceData = GetServiceData(Documentos, enum_DFe_ServicosSefaz.NFeRetAutorizacao, t008.T008_Modelo, ufEmitente);
                string Xml = DocXml.MakeXml(TipoEvento.Envio_ConsultaRecibo, parameters);
                // Validates against the consReciNFe schema for the service version (for example
                // "consReciNFe_v4.00" when Versao is "4.00") before anything is sent.
                XmlHandler.Validate(Xml, XmlTools.GetXmlSchemaSet(string.Format("consReciNFe_v{0}", parameters.ServiceData.Versao), DocXml.Doc));
                return SefazHelper.WsRetAutorizacao<retConsReciNFe>(Xml, parameters.ServiceData, Certificado, this.IsXmlNotConverted);
            }
            catch (Exception)
            {
                // Any error, including a failed schema check or web-service call, comes back as
                // null.
                return null;
            }
        }
        #endregion
    }
}
