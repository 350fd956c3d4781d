/*
 * Keeps a backup portal's customer records, one restore-log row per customer and a daily
 * statistics row in step through an Entity Framework context. CustomerAddOrUpdate fetches customer
 * data from a REST service by CNPJ, inserts or refreshes the customer row, and opens a log entry
 * for a new customer through SaveCustomerLOG. SaveCustomerLOG picks one update routine for the log
 * row from the customer's authorization and disabled flags, the incoming message and the text
 * already stored, then saves unless told not to. SavePortalStatistics recounts customers and log
 * states into the row for the current day. Several helpers read the restore root from the first
 * parameters row and look at the customer's "chuncks" folder on disk.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using FenteDex.Admin.ContextModel.Backup;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.RestHelper;
using FenteDex.Framework.InfraStandard.DataContract;

namespace FenteDex.Admin.BackupFunctions
{
	public class TreatmentsOthers
	{
		/// <summary>
		/// Base address passed to RestHelper for the customer lookup in
		/// CustomerAddOrUpdate_GetInfo.
		/// </summary>
		private const string CONST_URLAPI = "http://backup-api.example/admin-api/";

		private BaseRestauracao _baseRestauracao;
		/// <summary>
		/// Created on first read, so the IsCanSendToCloud gate works without setup; the setter lets
		/// another instance be supplied.
		/// </summary>
		private BaseRestauracao baseRestauracao
		{
			get { return _baseRestauracao ?? (_baseRestauracao = new BaseRestauracao()); }
			set { _baseRestauracao = value; }
		}

		/// <summary>
		/// Does nothing unless IsCanSendToCloud allows the CNPJ and the lookup returns data. A
		/// failed lookup yields null and is skipped with no log entry.
		/// </summary>
		public void CustomerAddOrUpdate(DBModel_Backup ctx, string cnpj, TreatmentsFiles treatFiles)
		{
			if (baseRestauracao.IsCanSendToCloud(cnpj))
			{
				CybeviaClientInfo cybeviaClientInfo = this.CustomerAddOrUpdate_GetInfo(cnpj);

				if (cybeviaClientInfo != null)
				{
					C001_Clientes c001 = ctx.C001_Clientes.FirstOrDefault(c => c.C001_Cnpj.Equals(cnpj));
					// PersistInfo saves at once, which the log step below needs because
					// SaveCustomerLOG looks the customer up again in the database by CNPJ and
					// quits if it finds nothing.
					this.CustomerAddOrUpdate_PersistInfo(ctx, cybeviaClientInfo, c001 ?? new C001_Clientes() , c001 == null);

					if (c001 == null)
					{
						// A new customer's log starts with message "NOVO", no error text and the
						// context saved.
						this.SaveCustomerLOG(ctx, treatFiles, cnpj, "NOVO", "", false);
					}
				}
			}
		}

		/// <summary>
		/// Quits without change for an empty CNPJ or an unknown customer. The first call adds the
		/// log row; later calls update it. Checks run in order: not authorized, then disabled, then
		/// the message-driven cases. Passing isSaveContext false leaves the changes pending for the
		/// caller to save.
		/// </summary>
		public void SaveCustomerLOG(DBModel_Backup ctx, TreatmentsFiles treatFiles, string cnpj, string mensagem, string mensagemErro = "", bool? downloadFinalizado = false, bool isSaveContext = true)
		{
			if (string.IsNullOrEmpty(cnpj))
				return;

			C001_Clientes c001 = ctx.C001_Clientes.AsNoTracking().FirstOrDefault(c => c.C001_Cnpj.Equals(cnpj));
			if (c001 == null)
				return;

			// Loaded with tracking so the field changes made by the update helpers are written by
			// SaveChanges at the end.
			L001_Log_Restauracao l001 = ctx.L001_Log_Restauracao.FirstOrDefault(l => l.C001_Cliente_ID == c001.C001_ID);

			if (l001 == null)
			{
				this.SaveCustomerLOG_Add(ctx, c001, mensagem, mensagemErro);
			}
			else
			{
				// An empty incoming message falls back to the stored one, and a null stored
				// Informacao becomes empty so the Contains tests below can run on it.
				mensagem = string.IsNullOrEmpty(mensagem) ? l001.L001_Mensagem : mensagem;
				l001.L001_Informacao = string.IsNullOrEmpty(l001.L001_Informacao) ? string.Empty : l001.L001_Informacao;

				if (!c001.C001_Autorizado)
				{
					this.SaveCustomerLOG_Update_NotAllowed(l001);
				}
				else if (c001.C001_Desativado)
				{
					SaveCustomerLOG_Update_Disable(l001);
				}
				else
				{
					// Caso já tenha sido contatatado DOwnloading finalizado e esteja restaurando não salva o log pois já foi salvo
					if (downloadFinalizado.HasValue && downloadFinalizado.Value && !string.IsNullOrEmpty(mensagem))
					{
						// Such an early return also skips SaveChanges at the end, so nothing is
						// saved by this call.
						if (mensagem.Contains("Restaurando") || l001.L001_Informacao.Contains("Restaurando"))
							return;
					}

					// A finished download wins over any message text and clears a pending
					// new-backup request.
					if (downloadFinalizado != null && (bool)downloadFinalizado)
					{
						this.SaveCustomerLOG_Update_DownloadFinished(l001);
					}
					else if (mensagem.Equals("OK"))
					{
						this.SaveCustomerLOG_Update_OK(l001, mensagem);
					}
					else if (mensagem.Equals("ERRO") && !string.IsNullOrEmpty(mensagemErro))
					{
						// "ERRO" counts here only with error text; "ERRO" without it falls through
						// to the alert/downloading/other branch.
						this.SaveCustomerLOG_Update_Error(ctx, l001, cnpj, mensagem, mensagemErro);
					}
					else
					{
						if (mensagem.Equals("ALERTA") || l001.L001_Informacao.Contains("ALERTA"))
						{
							// An alert is not recorded over a download in progress, an error, or a
							// row waiting to restore. Example: stored Informacao "Aguardando
							// restauração" with incoming "ALERTA" returns without saving.
							if (l001.L001_Informacao.Contains("Downloading") || l001.L001_Mensagem.Contains("ERRO") || l001.L001_Informacao.Contains("Aguardando"))
								return;
						}

						if (mensagem.Equals("ALERTA") || l001.L001_Informacao.Contains("ALERTA"))
						{
							this.SaveCustomerLOG_Update_Alert(l001, mensagem);
						}
						else if (mensagem.Contains("Downloading") || l001.L001_Informacao.Contains("Downloading"))
						{
							// Chosen when either the incoming message or the stored Informacao
							// mentions Downloading.
							this.SaveCustomerLOG_Update_Downloading(ctx, l001, cnpj, mensagem, treatFiles);
						}
						else
						{
							// Any other message is kept as informational text with the error flag
							// cleared.
							this.SaveCustomerLOG_Update_Unexpected(l001, mensagem);
						}
					}
				}
			}

			if (isSaveContext)
				ctx.SaveChanges();
		}

		/// <summary>
		/// The key is today's date at midnight, so there is one row per day and later calls on the
		/// same day update it.
		/// </summary>
		public void SavePortalStatistics(DBModel_Backup ctx)
		{
			DateTime dtOperacao = DateTime.Now.Date;
			S002_Estatisticas s002 = ctx.S002_Estatisticas.FirstOrDefault(s => s.S002_Data_Hora == dtOperacao);

			this.SavePortalStatistics_PersistInfo(ctx, s002 ?? new S002_Estatisticas(), dtOperacao, s002 == null);
		}

		/// <summary>
		/// Returns null on any failure, including a bad CNPJ or a failed request.
		/// </summary>
		private CybeviaClientInfo CustomerAddOrUpdate_GetInfo(string cnpj)
		{
			CybeviaClientInfo model = null;
			try
			{
				// The CNPJ is parsed as a number and re-masked, so leading zeros come back:
				// "01234567000189" becomes "01.234.567/0001-89". A non-numeric or overflowing CNPJ
				// throws and is swallowed below, so null is returned.
				model = RestHelper.GetResponse<CybeviaClientInfo>(CONST_URLAPI, "api/Cliente/ClienteCybevia?cnpj=", Convert.ToUInt64(cnpj).ToString(@"00\.000\.000\/0000\-00"));
			}
			catch { }
			return model;
		}

		/// <summary>
		/// The CNPJ (with mask characters stripped) and authorized=true are set only on creation,
		/// so a refresh leaves an existing customer's authorization as it is. A null Desativado
		/// becomes false.
		/// </summary>
		private void CustomerAddOrUpdate_PersistInfo(DBModel_Backup ctx, CybeviaClientInfo clientInfo, C001_Clientes c001, bool isAdd)
		{
			if (isAdd)
			{
				c001.C001_Cnpj = clientInfo.Cnpj.RemoveIlegalChars();
				c001.C001_Autorizado = true;
			}
			c001.C001_Nome = clientInfo.Nome;
			c001.C001_Cidade = clientInfo.Cidade;
			c001.C001_UF = clientInfo.UF;
			c001.C001_Desativado = clientInfo.Desativado.GetValueOrDefault();
			c001.C001_Versao = clientInfo.Versao;
			c001.C001_Email = clientInfo.Email;

			if (isAdd)
			{
				ctx.C001_Clientes.Add(c001);
			}
			else
			{
				// Marks the whole entity modified, so every column is written on save.
				ctx.Entry(c001).State = EntityState.Modified;
			}

			ctx.SaveChanges();
		}

		/// <summary>
		/// Adds without saving; SaveCustomerLOG saves at its end. The error flag is true exactly
		/// when error text is given, and that text goes into StackTrace.
		/// </summary>
		private void SaveCustomerLOG_Add(DBModel_Backup ctx, C001_Clientes c001, string mensagem, string mensagemErro)
		{
			L001_Log_Restauracao l001 = new L001_Log_Restauracao
			{
				C001_Cliente_ID = c001.C001_ID,
				L001_Data_Hora = DateTime.Now,
				L001_Mensagem = mensagem,
				L001_Erro = !string.IsNullOrEmpty(mensagemErro),
				L001_StackTrace = mensagemErro,
				L001_Data_Hora_Comunicacao = DateTime.Now,
				L001_Informacao = string.Empty
			};

			ctx.L001_Log_Restauracao.Add(l001);
		}

		/// <summary>
		/// Defaults to Master; gives Differential only when the first *.chunck file in &lt;restore
		/// root&gt;/&lt;cnpj&gt;/chuncks has "Diferencial" in its name. A missing folder or no
		/// files gives Master. First() needs at least one parameters row.
		/// </summary>
		private BaseRestauracao.typeBackupSolicitation SaveCustomerLOG_TypeBackupSolicitation(DBModel_Backup ctx, string cnpj)
		{
			string caminhoClientes = Path.Combine(ctx.S001_Parametros.First().S001_Caminho_Restauracao, cnpj, "chuncks");
			BaseRestauracao.typeBackupSolicitation typeBackup = BaseRestauracao.typeBackupSolicitation.Master;

			if (Directory.Exists(caminhoClientes))
			{
				DirectoryInfo directory = new DirectoryInfo(caminhoClientes);
				var file = directory.GetFiles("*.chunck").FirstOrDefault();

				if (file != null && file.Name.Contains("Diferencial"))
					typeBackup = BaseRestauracao.typeBackupSolicitation.Differential;
			}

			return typeBackup;
		}

		private void SaveCustomerLOG_Update_Alert(L001_Log_Restauracao l001, string mensagem)
		{
			l001.L001_Mensagem = mensagem;
			// Clears the communication time so the row shows no recent contact.
			l001.L001_Informacao = "24 horas ou mais sem comunicação. Data Alerta: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm");
			l001.L001_Erro = false;
			l001.L001_Data_Hora_Comunicacao = null;
		}

		/// <summary>
		/// Leaves the communication time and any new-backup request untouched.
		/// </summary>
		private void SaveCustomerLOG_Update_Disable(L001_Log_Restauracao l001)
		{
			l001.L001_Mensagem = "CLIENTE DESATIVADO";
			l001.L001_Informacao = "Cliente está desativado.";
			l001.L001_Erro = true;
		}

		/// <summary>
		/// Leaves Mensagem as it is; only Informacao reports the wait.
		/// </summary>
		private void SaveCustomerLOG_Update_DownloadFinished(L001_Log_Restauracao l001)
		{
			l001.L001_Informacao = "Aguardando restauração";
			l001.L001_Erro = false;
			l001.L001_Data_Hora_Comunicacao = null;
			l001.L001_Solicitacao_Novo_Backup = null;
			l001.L001_Data_Solicitacao_Novo_Backup = null;
		}

		/// <summary>
		/// Judges progress by the newest chunk file's write time. Example: newest chunk at 10:00
		/// and now 11:30 gives 11:00 &lt; 11:30, so the row is marked as an error.
		/// </summary>
		private void SaveCustomerLOG_Update_Downloading(DBModel_Backup ctx, L001_Log_Restauracao l001, string cnpj, string mensagem, TreatmentsFiles treatFiles)
		{
			string caminhoClientes = ctx.S001_Parametros.First().S001_Caminho_Restauracao;
			DateTime dtDownloading = treatFiles.GetWriteDateTimeOfNewestFile(Path.Combine(caminhoClientes, cnpj, "chuncks"), treatFiles.ChunckExtensions); // Busca a última atualização do arquivo de o cliente está enviando

			// Se a data de downloading for menor que uma hora de tentativa e não houver erro é verificado como downloading errado
			if (dtDownloading.AddHours(1) < DateTime.Now || mensagem.Contains("Falha Downloading"))
			{
				l001.L001_Erro = true;
				l001.L001_Mensagem = "ERRO";
				l001.L001_StackTrace = "Falha no envio de arquivos para as nuvens. Reinicializar serviço TSBM no cliente ou aguardar próximo agendamento.";
				// A DateTime.MinValue write time gets the could-not-connect text instead of a
				// last-contact time.
				l001.L001_Informacao = $"Downloading falhou. " + (dtDownloading == DateTime.MinValue ? $"Não foi possível iniciar a conexão com o cliente. Data Erro: {DateTime.Now:dd/MM/yyyy HH:mm}" : $"Última comunicação: {dtDownloading:dd/MM/yyyy HH:mm}");

				if (mensagem.Contains("Falha Downloading"))
				{
					// Only an explicit "Falha Downloading" message asks for a new backup, and only
					// when none is pending (null or 0): 1 for master, 2 for differential. A stale
					// time alone marks the error without a request.
					if (l001.L001_Solicitacao_Novo_Backup.GetValueOrDefault() == 0)
					{
						l001.L001_Solicitacao_Novo_Backup = this.SaveCustomerLOG_TypeBackupSolicitation(ctx, cnpj) == BaseRestauracao.typeBackupSolicitation.Master ? 1 : 2;
						l001.L001_Data_Solicitacao_Novo_Backup = DateTime.Now;
					}
				}
			}
			else
			{
				// A healthy download clears the request, stores the incoming message as Informacao
				// and records the chunk time as the last contact.
				l001.L001_Solicitacao_Novo_Backup = null;
				l001.L001_Data_Solicitacao_Novo_Backup = null;
				l001.L001_Informacao = mensagem;
				l001.L001_Erro = false;
				l001.L001_Data_Hora_Comunicacao = dtDownloading;
			}
		}

		/// <summary>
		/// Records the error and, when no request is pending, asks for a new backup: 1 (master)
		/// when the translation names a differential not matching its master or a missing master,
		/// or the chunk folder looks like a master; otherwise 2.
		/// </summary>
		private void SaveCustomerLOG_Update_Error(DBModel_Backup ctx, L001_Log_Restauracao l001, string cnpj, string mensagem, string mensagemErro)
		{
			string traducao = this.SaveCustomerLOG_Update_Error_Translate(mensagemErro);

			l001.L001_Mensagem = mensagem;
			// Example: translation "Reparar banco de dados." gives "Reparar banco de dados.. Data
			// Erro: " plus the current time.
			l001.L001_Informacao = (!string.IsNullOrEmpty(traducao) ? $"{traducao}. " : "") + $"Data Erro: {DateTime.Now:dd/MM/yyyy HH:mm}";
			l001.L001_Erro = true;
			l001.L001_StackTrace = mensagemErro;
			l001.L001_Data_Hora_Comunicacao = null;
			if (l001.L001_Solicitacao_Novo_Backup.GetValueOrDefault() == 0)
			{
				l001.L001_Solicitacao_Novo_Backup = (traducao.Contains("Diferencial não pertence ao mestre") || traducao.Contains("Mestre não localizado") || this.SaveCustomerLOG_TypeBackupSolicitation(ctx, cnpj) == BaseRestauracao.typeBackupSolicitation.Master ? 1 : 2);
				l001.L001_Data_Solicitacao_Novo_Backup = DateTime.Now;
			}
		}

		/// <summary>
		/// Maps known exception text to a short Portuguese action; the first matching test wins and
		/// unmatched text is returned unchanged.
		/// </summary>
		private string SaveCustomerLOG_Update_Error_Translate(string mensagem)
		{
			string result = "";

			if (mensagem.Contains("This differential backup cannot be restored because the database has not been restored to the correct earlier state."))
			{
				result = "Diferencial não pertence ao mestre. Gerar novo mestre";
			}
			else if (mensagem.Contains("compressed archive"))
			{
				result = "Erro ao descompactar backup. Gerar novo ou aguardar próximo";
			}
			else if (mensagem.Contains("Unable to connect to the remote server"))
			{
				result = "Falha ao conectar com o servidor da Contoso (Contoso Admin)";
			}
			else if (mensagem.Contains("The file or directory is corrupted and unreadable"))
			{
				result = "Diretório corrompido. Entrar em contato com o Desenvolvimento";
			}
			else if (mensagem.Contains("Bad state") || mensagem.Contains("is incorrectly formed") || mensagem.Contains("Cannot read that as a ZipFile Could not read block"))
			{
				result = "Arquivo corrompido. Gerar novo ou aguardar próximo";
			}
			else if (mensagem.Contains("CRC error: the file being extracted"))
			{
				result = "Erro ao extrair arquivo de backup. Gerar novo ou aguardar próximo";
			}
			else if (mensagem.Contains("Cannot read that as a ZipFile Bad signature"))
			{
				result = "Arquivo comprimido corrompido.";
			}
			else if (mensagem.Contains("The row was not found. Restore the database from a full backup, or repair the database."))
			{
				result = "Reparar banco de dados.";
			}
			else if (mensagem.Contains("There is not enough space on the disk."))
			{
				result = "Servidor sem espaço em disco. Entre em contato com administrador";
			}
			else if (mensagem.Contains("Object reference not set to an instance of an object."))
			{
				result = "Contate o desenvolvedor.";
			}
			else {
				result = mensagem;
			}

			return result;
		}

		/// <summary>
		/// Sets the error flag but leaves times and any new-backup request as they are.
		/// </summary>
		private void SaveCustomerLOG_Update_NotAllowed(L001_Log_Restauracao l001)
		{
			l001.L001_Mensagem = "NÃO AUTORIZADO";
			l001.L001_Informacao = "Contrato cancelado ou sem contrato para backup nas nuvens. APÓS 5 DIAS DO ÚLTIMO BACKUP O BANCO DE DADOS SERÁ REMOVIDO DO PORTAL/SRV CLOUD.";
			l001.L001_Erro = true;
		}

		/// <summary>
		/// Full reset after a success; L001_Data_Hora records when it happened.
		/// </summary>
		private void SaveCustomerLOG_Update_OK(L001_Log_Restauracao l001, string mensagem)
		{
			l001.L001_Mensagem = mensagem;
			l001.L001_Informacao = string.Empty;
			l001.L001_Erro = false;
			l001.L001_StackTrace = string.Empty;
			l001.L001_Data_Hora = DateTime.Now;
			l001.L001_Data_Hora_Comunicacao = null;
			l001.L001_Solicitacao_Novo_Backup = null;
			l001.L001_Data_Solicitacao_Novo_Backup = null;
		}

		/// <summary>
		/// Mensagem keeps its previous value; only Informacao changes.
		/// </summary>
		private void SaveCustomerLOG_Update_Unexpected(L001_Log_Restauracao l001, string mensagem)
		{
			l001.L001_Informacao = mensagem;
			l001.L001_Erro = false;
			l001.L001_Data_Hora_Comunicacao = null;
		}

		/// <summary>
		/// Counts span every log row, not just today's. Customers are the total minus those not
		/// authorized or disabled. One row can count twice: message "ERRO" with Informacao
		/// "Downloading falhou." counts as an error and as downloading.
		/// </summary>
		private void SavePortalStatistics_PersistInfo(DBModel_Backup ctx, S002_Estatisticas s002, DateTime dtOperacao, bool isAdd)
		{
			if (isAdd)
			{
				s002.S002_Data_Hora = dtOperacao;
			}

			s002.S002_Quantidade_Clientes = ctx.C001_Clientes.AsNoTracking().Count() - ctx.C001_Clientes.AsNoTracking().Count(c => !c.C001_Autorizado || c.C001_Desativado);
			s002.S002_Quantidade_Erros = ctx.L001_Log_Restauracao.AsNoTracking().Count(l => l.L001_Mensagem.ToUpper().Equals("ERRO"));
			s002.S002_Quantidade_Sucesso = ctx.L001_Log_Restauracao.AsNoTracking().Count(l => l.L001_Mensagem.ToUpper().Equals("OK"));
			s002.S002_Quantidade_Alertas = ctx.L001_Log_Restauracao.AsNoTracking().Count(l => l.L001_Mensagem.ToUpper().Equals("ALERTA"));
			s002.S002_Quantidade_Downloading = ctx.L001_Log_Restauracao.AsNoTracking().Count(l => l.L001_Informacao.Contains("Downloading"));
			s002.S002_Quantidade_Processando = ctx.L001_Log_Restauracao.AsNoTracking().Count(l => l.L001_Informacao.Contains("Aguardando") || l.L001_Informacao.Contains("Restaurando") ||
																								 l.L001_Informacao.Contains("Preparando") || l.L001_Informacao.Contains("Descompactando") ||
																								 l.L001_Informacao.Contains("Montando ZIP"));

			if (isAdd)
			{
				ctx.S002_Estatisticas.Add(s002);
			}
			else
			{
				ctx.Entry(s002).State = EntityState.Modified;
			}

			ctx.SaveChanges();
		}
	}
}
