/*
 * Builds DANFE PDFs and queues print and e-mail requests for one `T008_Nfe_Solicitacoes` record.
 * `Print` opens a single `ContextModel` and lazily loads the note's movement graph. For inbound
 * documents it renders the PDF from the stored distribution XML and stores it on the request. For
 * other documents it checks the request type and the station's printer setup to decide whether to
 * render. It can store the PDF on the `T009` return, and it queues a POS, ESC/POS or print-client
 * request plus a de-duplicated e-mail request, all committed by one `SaveChanges`. Failures are
 * logged, and they are rethrown except for authorization and cancellation requests.
 */
using System;
using FenteDex.Framework.DFe.NF;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.ServiceModel;
using Gma.QrCodeNet.Encoding;
using Gma.QrCodeNet.Encoding.Windows.Render;
using FenteDex.Framework.DFe;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using System.Security.Cryptography;
using SD = System.Drawing;
using SD2D = System.Drawing.Drawing2D;
using System.Data;
using Microsoft.EntityFrameworkCore;
using IoFile = System.IO.File;
using Object = System.Object;
using System.Xml.Serialization;
using System.Runtime;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce : ServiceController, IService
    {
        private enum DateTimeMaintenance { SefazTime = 0, EventosAuto = 1, Destinadas = 2, VerificacaoDados = 3 }

        /// <summary>
        /// `copias` is only tested for being above zero, so it gates queuing one print request
        /// rather than repeating it. When `IsInput` is true, `copias`, `email` and `saveindb` are
        /// ignored.
        /// </summary>
        private void Print(T008_Nfe_Solicitacoes t008, short copias, string email, bool saveindb = false, bool IsInput = false)
        {
            try
            {
                using (ContextModel db = GetContextModel(enum_NotMappedEFCore.NotInitialize))
                {
                    // Loads the movement only when the caller did not supply it. The three
                    // includes give `Print_Pdf` the items, returns and model it reads.
                    if (t008.NotasFiscais_Movimentos == null)
                        t008.NotasFiscais_Movimentos = db.NotasFiscais_Movimentos
                            .Include(a => a.NotasFiscais_Itens)
                            .Include(a => a.T009_Nfe_Retornos)
                            .Include(a => a.Modelo_Notas_Fiscais)
                            .FirstOrDefault(a => a.Codigo == t008.T008_IDNF);

                    // The string "1" is handed to `GetSysConfig` alongside the field constant.
                    // `isShow` reaches `Print_Pdf` only on the non-input path.
                    bool isShow = GetSysConfig<bool>(ConstS084_Field_IsShowEncerrantes, "1");

                    var orientacao = (Orientacao)SettingFileStatic.Config_Dfe_PaginaOrientacao;

                    // Falls back to the request's own `T008_Modelo` when the movement or its model
                    // is missing, for example when the lookup above found no row.
                    string modelo = t008?.NotasFiscais_Movimentos?.Modelo_Notas_Fiscais?.Modelo ?? t008.T008_Modelo;

                    // For NF-e documents the configured orientation is discarded and portrait is
                    // always used.
                    orientacao = DocXml.Doc == Documento.NFe ? Orientacao.portrait : orientacao;

                    if (IsInput) //Entrada de NF de Consumo
                    {
                        // The inbound record is matched by access key. When none exists nothing is
                        // rendered or saved and the method just returns.
                        var nfeEntrada = db.T016_NFeEntradaCAB.FirstOrDefault(n => n.T016_ChaveAcesso == t008.T008_ChaveAcesso);
                        if (nfeEntrada != null)
                        {
                            try
                            {
                                // Deserializes the stored XML as `retDistDFeInt`, then
                                // base64-decodes and decompresses the first distributed document's
                                // value to get the document XML as text.
                                using (StreamReader sr = new StreamReader(ZipFile.DecompressBase64(
                                        ((retDistDFeInt)XmlHandler.UnSerializer(nfeEntrada.T016_XML, typeof(retDistDFeInt)))
                                        .Lote_Distribuicao.Documento.First().Value)))
                                {
                                    t008.T008_Danfe = Print_Pdf(t008.NotasFiscais_Movimentos, db, sr.ReadToEnd(), modelo, orientacao, IsInput);
                                    t008.T008_MensagemErro = $"DANFE gerado com sucesso!";
                                }
                                db.SaveChanges();
                            }
                            catch
                            {
                                // If any step of the unpacking fails, the stored XML is passed to
                                // `Print_Pdf` unchanged. The same success message is written
                                // either way.
                                t008.T008_Danfe = Print_Pdf(t008.NotasFiscais_Movimentos, db, nfeEntrada.T016_XML, modelo, orientacao, IsInput);
                                t008.T008_MensagemErro = $"DANFE gerado com sucesso!";
                                db.SaveChanges();
                            }
                        }
                    }
                    else
                    {

                        var danfes = new byte[0];
                        // Returns before any query when no copies, no e-mail and no database
                        // storage were asked for. The `using` block still disposes the context.
                        if ((copias <= 0) && string.IsNullOrEmpty(email) && !saveindb)
                            return;

                        // This exception is handled by the outer catch, so for authorization and
                        // cancellation requests it is only logged.
                        var T009 = db.T009_Nfe_Retornos.FirstOrDefault(t => t.T009_IDNF == t008.T008_IDNF);
                        if (T009 == null)
                            throw new Exception($"Nota fiscal nº {t008.T008_IDNF} não encontrada.");

                        // All printer setups for this station and OS user are loaded once and
                        // reused by every `Any` check below. An empty list means no ESC/POS and no
                        // 80mm.
                        var S065_IsEscPos_80mm = db.S065_PrintClientSetup
                           .Where(p => p.S065_Estacao == t008.T008_Estacao && p.S065_UsuarioSO == t008.T008_UsuarioSO)
                           .ToList();
                        var isPrint = false;
                        // Authorization, cancellation and PDF-view requests always render. Any
                        // type outside both lists leaves `danfes` empty.
                        if (new List<int>() { (int)enum_BeltaDex_T008.Autorizacao, (int)enum_BeltaDex_T008.Cancelamento, (int)enum_BeltaDex_T008.VisualizacaoPdf }.Contains(t008.T008_Tipo))
                        {
                            isPrint = true;
                        }
                        else if (new List<int>() { (int)enum_BeltaDex_T008.Reimpressao, (int)enum_BeltaDex_T008.ImpressaoPrintClient }.Contains(t008.T008_Tipo))
                        {
                            // Taken together, the two branches render a reprint unless the setups
                            // include both an ESC/POS entry and an 80mm entry. For example,
                            // ESC/POS without 80mm renders, but ESC/POS plus 80mm queues without a
                            // PDF.
                            if ((!S065_IsEscPos_80mm.Any(a => a.S065_IsEscPos == true)))
                            {
                                isPrint = true;
                            }
                            else if (S065_IsEscPos_80mm.Any(a => a.S065_IsEscPos == true) &&
                                !S065_IsEscPos_80mm.Any(a => a.S065_NFe_Is80mm == true)
                                )
                            {
                                isPrint = true;
                            }
                        }

                        if (isPrint)
                        {
                            // Any 80mm setup forces portrait, even when the configured orientation
                            // is landscape.
                            danfes = Print_Pdf(t008.NotasFiscais_Movimentos, db, T009.Get_T009_XML_Str(), modelo, S065_IsEscPos_80mm.Any(a => a.S065_NFe_Is80mm == true) ? Orientacao.portrait : orientacao, IsInput, isShow);
                        }

                        // An empty array is stored as null, so an unrendered note clears any
                        // previous `T009_Danfe`.
                        if (saveindb)
                            T009.T009_Danfe = danfes.Length > 0 ? danfes : null;

                        if (copias > 0)
                        {
                            // POS request types queue a new `ImpressaoPOS` request with no PDF
                            // attached, whatever the printer setup.
                            if (t008.T008_Tipo == (int)enum_BeltaDex_T008.AutorizacaoPOS || t008.T008_Tipo == (int)enum_BeltaDex_T008.ImpressaoPOS)
                            {
                                db.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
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
                                    T008_Tipo = (int)enum_BeltaDex_T008.ImpressaoPOS
                                });
                            }
                            else
                            {
                                // The general ESC/POS request is used when an ESC/POS setup exists
                                // and either the model is not "55" or an 80mm setup exists. For
                                // example, model "65" with ESC/POS goes here, while model "55"
                                // with ESC/POS but no 80mm falls to the print-client request.
                                // `T039_EscPos_Tipo` is "0" for model "55" and "1" otherwise.
                                if (S065_IsEscPos_80mm.Any(a => a.S065_IsEscPos == true) && (t008.T008_Modelo != "55" || S065_IsEscPos_80mm.Any(a => a.S065_NFe_Is80mm == true)))
                                {
                                    db.T039_SolicitacoesGerais.Add(new T039_SolicitacoesGerais
                                    {
                                        T039_DataHora = t008.T008_DataHora,
                                        T039_Estacao = t008.T008_Estacao,
                                        T039_UsuarioSO = t008.T008_UsuarioSO,
                                        T039_Tipo = 10,
                                        T039_EscPos_IDRef = t008.T008_IDNF.ToString(),
                                        T039_EscPos_Tipo = t008.T008_Modelo == "55" ? 0.ToString() : 1.ToString(),
                                    });
                                }
                                else
                                {
                                    // The print-client request carries the PDF rendered above, or
                                    // null when none was rendered.
                                    db.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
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
                                        T008_Tipo = (int)enum_BeltaDex_T008.ImpressaoPrintClient,
                                        T008_Danfe = danfes.Length > 0 ? danfes : null
                                    });
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(email))
                        {
                            // An e-mail request is skipped when one already exists for the same
                            // note, type and station, so repeated calls queue only one.
                            var exists = db.T008_Nfe_Solicitacoes.Any(s => s.T008_IDNF.Equals(t008.T008_IDNF) && s.T008_Tipo.Equals((int)enum_BeltaDex_T008.EnvioEmailPrintClient) && s.T008_Estacao.Equals(t008.T008_Estacao));

                            if (!exists)
                            {
                                // Renders again with the configured orientation rather than the
                                // 80mm override. This overwrites `danfes` only after the storage
                                // and print steps have already used it.
                                danfes = Print_Pdf(t008.NotasFiscais_Movimentos, db, T009.Get_T009_XML_Str(), modelo, orientacao, IsInput, isShow);

                                db.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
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
                                    T008_Tipo = (int)enum_BeltaDex_T008.EnvioEmailPrintClient,
                                    T008_Danfe = danfes.Length > 0 ? danfes : null,
                                    T008_Destinatarios = email,
                                    T008_XML = T009.Get_T009_XML_Str()
                                });
                            }
                        }
                        // One commit covers the `T009` change and every queued request. Any
                        // exception before this point leaves none of them saved.
                        db.SaveChanges();
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure is logged at Information level before the type check below.
                EventLog_Write_DFe(e.FullMessage(false), NameThread, enum_Notification.Information);

                // Authorization and cancellation failures stop here. Other types are rethrown as a
                // new `Exception` with the same message and the original inner exception.
                if (!new int[] { (int)enum_BeltaDex_T008.Autorizacao, (int)enum_BeltaDex_T008.Cancelamento }.Contains(t008.T008_Tipo))
                    throw new Exception(e.Message, e.InnerException);
            }
        }
    }
}
