/*
 * Keeps local NF-e/NFC-e data in step with SEFAZ through three private routines of the service
 * controller. DoWork_Destinadas_Consulta pages through the distribution service by NSU, saves each
 * returned lot and records the last and maximum NSU seen. DoWork_GetDateTimeSefaz measures the gap
 * between the SEFAZ clock and the local clock and publishes it, with a time zone, in static fields
 * of BaseControllerSvc. VerificaXml rechecks stored returns (T009) against SEFAZ and brings
 * protocols, events and signatures up to date, logging or saving errors per record. It calls
 * SaveChanges once per record, so one failing record does not undo the others.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.Infra;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using FenteDex.Framework.Model.Extensions;
using FenteDex.Framework.Model.Functions;
using ZipFile = FenteDex.Framework.InfraStandard.Commons.ZipFile;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce : ServiceController, IService
    {
        #region Private Methods

        /// <summary>
        /// Returns the XML of the last distribution response. When nsuConsultado is 500 and the
        /// first response has last NSU 550 and maximum 600, the loop asks again from 550; a reply
        /// of 600/600 ends it and that reply's XML is returned.
        /// </summary>
        private string DoWork_Destinadas_Consulta(ContextModel context, Int64 nsuConsultado, TipoEvento eEvento, Boolean IsNsuEspecifico = false)
        {
            FenteDex.Framework.DFe.NF.retDistDFeInt objRetorno = null;
            // iNSU is the cursor for the next request, and iNSUMax is the highest NSU SEFAZ
            // reports; both stay 0 until a response carries a positive numeric value.
            Int64 iNSU = 0, iNSUMax = 0;
            FenteDex.Framework.CommonsBase.BaseController.EventLog_Write_DFe($"Iniciando {eEvento.ToString().ToUpper()} de DF-e do NSU nº: {nsuConsultado}", NameThread, eEvent: enum_Notification.Info);

            String sXml = null;

            // A pass ends through continue, break or an exception; the finally block below runs on
            // every one of them.
            while (true)
            {
                try
                {
                    // The first request uses nsuConsultado; later passes resume from the last NSU
                    // SEFAZ returned.
                    var paramXml = new ParametersMakeXml
                    {
                        Consulta_Destinadas = new NFeNFCe_ConsDestXml()
                        {
                            IsPorNsu = IsNsuEspecifico,
                            Nsu = iNSU > 0 ? iNSU : nsuConsultado
                        }
                    };

                    // A non-numeric Status makes int.Parse throw, which leaves the loop like any
                    // other failure.
                    objRetorno = Svc_DistribuicaoGeral(eEvento, paramXml);
                    var status = int.Parse(objRetorno.Status);
                    var sMotivo = objRetorno.Motivo;

                    // The NSU values are read before the status is checked, so they are still
                    // stored when the status turns into an exception; non-numeric or zero values
                    // keep the earlier ones.
                    if (strings.IsNumeric(objRetorno.Ultimo_NSU) && long.Parse(objRetorno.Ultimo_NSU) > 0)
                        iNSU = long.Parse(objRetorno.Ultimo_NSU);
                    if (strings.IsNumeric(objRetorno.Maximo_NSU) && long.Parse(objRetorno.Maximo_NSU) > 0)
                        iNSUMax = long.Parse(objRetorno.Maximo_NSU);

                    switch (status)
                    {
                        case 137:
                            //Retorno sem documentos.
                            break;
                        // Only status 138 carries a lot to save.
                        case 138:
                            Destinada_Save(context, objRetorno.Lote_Distribuicao);
                            break;
                        // Any status other than 137 or 138 aborts the query with its code and
                        // reason.
                        default:
                            throw new Exception($"{status} - {sMotivo}");
                    }

                    // Only a general query for received documents pages onward; a query for one
                    // specific NSU, or another event type, stops after one response.
                    if(iNSUMax > iNSU && eEvento == TipoEvento.ConsultaDestinadas && !IsNsuEspecifico)
                    {
                        continue;
                    }

                    // On the final pass, this is the XML that is returned.
                    sXml = objRetorno.XmlRetorno;
                    break;
                }
                catch (CommunicationException) { throw; }
                catch (Exception) { throw; }
                finally
                {
                    // Passes the NSU cursor and maximum to GetSysConfig under their registry
                    // setting keys, only for general queries and only after at least one response
                    // has arrived.
                    if (objRetorno != null && eEvento == TipoEvento.ConsultaDestinadas && IsNsuEspecifico == false)
                    {
                        if (iNSU > 0) GetSysConfig<long>(ConstS084_Field_DestinadaUltimoNsu, "0", enum_SysConfig.Registry, iNSU.ToString());
                        if (iNSUMax > 0) GetSysConfig<long>(ConstS084_Field_DestinadaMaximoNsu, "0", enum_SysConfig.Registry, iNSUMax.ToString());
                    }
                }
            }

            return sXml;
        }

        /// <summary>
        /// Sets the time offset and time zone for one model (NF or NFC); other models leave the
        /// static fields unchanged.
        /// </summary>
        private void DoWork_GetDateTimeSefaz(FenteDex.Framework.DFe.Documento modelo)
        {
            TimeSpan tsDiff = TimeSpan.Zero;
            // The "zzz" format gives the local UTC offset, such as "-03:00", which is the default
            // when SEFAZ gives none.
            string sFuso = DateTime.Now.ToString("zzz");
            // With the setting off, the offset stays zero and the local time zone is kept.
            if (SettingFileStatic.Config_Dfe_IsUseTimeSefaz)
            {
                DateTime dateTimeSefaz = default;
                Int32 tryForce = 0;
                while (true)
                {
                    try
                    {
                        // If SEFAZ answers at 10:00:05 while the local clock reads 10:00:00,
                        // tsDiff is +5 seconds; a false result gives an offset of about zero.
                        tsDiff = Svc_Consulta_StatusServidorSefaz(ref dateTimeSefaz, modelo.GetAtt_Modelo(), ref sFuso) ? dateTimeSefaz.Subtract(DateTime.Now) : DateTime.Now.Subtract(DateTime.Now);
                    }
                    catch (WrongTypeResponseSefaz excInner)
                    {
                        FenteDex.Framework.CommonsBase.BaseController.EventLog_Write_DFe("O servidor da SEFAZ devolveu um tipo de resposta INESPERADO!", NameThread, enum_Notification.Information, szXmlSend: excInner.Request, szXmlReceive: excInner.Response);
                        tsDiff = DateTime.Now.Subtract(DateTime.Now);
                    }
                    catch (WrongSefazWSVersionException)
                    {
                        // A version error is retried three times, so there are up to four calls;
                        // after the fourth it falls through to break with tsDiff still zero.
                        tryForce++;
                        if (tryForce <= 3)
                        {
                            continue;
                        }
                    }
                    catch (Exception exc)
                    {
                        tsDiff = DateTime.Now.Subtract(DateTime.Now);
                        FenteDex.Framework.CommonsBase.BaseController.EventLog_Write_DFe($"Ocorreu um erro ao tentar obter o status do serviço ({modelo.GetAtt_Modelo()}) - SEFAZ-{GetUfEmpresa.C005_Sigla}!\n\n{exc.FullMessage()}", NameThread, enum_Notification.Information);
                    }
                    // Every path that does not continue leaves the loop here.
                    break;
                }

                // The status call receives sFuso by ref and may empty it, so the local offset is
                // put back.
                if (String.IsNullOrEmpty(sFuso)) sFuso = DateTime.Now.ToString("zzz");
            }
            else FenteDex.Framework.CommonsBase.BaseController.EventLog_Write_DFe("O TSDFe está configurado para utilizar o data/horário do S.0.!", NameThread, enum_Notification.Information);
            // The values go into static fields, which makes them shared by everything that reads
            // BaseControllerSvc.
            if (modelo == FenteDex.Framework.DFe.Documento.NF)
            {
                BaseControllerSvc.TimeAdjustNfe = tsDiff;
                BaseControllerSvc.TimeZoneNfe = sFuso;
            }
            else if (modelo == FenteDex.Framework.DFe.Documento.NFC)
            {
                BaseControllerSvc.TimeAdjustNfce = tsDiff;
                BaseControllerSvc.TimeZoneNfce = sFuso;
            }
        }

        // Rotina que verifica se o xml em base de dados foi realmente transmitido para a SEFAZ caso o
        // indicador de transmissão esteja positivo...
        // Esta rotina é uma segunda tentativa de validar a transmissão antes de dar como erro de transmissão.
        private void VerificaXml(ContextModel context, T008_Nfe_Solicitacoes t008_Env = null)
        {
            try
            {
                List<T009_Nfe_Retornos> t009s = null;
                // With a request, every return of that IDNF is checked; otherwise at most 10
                // returns of models "55" or "65" are taken, newest IDNF first, not yet verified
                // and returned within the last three months.
                if (t008_Env != null) t009s = context.T009_Nfe_Retornos.Where(a => a.T009_IDNF == t008_Env.T008_IDNF).ToList();
                else t009s = context.T009_Nfe_Retornos.Where(a => (new[] { "55", "65" }).Contains(a.T009_Modelo) && a.T009_dtVerificacao == null && EFCoreFunctions.SqlDateDiff("MONTH", a.T009_DataHora_Retorno, DateTime.Now) <= 3).OrderByDescending(a => a.T009_IDNF).Take(10).ToList();

                foreach (var t009 in t009s)
                {
                    // Only a verified record gets its verification dates stamped, so records that
                    // fail stay eligible for the next batch run.
                    bool isVerificado = false;
                    T008_Nfe_Solicitacoes t008 = null;
                    // In batch mode a transient request of type Checagem is built from the return,
                    // so the status query has a key and a model to work with.
                    if (t008_Env == null)
                    {
                        t008 = new T008_Nfe_Solicitacoes
                        {
                            T008_IDNF = t009.T009_IDNF,
                            T008_DataHora = DateTime.Now,
                            T008_NumeroTentativas = 0,
                            T008_Tipo = (int)enum_DFe_Origem.Checagem,
                            T008_ChaveAcesso = t009.T009_ChaveAcesso,
                            T008_Estacao = Environment.MachineName,
                            T008_IsPrintDANFE = false,
                            T008_Modelo = t009.T009_Modelo,
                            T008_IsContingenciaOffLine = false,
                            T008_UsuarioSO = "SERVICO DFE",
                        };
                    }
                    else t008 = t008_Env;

                    // Holds the key as it was before the XML or the SEFAZ check changed it; the
                    // comparison and the logs below rely on it.
                    var sChaveAddRegistroXml = t008.T008_ChaveAcesso;

                    try
                    {
                        var sXml = t009.Get_T009_XML_Str();
                        Boolean hasSignOrroApproval = false;
                        if (!String.IsNullOrEmpty(sXml))
                        {
                            NFeProc_Root nfeProc = null;
                            // XML that fails to deserialize is ignored, which leaves the flag
                            // false, so the record is marked verified without a SEFAZ query.
                            try { nfeProc = XmlHandler.UnSerializer(sXml, typeof(NFeProc_Root)) as NFeProc_Root; }
                            catch { }
                            if (nfeProc != null) 
                            {
                                // Takes the key from the document's Id attribute with its first
                                // three characters dropped.
                                t008.T008_ChaveAcesso = nfeProc.NFe.Dados.Id.Substring(3);
                                // The flag is raised when no protocol has the nfe_AUT status.
                                hasSignOrroApproval = !nfeProc.Protocolo.Any(a => a.infProt.CodigoStatus == (((int)enumNfe_CStat.nfe_AUT)).ToString());

                                if (!hasSignOrroApproval)
                                {
                                    protNFe_PR protocolo = nfeProc.Protocolo.FirstOrDefault(a => a.infProt.CodigoStatus == (((int)enumNfe_CStat.nfe_AUT)).ToString()).infProt;
                                    NFe_Root nfe = nfeProc.NFe;
                                    // Also raised when the authorized protocol's key differs from
                                    // the document's own key.
                                    hasSignOrroApproval = protocolo.ChaveAcesso != nfe.Dados.Id.Substring(3);
                                }

                                if (!hasSignOrroApproval) 
                                {
                                    // Also raised when the XML has no signature.
                                    hasSignOrroApproval = !sXml.Contains("Signature");
                                }                               
                            }
                        }
                        else
                            FenteDex.Framework.CommonsBase.BaseController.EventLog_Write_DFe($"Documento eletronico com chave [{t008.T008_ChaveAcesso}] sem XML, Avaliar se podemos criar uma T008 em contingencia para envio!", NameThread, enum_Notification.Error);

                        // Empty XML never reaches this check with the flag set, because the flag
                        // only changes when XML is present; XML containing retInutNFe is left out.
                        if (hasSignOrroApproval && !sXml.Contains("retInutNFe")) {
                            if (String.IsNullOrEmpty(t008.T008_ChaveAcesso)) {
                                // Without a key from the request or the XML, one is built from the
                                // fiscal movement's date, series, number and random code.
                                t008.T008_ChaveAcesso = GetChaveAcesso(t009.NotasFiscais_Movimentos.DataHora_Movimento!.Value,
                                                                        t009.T009_Modelo,
                                                                        t009.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Serie,
                                                                        t009.NotasFiscais_Movimentos.Numero_Nota_Fiscal, 
                                                                        t009.NotasFiscais_Movimentos.CodigoAleatorio,
                                                                        t009.T009_IsContingenciaOffLine);
                                sChaveAddRegistroXml = t008.T008_ChaveAcesso;
                            }
                            // i counts the queries; only the first non-100 answer may lead to
                            // another try.
                            var i = 0;
                            do {
                                i++;
                                var sChangeStatus = Svc_Consulta_Situacao(t008);                                
                                // A null answer is logged and the record still ends up verified.
                                if (sChangeStatus == null)
                                {
                                    FenteDex.Framework.CommonsBase.BaseController.EventLog_Write_DFe($"Documento eletronico com chave [{t008.T008_ChaveAcesso}] não encontrado na base da SEFAZ, Avaliar se podemos criar uma T008 em contingencia para envio!", NameThread, enum_Notification.Error);
                                    break;
                                }
                                // Status 100 updates the protocol and events, saving each and
                                // reloading t009 so the entity matches the database before the XML
                                // is changed.
                                if (100 == int.Parse(sChangeStatus.CodigoStatus)) {
                                    if (sChangeStatus.Protocolo != null) {
                                        AtualizaProtocolo(context, t008, sChangeStatus);
                                        context.SaveChanges();
                                        context.Entry(t009).Reload();
                                    }

                                    if (sChangeStatus.ProtocoloEvento is not null &&  sChangeStatus.ProtocoloEvento.Any()) {
                                        AtualizaStatus(context, t008, sChangeStatus);
                                        context.SaveChanges();
                                        context.Entry(t009).Reload();
                                    }

                                    // Unsigned XML is signed with the service certificate and
                                    // compressed back into the return; the next SaveChanges stores
                                    // it.
                                    if (!sXml.Contains("Signature"))
                                    {
                                        sXml = XmlTools.Sign(sXml, Certificado, "infNFe", "NFe", IsCertificateBD);
                                        t009.T009_XML_Zip = ZipFile.Compress_FileToDB(sXml);
                                    }

                                    FenteDex.Framework.CommonsBase.BaseController.EventLog_Write_DFe($"Documento eletronico com chave [{t008.T008_ChaveAcesso}] ATUALIZADA!", NameThread, enum_Notification.Information);
                                    break;
                                }
                                else if (i > 1) {
                                    // Reached on a second query that is not 100, which turns into
                                    // the rejection handling below.
                                    throw new NfRejectionException(int.Parse(sChangeStatus.CodigoStatus), sChangeStatus.Resposta);
                                }
                                else{
                                    // On the first failure, Check_CodigoStatus decides whether
                                    // another query is worth making; false ends the loop with the
                                    // record treated as verified.
                                    if (Check_CodigoStatus(int.Parse(sChangeStatus.CodigoStatus), sChangeStatus.Resposta, t008))
                                    {
                                        objChaveAcesso ck1 = GetChaveAcessoObjeto(sChaveAddRegistroXml);
                                        objChaveAcesso ck2 = GetChaveAcessoObjeto(t008.T008_ChaveAcesso);
                                        // If the key on the request differs in CNPJ, number,
                                        // model, series, code or UF from the original key, the
                                        // rejection is raised at once.
                                        if (ck2.Cnpj != ck1.Cnpj || ck2.NumeroNF != ck1.NumeroNF || ck2.Modelo != ck1.Modelo || ck2.Serie != ck1.Serie || ck2.CodigoNF != ck1.CodigoNF || ck2.CodigoUF != ck1.CodigoUF)
                                        {
                                            throw new NfRejectionException(int.Parse(sChangeStatus.CodigoStatus), sChangeStatus.Resposta);
                                        }

                                        // The original key is put back before the loop queries
                                        // again.
                                        t008.T008_ChaveAcesso = sChaveAddRegistroXml;
                                    }
                                    else 
                                        break;
                                }                                
                            } while (true);
                        }

                        isVerificado = true;
                    }
                    catch (NfRejectionException excNfe)
                    {
                        // Status 217 is logged as not found at SEFAZ, and any other rejection as a
                        // key mismatch; both count as verified.
                        if (new List<int> {
                            217,}.Contains(excNfe.cStat))
                        {
                            FenteDex.Framework.CommonsBase.BaseController.EventLog_Write_DFe($"VerificaXml - Documento eletronico com chave [{sChaveAddRegistroXml}] não encontrado na base da SEFAZ, Avaliar se podemos criar uma T008 em contingencia para envio!", NameThread, enum_Notification.Error);
                        }
                        else
                        {
                            FenteDex.Framework.CommonsBase.BaseController.EventLog_Write_DFe($"VerificaXml - Documento eletronico com chave [{sChaveAddRegistroXml}] não encontrado na base da SEFAZ, difere do retornado pelo protocolo [{t008.T008_ChaveAcesso}]!", NameThread, enum_Notification.Error);
                        }
                        isVerificado = true;
                    }
                    catch (WrongTypeResponseSefaz excWrong)
                    {
                        FenteDex.Framework.CommonsBase.BaseController.EventLog_Write_DFe("O servidor da SEFAZ devolveu um tipo de resposta INESPERADO!", NameThread, enum_Notification.Information, szXmlSend: excWrong.Request, szXmlReceive: excWrong.Response);
                        // Errors of this kind and those below are saved on the request and leave
                        // the record unverified, so a batch run picks it up again.
                        T008_SaveError(context, t008, $"{excWrong.Message}\nDetalhos no LOG.");
                    }
                    catch (CommunicationException excComun)
                    {
                        T008_SaveError(context, t008, excComun.FullMessage());
                    }
                    catch (WrongSefazWSVersionException)
                    {
                        T008_SaveError(context, t008, $"Versão do XML não suportada! Entre em contato com o SUPORTE!");
                    }
                    catch (CertificateExpirationException excCert)
                    {
                        FenteDex.Framework.CommonsBase.BaseController.EventLog_Write_DFe(excCert.FullMessage(), NameThread, enum_Notification.Error);
                        // An expired certificate is logged and Common.ParaServico is called for
                        // the DFe service; the record stays unverified.
                        FenteDex.Framework.Infra.Common.ParaServico(enum_ServiceOrApp.Service_DFe);
                    }
                    catch (TryAgainException)
                    {
                        FenteDex.Framework.CommonsBase.BaseController.EventLog_Write_DFe($"Falha ao consultar o status do DF-e. Tentativa {t008.T008_NumeroTentativas} de 3", NameThread, enum_Notification.Information);
                        T008_SaveError(context, t008, "Tentativas de consultar o status do DF-e excedidas! Entre em contato com o SUPORTE!");
                    }
                    finally
                    {
                        // Both dates are stamped together, only when the check reached a
                        // conclusion.
                        if (isVerificado)
                        {
                            t009.T009_dtVerificacao = DateTime.Now;
                            t009.T009_dtAtualizacaoStatusDFe = DateTime.Now;
                        }
                    }
                    // Saves each record on its own, including any error written by T008_SaveError.
                    context.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                // An exception from the query or from SaveChanges ends the whole batch; records
                // saved before it are kept.
                FenteDex.Framework.CommonsBase.BaseController.EventLog_Write_DFe(exc.FullMessage(), NameThread, enum_Notification.Error);
            }
        }

        #endregion
    }
}
