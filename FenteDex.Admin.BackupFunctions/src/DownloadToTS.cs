/*
 * Turns client backup files on disk into upload requests and sends them to a remote service in 5
 * MB chunks, resuming where an earlier run stopped. CheckForDownloadSolicitations is the entry
 * point. For each flagged client it queues master and/or differential requests and clears the
 * chunk folder. It then purges completed requests from earlier days and processes a single pending
 * or failed request. That request's oldest file is split into numbered chunks plus a txt summary,
 * and the txt and then each chunk are sent. The status text on the request row acts as its state:
 * "Pendente" and any text containing "Erro" are picked up again, and "Upload Concluído." marks
 * completion.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using FenteDex.Admin.ContextModel.Backup;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.RestHelper;
using FenteDex.Framework.InfraStandard.DataContract;
using Exception = System.Exception;

namespace FenteDex.Admin.BackupFunctions
{
    // ReSharper disable once InconsistentNaming
    public class DownloadToTS
    {
        #region —=ATRIBUTOS/PROPRIEDADES=—

        private const string CONST_SERVIDORTS_01 = "http://primary.example/tscmrest-client/service.svc/";
        private const string CONST_SERVIDORTS_02 = "http://secondary.example/tscmrest-client/service.svc/";
        /// <summary>
        /// The zero-based index comes first and the backup file name second, e.g. index 2 of
        /// "X.zip" is "2_part_X.zip.chunck". The sender rebuilds the same name from the index to
        /// find each file.
        /// </summary>
        private const string CONST_CHUNCK_NAME = "{0}_part_{1}.chunck";

        /// <summary>
        /// Both service addresses, in this order, are passed together to the redundancy post helper
        /// on every upload call.
        /// </summary>
        private readonly List<string> _serversTS = new List<string>
        {
            CONST_SERVIDORTS_01,
            CONST_SERVIDORTS_02
        };

        public object FenteDexHelper { get; private set; }

        private List<string> GetListFenteDexServer => _serversTS;

        #endregion

        #region —=MÉTODOS=—

        public void CheckForDownloadSolicitations(DBModel_Backup ctx, string[] zipExtensions)
        {
            var rootPathSetup = ctx.S001_Parametros.FirstOrDefault();
            if (rootPathSetup == null)
            {
                Events.EvtLog.WriteEntry("CheckForDownloadSolicitations: Parâmetros do sistema não configurados.", EventLogEntryType.Warning);
                return;
            }

            var treatFiles = new TreatmentsFiles();

            // Rows with a null flag drop out of the comparison. The list is materialized before
            // the loop, so flags cleared during scheduling do not change which rows are visited.
            var needSendToTsBackup = ctx.L001_Log_Restauracao.Where(l => l.L001_Solicitacao_Novo_Backup.Value == 3).ToList();

            foreach (var item in needSendToTsBackup)
            {
                // A client without a folder under the restore root is skipped and keeps its flag.
                var path = Path.Combine(rootPathSetup.S001_Caminho_Restauracao, item.C001_Clientes.C001_Cnpj);
                if (!Directory.Exists(path))
                    continue;

                var pathArquivoMorto = Path.Combine(path, "ArquivoMorto");
                var pathBkp = Path.Combine(pathArquivoMorto, "BkpMestre");

                // Masters are looked for in ArquivoMorto\BkpMestre, and differentials in
                // ArquivoMorto itself, compared against the master folder.
                CheckForDownloadSolicitations_Schedule(ctx, treatFiles, item.C001_Cliente_ID, BaseRestauracao.typeBackupSolicitation.Master, zipExtensions, pathBkp);
                CheckForDownloadSolicitations_Schedule(ctx, treatFiles, item.C001_Cliente_ID, BaseRestauracao.typeBackupSolicitation.Differential, zipExtensions, pathBkp, pathArquivoMorto);

                //Remove pasta de chuncks
                treatFiles.DeleteAllFiles(Path.Combine(path, "chuncksTS"));
            }

            CheckForDownloadSolicitations_DeleteTrash(ctx);

            // Runs even when no client was flagged, and handles just one request per call.
            SendBackupToTS(ctx, treatFiles, zipExtensions);
        }

        private void CheckForDownloadSolicitations_DeleteTrash(DBModel_Backup ctx)
        {
            // DateDiff with "d" counts calendar-day boundaries. A request completed at 23:50 and
            // checked at 00:10 gives 1 and is removed, while one completed earlier the same day
            // gives 0 and stays.
            var solicitacoes =
                ctx.L004_Solicitacoes_Download.Where(
                    a =>
                        a.L004_Informacao == "Upload Concluído." &&
                        SqlFunctions.DateDiff("d", a.L004_Data_Hora, DateTime.Now) != 0);
            if (solicitacoes != null)
            {
                ctx.L004_Solicitacoes_Download.RemoveRange(solicitacoes);
                ctx.SaveChanges();
            }
        }

        private void CheckForDownloadSolicitations_Schedule(DBModel_Backup ctx, TreatmentsFiles treatFiles, int ClienteId, BaseRestauracao.typeBackupSolicitation type, string[] zipExtensions, string pathMaster, string pathDiff = "")
        {
            // verifica se não existe solicitação pendente
            int tipoSolicitacao = type == BaseRestauracao.typeBackupSolicitation.Master ? 1 : 2;

            // Any request of the same type for this client whose status is not the completed text
            // blocks a new one. This includes pending, in-progress and failed requests.
            if (!ctx.L004_Solicitacoes_Download.AsNoTracking().Any(a => a.L004_Informacao != "Upload Concluído." &&
                                          a.C001_Cliente_ID == ClienteId && a.L004_Tipo == tipoSolicitacao))
            {
                var isNeedToCreateSend = false;
                if (type == BaseRestauracao.typeBackupSolicitation.Master)
                {
                    isNeedToCreateSend = !string.IsNullOrEmpty(treatFiles.GetOldestFile(zipExtensions, pathMaster));
                }
                else
                {
                    // diferencial
                    var firstDiffWriteTime = string.IsNullOrEmpty(treatFiles.GetOldestFile(zipExtensions, pathDiff));
                    // firstDiffWriteTime is true when no differential file is found. When one
                    // exists, a request is made only if the newest differential is later than the
                    // newest master, e.g. a differential written at 10:00 against a master written
                    // at 09:00.
                    var needSend = false;
                    // ReSharper disable once InvertIf
                    if (!firstDiffWriteTime)
                        needSend = treatFiles.GetWriteDateTimeOfNewestFile(pathDiff, zipExtensions) > treatFiles.GetWriteDateTimeOfNewestFile(pathMaster, zipExtensions);
                    isNeedToCreateSend = needSend;
                }

                if (isNeedToCreateSend)
                {
                    var l004 = new L004_Solicitacoes_Download()
                    {
                        C001_Cliente_ID = ClienteId,
                        L004_Data_Hora = DateTime.Now,
                        L004_Informacao = "Pendente",
                        L004_Tipo = tipoSolicitacao
                    };

                    ctx.L004_Solicitacoes_Download.Add(l004);
                    ctx.SaveChanges();

                    // libera o cliente para novo envio
                    var l001 = ctx.L001_Log_Restauracao.First(a => a.C001_Cliente_ID == ClienteId);
                    // The flag is cleared only after the request has been saved, so if that save
                    // throws, the flag stays for another cycle.
                    l001.L001_Solicitacao_Novo_Backup = null;
                    l001.L001_Data_Solicitacao_Novo_Backup = null;
                    ctx.Entry(l001).State = EntityState.Modified;
                    ctx.SaveChanges();
                }
            }
        }

        private void SendBackupToTS(DBModel_Backup ctx, TreatmentsFiles treatFiles, string[] zipExtensions)
        {
            int tipoBackup = 0;
            var clienteId = 0;
            L004_Solicitacoes_Download l004Atual = null;

            try
            {
                // Pending requests and failed ones, whose error texts all contain "Erro", are
                // candidates. Sorting by chunk position descending resumes the request furthest
                // along first, e.g. one stopped at chunk 12 wins over a new one at 0.
                var l004 = ctx.L004_Solicitacoes_Download.Where(a => a.L004_Informacao.Equals("Pendente") || a.L004_Informacao.Contains("Erro")).OrderByDescending(a => a.L004_PosicaoChunck).FirstOrDefault();

                if (l004 != null)
                {
                    l004Atual = l004;
                    clienteId = l004.C001_Cliente_ID;
                    tipoBackup = l004.L004_Tipo;

                    // pesquisa o bkp mais antigo e faz o envio para o TS
                    var rootPath = ctx.S001_Parametros.AsNoTracking().First().S001_Caminho_Restauracao;
                    var path = Path.Combine(rootPath, l004.C001_Clientes.C001_Cnpj);
                    // Combining with "" leaves ArquivoMorto itself, where differentials are kept,
                    // for every type other than Master.
                    var pathArquivoMorto = Path.Combine(path, "ArquivoMorto", tipoBackup == (int)BaseRestauracao.typeBackupSolicitation.Master ? "BkpMestre" : "");

                    // checa se existe a pasta ArquivoMorto e BkpMestre do cliente
                    if (Directory.Exists(pathArquivoMorto))
                    {
                        // If the folder or the file is missing, nothing is sent and the request
                        // keeps its status, so it is selected again next cycle.
                        var mestre = treatFiles.GetOldestFile(zipExtensions, pathArquivoMorto);

                        // verifica se tem arquivo de backup na pasta \ArquivoMorto\BkpMestre
                        if (!string.IsNullOrEmpty(mestre))
                        {
                            mestre = Path.Combine(pathArquivoMorto, mestre);

                            // verifica se tem arquivo de backup na pasta \chuncksTS
                            var path_chuncksTS = Path.Combine(path, "chuncksTS");
                            // Chunk and txt files left in this folder by an earlier run let a
                            // resumed upload skip regeneration.
                            var dir_chuncksTS = new DirectoryInfo(path_chuncksTS);
                            var fileInfo = new FileInfo(mestre);

                            if (!dir_chuncksTS.Exists)
                                dir_chuncksTS.Create();

                            var bckInfo = new BackupInfo
                            {
                                CnpjCliente = l004.C001_Clientes.C001_Cnpj,
                                NomeArquivo = fileInfo.Name,
                                CaminhoChuncks = path_chuncksTS,
                                Tamanho = fileInfo.Length,
                                TamanhoChuncks = "5 MB"
                            };

                            SendBackupToTS_Create_Chuncks(ctx, l004, dir_chuncksTS, bckInfo, fileInfo, treatFiles);

                            // The endpoint is chosen by whether the file name contains
                            // "Diferencial", not by the request's stored type.
                            SendBackupToTS_TransferFiles(ctx, bckInfo, l004, fileInfo.Name.Contains("Diferencial"),
                                treatFiles);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If the failure happened before a request was selected, no request is marked.
                var l004Error = l004Atual;
                // Once a request has been selected, any exception marks it "Erro" with the full
                // message, so the next cycle selects it again.
                if (l004Error != null)
                {
                    l004Error.L004_Informacao = "Erro";
                    l004Error.L004_StackTrace = ex.FullMessage(false);

                    ctx.Entry(l004Error).State = EntityState.Modified;
                    ctx.SaveChanges();
                }

                Events.EvtLog.WriteEntry($"SendBackupToTS:\n\nErro: {ex.FullMessage(false)}\n\nStackTrace: {ex.StackTrace}", EventLogEntryType.Error);
            }
            finally
            {
                // libera o cliente para novo envio
                if (clienteId > 0)
                {
                    // Runs on success and on failure once a request was selected, so the client's
                    // flag is cleared either way. First() expects a restore-log row for the
                    // client.
                    var l001 = ctx.L001_Log_Restauracao.First(a => a.C001_Cliente_ID == clienteId);
                    l001.L001_Solicitacao_Novo_Backup = null;
                    l001.L001_Data_Solicitacao_Novo_Backup = null;
                    ctx.Entry(l001).State = EntityState.Modified;
                    ctx.SaveChanges();
                }
            }
        }

        private void SendBackupToTS_Create_Chuncks(DBModel_Backup ctx, L004_Solicitacoes_Download l004, DirectoryInfo dir, BackupInfo bckInfo, FileInfo fileInfo, TreatmentsFiles treatFiles)
        {
            // verifica se não existe os chuncks, para gerá-los
            if (!dir.GetFiles().Any() || !dir.GetFiles("*.txt").Any())
            {
                treatFiles.DeleteAllFiles(bckInfo.CaminhoChuncks);

                l004.L004_Informacao = "Gerando Chuncks";
                ctx.Entry(l004).State = EntityState.Modified;
                ctx.SaveChanges();

                // quebra o arquivo mestre em chuncks de 5 MB
                using (var reader = new FileStream(fileInfo.FullName, FileMode.Open))
                {
                    int readCount;
                    // 5242880 is 5 × 1024 × 1024, matching the "5 MB" label. A 12 MB file gives
                    // chunks of 5, 5 and 2 MB, numbered 0, 1 and 2.
                    var buffer = new byte[5242880]; // 5 MB
                    long chuncksCount = 0;

                    // Each chunk holds only the bytes Read returned, copied out of the reused
                    // buffer, so the last chunk is not padded.
                    while ((readCount = reader.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        var copyBytes = new byte[readCount];
                        var name = string.Format(CONST_CHUNCK_NAME, chuncksCount, fileInfo.Name);

                        Array.Copy(buffer, 0, copyBytes, 0, readCount);

                        File.WriteAllBytes(Path.Combine(bckInfo.CaminhoChuncks, name), copyBytes);

                        chuncksCount++;
                    }

                    // This count ends up in the txt file name, which is where a resumed run reads
                    // it back.
                    bckInfo.QuantidadeChuncks = chuncksCount;
                }

                bckInfo.Hash = treatFiles.GetFileHash<SHA256>(fileInfo.FullName);

                SendBackupToTS_Create_Chuncks_TXTInfo(treatFiles, bckInfo);
            }
            else
            {
                var txt = dir.GetFiles("*.txt").OrderBy(a => a.Name).FirstOrDefault(); // ordena para pegar o txt que não foi concluída a transferência
                // Offset 42 assumes the TXTInfo name layout with a 14-character client value: 14 +
                // "_InfoChuncks_" (13) + 14 + "_" = 42. For
                // "20130702070800_InfoChuncks_11111111000111_3.txt", the name without ".txt" is 43
                // long, so the one character "3" is parsed.
                bckInfo.QuantidadeChuncks = Convert.ToInt32(txt.Name.Substring(42, txt.Name.Replace(".txt", "").Length - 42));
            }
        }

        /// <summary>
        /// The summary's file name carries the chunk count that resumed runs parse back.
        /// Substring(0, 14) needs a backup file name of at least 14 characters.
        /// </summary>
        private void SendBackupToTS_Create_Chuncks_TXTInfo(TreatmentsFiles treatFiles, BackupInfo bckInfo)
        {
            // gera o arquivo .txt com as informações do .zip, para ajudar o TS
            string txtFileName = string.Format("{0}_InfoChuncks_{1}_{2}.txt",
                bckInfo.NomeArquivo.Substring(0, 14), // 20130702070800
                bckInfo.CnpjCliente,
                bckInfo.QuantidadeChuncks);

            using (var writer = new StreamWriter(Path.Combine(bckInfo.CaminhoChuncks, txtFileName)))
            {
                writer.WriteLine("CNPJ do Cliente: " + bckInfo.CnpjCliente);
                writer.WriteLine("Caminho Chuncks: " + bckInfo.CaminhoChuncks);
                writer.WriteLine("Nome do Arquivo: " + bckInfo.NomeArquivo);
                writer.WriteLine("Tamanho do arquivo: " + treatFiles.GetFileSizeSuffix(bckInfo.Tamanho, 1));
                writer.WriteLine("Tamanho dos Chuncks: " + bckInfo.TamanhoChuncks);
                writer.WriteLine("Quantidade Total de Chuncks: " + bckInfo.QuantidadeChuncks);
                writer.Close();
            }
        }

        /// <summary>
        /// Each stage runs only if the previous one succeeded. Only full success marks the request
        /// complete and deletes the chunks; on failure they are kept for the next cycle.
        /// </summary>
        private void SendBackupToTS_TransferFiles(DBModel_Backup ctx, BackupInfo bckInfo, L004_Solicitacoes_Download l004, bool isDiff, TreatmentsFiles treatFiles)
        {
            if (SendBackupToTS_TransferFiles_TXT(ctx, bckInfo, l004, isDiff))
            {
                if (SendBackupToTS_TransferFiles_Chuncks(ctx, bckInfo, l004, isDiff))
                {
                    l004.L004_Informacao = "Upload Concluído.";
                    ctx.Entry(l004).State = EntityState.Modified;
                    ctx.SaveChanges();

                    // envio concluído, remove os chuncks
                    treatFiles.DeleteAllFiles(bckInfo.CaminhoChuncks);
                }
            }
        }

        private bool SendBackupToTS_TransferFiles_Chuncks(DBModel_Backup ctx, BackupInfo bckInfo, L004_Solicitacoes_Download l004, bool isDiff)
        {
            bool envioOk = false;

            // envia os chuncks para o TS a partir da última posição + 1
            for (var x = l004.L004_PosicaoChunck; x < bckInfo.QuantidadeChuncks; x++)
            {
                // The name is rebuilt from the index as at creation. A missing file, or no
                // connection, leaves envioOk false and counts as a failed chunk.
                var file = Path.Combine(bckInfo.CaminhoChuncks, string.Format(CONST_CHUNCK_NAME, x, bckInfo.NomeArquivo));
                envioOk = false;

                if (File.Exists(file))
                {
                    var fileChunck = new FileChunck
                    {
                        Name = Path.GetFileName(file),
                        Data = Convert.ToBase64String(File.ReadAllBytes(file)),
                        ClientId = bckInfo.CnpjCliente,
                        Position = x
                    };

                    // Status and position are saved before the post, so after a failure the stored
                    // position is this chunk and the next run resends it. For example, x = 0 of 3
                    // shows "Upload 1 de 3".
                    l004.L004_Informacao = string.Format("Upload {0} de {1}", x + 1, bckInfo.QuantidadeChuncks);
                    l004.L004_PosicaoChunck = x;
                    ctx.Entry(l004).State = EntityState.Modified;
                    ctx.SaveChanges();

                    if (WindowsApi.IsHasInternetConnection())
                    {
                        envioOk = RestHelper.TsPostResponseRedundacy<bool>(isDiff ? "transferdiff" : "transfermaster", GetListFenteDexServer, fileChunck, null, false, "", "", "", true, false);
                    }
                    else
                    {
                        Events.EvtLog.WriteEntry("SendFileToTS_TransferFiles_Chuncks: Sem conexão com a internet.",
                            EventLogEntryType.Error);
                    }
                }
                else
                {
                    Events.EvtLog.WriteEntry("SendFileToTS_TransferFiles_Chuncks: arquivo chunk não foi localizado\nArquivo: " + file,
                        EventLogEntryType.Error);
                }

                // The first failure writes an error status containing "Erro" and stops the loop,
                // leaving the position at the failed chunk.
                if (!envioOk)
                {
                    l004.L004_Informacao = string.Format("Erro transferência arquivo chunck. {0:G}", DateTime.Now);
                    ctx.Entry(l004).State = EntityState.Modified;
                    ctx.SaveChanges();

                    break;
                }
            }

            // If the stored position is already at or past the chunk count, the loop never runs
            // and false is returned, so the request is not marked complete.
            return envioOk;
        }

        private bool SendBackupToTS_TransferFiles_TXT(DBModel_Backup ctx, BackupInfo bckInfo, L004_Solicitacoes_Download l004, bool isDiff)
        {
            // Starts true, so a request with a position above 0, or a folder with no txt file,
            // lets the chunk stage go ahead.
            bool envioOk = true;

            // se não tem posição enviada de chuncks, envia o txt
            if (l004.L004_PosicaoChunck == 0)
            {
                // The position is saved when chunk 0 is first attempted, so a retry that failed on
                // chunk 0 still has position 0 and sends the txt again.
                var pastaChuncks = new DirectoryInfo(bckInfo.CaminhoChuncks);

                foreach (var txt in pastaChuncks.GetFiles("*.txt"))
                {
                    // envia txt de informação
                    var txtFile = new FileChunck
                    {
                        Name = txt.Name,
                        Data = Convert.ToBase64String(File.ReadAllBytes(txt.FullName)),
                        ClientId = bckInfo.CnpjCliente
                    };

                    if (WindowsApi.IsHasInternetConnection())
                    {
                        envioOk = RestHelper.TsPostResponseRedundacy<bool>(isDiff ? "transferdiff" : "transfermaster", GetListFenteDexServer, txtFile, null, false, "", "", "", false, false);
                    }
                    else
                    {
                        Events.EvtLog.WriteEntry("SendFileToTS_TransferFiles_TXT: Sem conexão com a internet!!!",
                            EventLogEntryType.Error);
                        envioOk = false;
                    }

                    // A failed txt post writes an error status containing "Erro", so the request
                    // is retried later, and no further txt files are sent.
                    if (!envioOk)
                    {
                        l004.L004_Informacao = string.Format("Erro de conexão. {0:G}", DateTime.Now);
                        ctx.Entry(l004).State = EntityState.Modified;
                        ctx.SaveChanges();

                        break;
                    }
                }
            }

            return envioOk;
        }

        #endregion
    }
}
