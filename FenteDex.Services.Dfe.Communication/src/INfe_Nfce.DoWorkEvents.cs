/*
 * Processes queued fiscal-document requests (T008 rows) and keeps the related XML and sale data
 * consistent. DoWork_Events runs inside a ReadCommitted transaction: it dispatches on the request
 * type, then either removes the request or keeps it for another attempt, commits, and only then
 * prints. AddOrUpdateXML_AgregateEvents merges a sent event and its authority reply into the
 * cached processed XML of the document. UpdateCodigoAleatorio checks the random code inside the
 * access key against the stored movement. ValidateItensNota corrects item quantities and rejects
 * items with missing tax data.
 */
namespace FenteDex.Services.Dfe.Communication;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.ServiceModel;
using Microsoft.EntityFrameworkCore;

using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.Model;

using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;



public partial class INfe_Nfce : ServiceController, IService
{
    /// <summary>
    /// Adiciona/Atualiza o xml em cache dos eventos (Carta de Correção, Cancelamento)
    /// </summary>
    /// <param name="context"></param>
    /// <param name="t008"></param>
    /// <param name="sXMLEnv"></param>
    /// <param name="sXMLRet"></param>
    private void AddOrUpdateXML_AgregateEvents(ContextModel context, T008_Nfe_Solicitacoes t008, string sXMLEnv, string sXMLRet)
    {
        // Recupera o XML em cache dos Eventos (CCe, Cancelamento)
        var r009XMLNfeRet = context.T009_Nfe_Retornos.FirstOrDefault(r => r.T009_ChaveAcesso == t008.T008_ChaveAcesso && r.T009_XML_Zip != null);
        // Falls back to a lookup by the note id when no cached row with XML exists under the
        // request's access key.
        if (r009XMLNfeRet is null)
            r009XMLNfeRet = context.T009_Nfe_Retornos.FirstOrDefault(r => r.T009_IDNF == t008.T008_IDNF && r.T009_XML_Zip != null);

        // If neither lookup finds cached XML, the event is not stored anywhere and the method
        // returns silently.
        if (r009XMLNfeRet != null)
        {
            // All three XML strings are parsed into typed objects; the reply's protocol number is
            // the key used to decide whether the event is already present.
            var objXml = XmlHandler.UnSerializer(r009XMLNfeRet.Get_T009_XML_Str(), typeof(NFeProc_Root)) as NFeProc_Root;
            var nfeEventEnv = XmlHandler.UnSerializer(sXMLEnv, typeof(envEventoNFe)) as envEventoNFe;
            var nfeEventRet = XmlHandler.UnSerializer(sXMLRet, typeof(retEnvEventoNFe)) as retEnvEventoNFe;

            // Makes sure the events list exists, so the Any check and the Add below work on
            // documents that have no events yet.
            if (objXml.Eventos == null)
                objXml.Eventos = new List<procEventoNFe>();

            // Events are deduplicated by protocol number, so reprocessing the same return does not
            // append the event twice or rewrite T009. A stored event holds its reply as retEvento
            // (read from the authority) or as retEnvEvento (appended here).
            if (!objXml.Eventos.Any(a => (a.RetornoEvento?.infEvento.nProt ?? a.RetornoEnvEvento?.Retorno?.Informacoes.Protocolo) == nfeEventRet.Retorno.Informacoes.Protocolo) )
            {
                // The new entry pairs the sent envelope with its reply, which is the retEnvEvento
                // form described in the comment above.
                objXml.Eventos.Add(new procEventoNFe
                {
                    EnvEvento = nfeEventEnv,
                    RetornoEnvEvento = nfeEventRet
                });

                // The whole document is serialized again in the NF-e portal namespace and written
                // back. This happens only when an event was appended, so a repeated reply leaves
                // T009 untouched.
                AddOrUpdateT009(
                    context, 
                    t008, 
                    XmlHandler.DoSerializer(objXml, @"http://www.portalfiscal.inf.br/nfe"), 
                    true
                );
            }
        }
    }
    private bool UpdateCodigoAleatorio(Int32 idNF, NFeProc_Root objXml, T008_Nfe_Solicitacoes t008)
    {
        if ( objXml != null )
        {
            // Only the first protocol of the processed XML is examined.
            var objProt0 = objXml.Protocolo.FirstOrDefault();
            if (objProt0 != null)
            {
                using (var context = GetContextModel())
                {
                    // int.Parse throws FormatException when the status code is not numeric.
                    int statProt = int.Parse(objProt0.infProt.CodigoStatus);
                    // Drops the first three characters of the Id, which leaves the bare access key
                    // that is compared with the protocol's and the request's keys.
                    string chaveAcesso_Nota = objXml.NFe.Dados.Id.Substring(3);

                    Check_CodigoStatus(statProt, objProt0.infProt.Resposta, t008);

                    DateTime dhEmi = DateTime.Parse(objXml.NFe.Dados.Identificacao.dhEmi);
                    DateTime dhRecbto = DateTime.Parse(objProt0.infProt.DataRecebimento);

                    // Under the standard 44-digit key layout, the 8 characters from index 35 are
                    // the random code (cNF). The first 35 characters hold every field before it.
                    long[] codeAleatoryXml = new long[] { long.Parse(t008.T008_ChaveAcesso.Substring(35, 8)) };
                    // If no movement is found, this stays empty, the check below finds no match,
                    // and the method throws.
                    long[] codeAleatoryTable = new long[] { };

                    if (t008.NotasFiscais_Movimentos == null)
                    {
                        var nf_mov = context.NotasFiscais_Movimentos.FirstOrDefault(a => a.Codigo == t008.T008_IDNF);
                        if (nf_mov != null)
                        {
                            // The table side holds both the movement id and its stored random
                            // code, so the key's code passes if it equals either one. Example: a
                            // key code of 12345678 against {501, 12345678} matches.
                            codeAleatoryTable = new long[] { nf_mov.Codigo, long.Parse(nf_mov.CodigoAleatorio) };
                        }
                    }
                    else
                    {
                        codeAleatoryTable = new long[] { t008.NotasFiscais_Movimentos.Codigo, long.Parse(t008.NotasFiscais_Movimentos.CodigoAleatorio) };
                    }

                    // A mismatch means another document with the same number and series was issued
                    // with a different random code, so processing stops with an exception.
                    var containsIDNF_InDBTable = codeAleatoryXml.Any(a => codeAleatoryTable.Contains(a));
                    if (containsIDNF_InDBTable == false)
                        throw new InvalidCastException("Nota fiscal gerada foi com DUPLICIDADE em NUMERO de NF e SERIE, onde diverge do Codigo Aleatorio da NF!");

                    // The authority's protocol carries a different key than the XML itself.
                    if (chaveAcesso_Nota != objProt0.infProt.ChaveAcesso)
                    {
                        // Adopts the protocol's random code only when the keys agree on everything
                        // before the random code and the emission-to-receipt difference is at most
                        // 60 seconds.
                        if (objProt0.infProt.ChaveAcesso.StartsWith(chaveAcesso_Nota.Substring(0, 35))
                            && dhEmi.DateDiff(dhRecbto, DateIntervalEnum.Second) <= 60)
                        {
                            var nf_mov = context.NotasFiscais_Movimentos.FirstOrDefault(a => a.Codigo == idNF);
                            if (nf_mov != null)
                            {
                                nf_mov.CodigoAleatorio = objProt0.infProt.ChaveAcesso.Substring(35, 8);
                            }

                            // Saves through the context opened in this method, separately from any
                            // context the caller holds.
                            context.SaveChanges();
                        }

                        // Returns true whenever the keys differ, even if the prefix or time test
                        // failed and nothing was changed.
                        return true;
                    }
                    else if (chaveAcesso_Nota != t008.T008_ChaveAcesso)
                    {
                        // The same reconciliation, this time against the key stored on the
                        // request.
                        if (t008.T008_ChaveAcesso.StartsWith(chaveAcesso_Nota.Substring(0, 35))
                            && dhEmi.DateDiff(dhRecbto, DateIntervalEnum.Second) <= 60)
                        {
                            var nf_mov = context.NotasFiscais_Movimentos.FirstOrDefault(a => a.Codigo == idNF);
                            if (nf_mov != null)
                            {
                                nf_mov.CodigoAleatorio = t008.T008_ChaveAcesso.Substring(35, 8);
                            }
                            
                            context.SaveChanges();
                        }

                        return true;
                    }
                }
            }
        }

        // Returns false when there is no XML or no protocol, or when all three keys are equal.
        return false;
    }
    private void ValidateItensNota(ContextModel context, T008_Nfe_Solicitacoes t008)
    {
        List<int> idsVenda = new List<int>();
        StringBuilder sbEventos = new StringBuilder();

        // Collects the sale ids referenced by the note's items. Duplicates do not change the
        // filter below.
        idsVenda.AddRange(t008.NotasFiscais_Movimentos.NotasFiscais_Itens.Select(item => item.Codigo_Venda));

        // Loads every sale movement whose IdVenda is in the collected id list.
        var itens = context.Movimentacoes_em_Vendas.Where(DataHandle.BuildContainsExpression<Movimentacoes_em_Vendas, int>(m => m.IdVenda.Value, idsVenda)).ToList();

        foreach (var item in itens)
        {
            // Flags an item whose quantity is zero or negative on a normal-purpose note, or whose
            // quantity times unit price differs from the sale value by more than 0.01.
            if ( 
                (item.Qtde.Value <= 0 && t008.NotasFiscais_Movimentos.Finalidade == (short)FinalidadeNFE.Normal)
                || Math.Abs((item.Qtde.Value * item.Valor_Unitario) - item.Valor_Venda.Value) > 0.01 )
            {
                sbEventos.AppendFormat(EventoEmailQtde, item.Codigo_Item.Value.ToString("00"), 
                    item.Descricao + "(" + item.IDProduto + ")", 
                    item.Valor_Venda.Value.FormatValue(2), 
                    item.Valor_Unitario.FormatUnitValue(), 
                    item.Qtde.Value.FormatQtd());
                
                // Derives the quantity from value and unit price, rounded to 4 places. Example:
                // value 10.00 and unit price 3.00 give 3.3333, replacing a stored 3 whose product
                // 9.00 was off by 1.00.
                item.Qtde = Math.Round(item.Valor_Venda.Value / item.Valor_Unitario, 4);
            }

            // Missing tax data is not corrected here; it aborts validation before anything is
            // saved.
            if (item.CST_ICMS == null)
                throw new NotImplementedException("O campo [CST_ICMS] da venda na tabela [Movimentações em Vendas] esta nula, verificar o cadastro do produto!");

            if (!item.Valor_ICMS.HasValue)
                throw new NotImplementedException("O campo [Valor_ICMS] da venda na tabela [Movimentações em Vendas] esta nula, verificar o cadastro do produto!");

            if (item.CST_ICMS.Equals("00"))
            {
                if (!item.Valor_ICMS.HasValue)
                {
                    var produto = context.Produtos.FirstOrDefault(p => p.Codigo.Equals(item.IDProduto));

                    context.Entry(produto).Reload();

                    sbEventos.AppendFormat(EventoEmailCst, item.Codigo_Item.Value.ToString("00"), item.IDProduto, item.CST_ICMS, produto.CST_Saida);

                    item.CST_ICMS = produto.CST_Saida;

                    if (!string.IsNullOrEmpty(produto.IDANP))
                    {
                        if (item.VlAdRem is null)
                        {
                            var anp = GetDescricaoANP(produto.Codigo + "-" + produto.Descrição, produto.IDANP);
                            if (anp != null)
                            {
                                if (anp.S074_AdRemICMS > 0)
                                    item.VlAdRem = anp.S074_AdRemICMS;
                            }
                        }

                    }
                }
            
            }
        }

        // Persists the quantity corrections in the caller's context, which commits or discards
        // them with its own transaction.
        context.SaveChanges();

        // An empty item list is checked only after the loop and the save, so a note without sale
        // items always fails.
        if (!itens.Any())
            throw new NotImplementedException("Não foram encontradados itens de venda associado ao Documento Fiscal (DF-e)");
    }
    private void DoWork_Events(ContextModel context, T008_Nfe_Solicitacoes t008)
    {
        // Defaults are no e-mail recipient and no non-fiscal receipt. The switch cases override
        // these per request type.
        var emailDestinatario = string.Empty;
        short emitirComprovanteNaoFiscal = 0;

        // Every database change for the request, including its removal from the queue, commits or
        // rolls back as one unit.
        using (var trans = context.Database.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
        {
            try
            {
                switch (t008.T008_Tipo)
                {
                    case (int)enum_BeltaDex_T008.CartaCorrecao:
                        #region NFe/NFCe - Carta de Correção
                        Svc_EventosDFe(context, t008);
                        if (t008.NotasFiscais_Movimentos.NotasFiscais_Clientes != null)
                        {
                            // Reloads the client so the recipient e-mail is read from the
                            // database, not from the tracked entity.
                            context.Entry(t008.NotasFiscais_Movimentos.NotasFiscais_Clientes).Reload();
                            emailDestinatario = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.EMail;
                        }
                        break;
                        #endregion
                    case (int)enum_BeltaDex_T008.Contingencia_Envio_Pendentes:
                        #region Processar SVC
                        // Contingency processing only sets the receipt flag, so the print step
                        // after the commit emits the receipt.
                        emitirComprovanteNaoFiscal = 1;
                        break;
                        #endregion
                    case (int)enum_BeltaDex_T008.Inutilizacao:
                        #region Solicitação de Inutilização de Chave DF-e
                        Svc_InutilizacaoNFe(context, t008);
                        break;
                        #endregion
                    case (int)enum_BeltaDex_T008.ImportacaoXml:
                        #region Importar XMLs Recebidos 
                        DoWork_Import(context, t008);
                        break;
                        #endregion
                    case (int)enum_BeltaDex_T008.Reimpressao:
                        #region Reimpressão de DANFE (NFe ou NFCe)
                        // The recipient is still empty at this point, because no earlier case runs
                        // for a reprint.
                        Print(t008, 0, emailDestinatario);
                        break;
                        #endregion
                    case (int)enum_BeltaDex_T008.Emitir_Via_CeE:
                        #region Reimpressão de Via da Carta de Correção Eletrônica
                        Print(t008, 0, String.Empty);
                        break;
                        #endregion
                    case (int)enum_BeltaDex_T008.Cancelamento:
                    case (int)enum_BeltaDex_T008.ManifestacaoDestinatario:
                    case (int)enum_BeltaDex_T008.NFe_Nfce_Status:
                    case (int)enum_BeltaDex_T008.NFe_Nfce_Consultar_Status_Manually:
                    case (int)enum_BeltaDex_T008.NFe_Nfce_Consultar_Recibo_Manually:
                    case (int)enum_BeltaDex_T008.NFse_EnviarRPS:
                    case (int)enum_BeltaDex_T008.NFSe_Cancelar_Nota:
                        #region Eventos de NFe/NFCe - Cancelar, Consultar
                        Svc_EventosDFe(context, t008);

                        // Only cancellation adds integration notification and model-driven choices
                        // of e-mail and receipt; the other grouped types just call the event
                        // service.
                        if (t008.T008_Tipo == (int)enum_BeltaDex_T008.Cancelamento)
                        {
                            SendIntegration_Cancel(context, t008);

                            if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsEnviarViaCancelamento)
                            {
                                // When the model allows sending the cancellation copy but the
                                // client has no e-mail, the recipient stays empty.
                                if (!String.IsNullOrEmpty(t008.NotasFiscais_Movimentos.NotasFiscais_Clientes?.EMail))
                                    emailDestinatario = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.EMail;
                            }
                            else
                                emailDestinatario = string.Empty;

                            emitirComprovanteNaoFiscal = (short)(t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsEmitirViaCancelamento ? 1 : 0);
                        }
                        break;
                        #endregion
                    case (int)enum_BeltaDex_T008.NFE_Nfce_Consultar_Recebidos:
                        #region Consultar DFes Recebidos
                        // Received-document queries send their result to the recipients stored on
                        // the request.
                        emailDestinatario = t008.T008_Destinatarios;
                        break;
                        #endregion
                    case (int)enum_BeltaDex_T008.ConsultaProtocolo:
                        // Queries the authority for the document's situation and applies the reply
                        // to the stored status.
                        AtualizaStatus(context, t008, Svc_Consulta_Situacao(t008, true));
                        break;
                    // Download and receipt manifestation do no work here, yet the request is still
                    // removed from the queue below.
                    case (int)enum_BeltaDex_T008.NFE_Nfce_Download:
                        #region Consultar e Baixar XML DFe Recebidos
                        break;
                        #endregion
                    case (int)enum_BeltaDex_T008.NFE_Nfce_Recebimento:
                        #region Manifestar XMLs Recebidos
                        break;
                        #endregion
                }

                // The request leaves the queue unless offline contingency is active or it is a
                // correction-letter copy request. Kept requests get their attempt counter raised
                // instead.
                if (IsInContingenciaOffLine_NFe_NFCe == false && !new List<int>
                    {
                        (int)enum_BeltaDex_T008.Emitir_Via_CeE
                    }.Contains(t008.T008_Tipo))
                    t008_Remove(context, t008);
                else
                {
                    if (t008.T008_NumeroTentativas > 0) // Caso ocorra exceção de Offline ou erro de rede, não imprimir o mensagem do erro
                        emitirComprovanteNaoFiscal = 0;

                    t008.T008_NumeroTentativas++;
                }

                // Saves the removal or the attempt count, then commits, so printing happens only
                // after the queue state is durable.
                context.SaveChanges();
                
                trans.Commit();

                Print(t008, emitirComprovanteNaoFiscal, emailDestinatario);
            }
            catch (InvalidDataCanRemoveException ex)
            {
                // This exception marks the request as unrecoverable: it is logged, removed from
                // the queue and committed instead of being retried.
                BaseController.EventLog_Write_DFe(
                    $"Solicitação {t008.T008_Tipo}-{(enum_BeltaDex_T008)t008.T008_Tipo} de IDNF: {t008.T008_IDNF} foi removido da fila!\n{ex.Message}",
                    NameThread,
                    enum_Notification.Error
                );
                t008_Remove(context, t008);
                context.SaveChanges();
                trans.Commit();
                return;
            }
            catch (WrongTypeResponseSefaz ex)
            {
                // The unexpected authority reply is logged with both the request and the response,
                // while the request row only gets a short pointer to the log.
                BaseController.EventLog_Write_DFe(
                    "O servidor da SEFAZ devolveu um tipo de resposta INESPERADO!\n",
                    NameThread,
                    enum_Notification.Error,
                    ex.Request,
                    ex.Response
                );
                // The transaction is passed along, so the error is recorded under the same
                // transaction as the request.
                T008_SaveError(context, t008, ex.Message + "\n\n Detalhes no LOG.", trans);
            }
            catch (TryAgainException)
            {
                // Commits whatever was saved so far and leaves the request queued, with no
                // printing and no error recorded.
                context.SaveChanges();
                trans.Commit();
            }
            catch (CommunicationException ex)
            {
                // Network and service failures are stored as the request's error message.
                T008_SaveError(context, t008, ex.FullMessage(false), trans);
            }
            catch (SolicitacaoCanceladaException)
            {
                // A cancelled request rolls back every change. A failing rollback is ignored, so
                // the method still returns normally.
                try { trans.Rollback(); } catch { }
                return;
            }
            catch (WrongSefazWSVersionException)
            {
                T008_SaveError(context, t008, "Versão do XML não suportada! Entre em contato com o SUPORTE!", trans);
            }
            catch (DbUpdateConcurrencyException)
            {
                // Leaves without saving. Disposing the uncommitted transaction rolls back its
                // changes.
                context = null;
                return;
            }
            catch (CertificateExpirationException ex)
            {
                // Certificate expiry is the one case that leaves this method: it is rethrown as a
                // plain Exception carrying the same message, with the transaction left
                // uncommitted.
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                // Any other failure is stored on the request through the same error path.
                T008_SaveError(context, t008, ex.FullMessage(false), trans);
            }
        }
    }
}
