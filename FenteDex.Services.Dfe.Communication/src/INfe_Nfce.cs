/*
 * Handles NFe and NFCe requests: authorizing a queued request, processing its events, periodic
 * maintenance, downloading a document through distribution, and importing an authorized XML into
 * the returns table. The constructor fixes the document type and picks the version 3.10 or 4.00
 * XML builder that every later call uses through DocXml. Autorizacao sends and saves inside one
 * ReadCommitted transaction, then runs integration and printing after the commit. Outros decides
 * which maintenance tasks are due from a static dictionary of timestamps that all instances share.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.Model;
using TicketLog = FenteDex.Framework.CommonsBase.TicketLog;
using ConsultarUpload_Req = FenteDex.Framework.InfraStandard.Proxy.TicketLog.ConsultarUpload_Req;

namespace FenteDex.Services.Dfe.Communication;

public partial class INfe_Nfce : ServiceController, IService
{
	/// <summary>
	/// v310 is an alias of EnvioNFeV3, while v400 and v4_00 are aliases of EnvioNFeV4. The
	/// constructor builds the 3.10 document only for EnvioNFeV3 and the 4.00 document for any other
	/// value.
	/// </summary>
	public enum Version
	{
		EnvioNFeV3 = 0,
		EnvioNFeV4 = 1,
		v310 = EnvioNFeV3,
		v400 = EnvioNFeV4,
		v4_00 = EnvioNFeV4
	}

	/// <summary>
	/// Has the same value as the 61-minute offset that VAR_S084_TimeDestinadas and
	/// VAR_S084_TimeUsoIdevido write out literally.
	/// </summary>
	private const int CONST_BuscaDFeMinutos = 61;

	private const int CONST_Destinadas = 5;

	private const int CONST_EventoAuto = 5;

	private DadosCsc _dadosCsc;

	private IDocumento DocXml;

	private string NameThread;

	private Dictionary<string, string> listaCfop;

	/// <summary>
	/// Static, so every instance reads and updates the same maintenance timestamps.
	/// </summary>
	private static Dictionary<int, DateTime> _MaintenceDateControl;

	/// <summary>
	/// Loaded once per instance. It queries the CSC list and keeps the entry whose Identificador
	/// matches the configured id, throwing InvalideNFCe_TokenID when the query returns null or
	/// nothing matches. A config change made after the first read is not seen by the same instance.
	/// </summary>
	private DadosCsc DadosCscNFce
	{
		get
		{
			if (_dadosCsc != null)
			{
				return _dadosCsc;
			}
			string CscId = GetSysConfig<string>(ConstS084_Field_IdCSC, string.Empty, BaseController.enum_SysConfig.ConfigServicoEmpresa);
			retAdmCscNFCe retAdmCscNFCe = Svc_Consulta_CscNFCe(TipoOperacaoCSC.Query);
			if (retAdmCscNFCe == null)
			{
				throw new InvalideNFCe_TokenID(CscId);
			}
			_dadosCsc = retAdmCscNFCe.DadosCsc.FirstOrDefault((DadosCsc d) => d.Identificador == CscId);
			if (_dadosCsc == null)
			{
				throw new InvalideNFCe_TokenID(CscId);
			}
			return _dadosCsc;
		}
	}

	private Documento[] Documentos => new Documento[2]
	{
		Documento.NFe,
		Documento.NFCe
	};

	private Dictionary<int, DateTime> MaintenceDateControl
	{
		get
		{
			if (_MaintenceDateControl == null)
			{
				// Each seed is offset from now. SefazTime is seeded 30 minutes back and
				// EventosAuto 5 minutes back, which equal their thresholds in Outros. Destinadas
				// and VerificacaoDados are seeded ahead of now.
				_MaintenceDateControl = new Dictionary<int, DateTime>
				{
					{ (int)DateTimeMaintenance.SefazTime, DateTime.Now.AddMinutes(-30.0) },
					{ (int)DateTimeMaintenance.EventosAuto, DateTime.Now.AddMinutes(-5.0) },
					{ (int)DateTimeMaintenance.Destinadas, DateTime.Now.AddMinutes(5.0) },
					{ (int)DateTimeMaintenance.VerificacaoDados, DateTime.Now.AddMinutes(1.0) }
				};
			}
			return _MaintenceDateControl;
		}
		set
		{
			_MaintenceDateControl = value;
		}
	}

	private Dictionary<string, string> ListaCfops
	{
		get
		{
			// Loaded once per instance. It keeps only CFOP rows of type "S" whose parent is not
			// "0" and that are allowed for use, and stores each description uppercased with
			// illegal characters and diacritics removed. Dictionary.Add throws if two rows share
			// an S010_ID.
			if (listaCfop == null)
			{
				using ContextModel contextModel = GetContextModel(enum_NotMappedEFCore.None, isUpdateDatabase: false);
				listaCfop = new Dictionary<string, string>();
				contextModel.S010_CFOP.Where((S010_CFOP a) => a.S010_Tipo == "S" && a.S010_CFOP_Pai != "0" && a.S010_IsPodeUtilizar).ToList().ForEach(delegate(S010_CFOP a)
				{
					listaCfop.Add(a.S010_ID, a.S010_Descricao.ToUpper().RemoveIlegalChars().RemoveSymbolsDiacritics());
				});
			}
			return listaCfop;
		}
	}

	private bool IsXmlNotConverted { get; set; }

	/// <summary>
	/// True only when the minute count derived below is positive.
	/// </summary>
	private bool IsCanRun_TimeDestinadas => VAR_S084_TimeDestinadas > 0;

	private bool IsCanRun_UsoIdevido => VAR_S084_TimeUsoIdevido > 0;

	private int VAR_S084_TimeDestinadas
	{
		get
		{
			int result = 0;
			try
			{
				// The stored date-time defaults to now. When it lies in the future and DateDiff
				// gives more than 61 minutes, it is read again with now as the extra argument. The
				// result is DateDiff minus 61: a DateDiff of 70 gives 9, so the task may run, and
				// 30 gives -31, so it may not. Any exception returns 0.
				DateTime sysConfig = GetSysConfig<DateTime>(ConstS084_Field_DataHoraConsutaDestinada, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), BaseController.enum_SysConfig.ConfigServicoEmpresa);
				if (sysConfig > DateTime.Now && sysConfig.DateDiff(DateTime.Now, DateIntervalEnum.Minute) > 61)
				{
					sysConfig = GetSysConfig<DateTime>(ConstS084_Field_DataHoraConsutaDestinada, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), BaseController.enum_SysConfig.ConfigServicoEmpresa, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
				}
				return sysConfig.DateDiff(DateTime.Now, DateIntervalEnum.Minute) - 61;
			}
			catch (Exception)
			{
				return result;
			}
		}
	}

	private int VAR_S084_TimeUsoIdevido
	{
		get
		{
			int result = 0;
			try
			{
				DateTime sysConfig = GetSysConfig<DateTime>(ConstS084_Field_DataHoraUsoIndevido, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), BaseController.enum_SysConfig.ConfigServicoEmpresa);
				// Same rule as VAR_S084_TimeDestinadas, except that this future-date check
				// measures DateDiff from now to the stored value.
				if (sysConfig > DateTime.Now && DateTime.Now.DateDiff(sysConfig, DateIntervalEnum.Minute) > 61)
				{
					sysConfig = GetSysConfig<DateTime>(ConstS084_Field_DataHoraUsoIndevido, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), BaseController.enum_SysConfig.ConfigServicoEmpresa, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
				}
				return sysConfig.DateDiff(DateTime.Now, DateIntervalEnum.Minute) - 61;
			}
			catch (Exception)
			{
				return result;
			}
		}
	}

	public INfe_Nfce(ContextModel context, Documento doc, Version version)
	{
		// Any document other than NFe or NFCe throws before a builder is chosen.
		if (doc != Documento.NFe && doc != Documento.NFCe)
		{
			throw new InvalidCastException("Não existe documento para essa modalidade!");
		}
		switch (version)
		{
		case Version.EnvioNFeV3:
			DocXml = new INfe_Nfce_v310(context, doc);
			break;
		default:
			DocXml = new INfe_Nfce_v400(context, doc);
			break;
		}
		// Set only for NFCe when the company's state is SP.
		IsXmlNotConverted = doc == Documento.NFCe && new string[1] { "SP" }.Contains(GetEmpresa.UF);
	}

	public void Autorizacao(ContextModel context, T008_Nfe_Solicitacoes t008)
	{
		NameThread = $"[{DocXml.Doc.GetEnumDescription()}] - Autorização";
		string emailDestinatario = string.Empty;
		// CorrectData runs before the transaction starts.
		CorrectData(context, t008);
		using IDbContextTransaction dbContextTransaction = context.Database.BeginTransaction(IsolationLevel.ReadCommitted);
		try
		{
			ConsultarUpload_Req consultarUpload_Req = TicketLog.Svc_Consulta_GetInfo(context, t008, enum_ServiceOrApp.Service);
			// When pending upload info is returned, the client registration check below is
			// skipped.
			if (consultarUpload_Req != null)
			{
				Console.Write("Evita de passar no metodo a seguir por ter informações a subir da DFe.");
			}
			else if (t008.T008_Modelo == "55" && GetUfEmpresa.C005_IsConsultaCadastroSefaz && t008.NotasFiscais_Movimentos.NotasFiscais_Clientes != null && !context.S082_ExcecoesConsCadDFe.Any((S082_ExcecoesConsCadDFe a) => a.S082_CPFCNPJ == t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.CPF_CNPJ) && !Svc_Consulta_Cliente(context, t008))
			{
				// Applies only to model 55 when the company's state enables the SEFAZ registration
				// query, a client exists, its CPF/CNPJ is not in S082, and the query fails. The
				// note is then sent with IE set to "ISENTO".
				Utility_Events.SavePathLogs("O CLIENTE ESTÁ COM PROBLEMAS NA INSCRIÇÃO ESTADUAL, A NOTA FOI EMITIDA SEM A I.E." + ": [" + t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.IE + "], VOCE PODE ADICIONAR A EXCEÇÃO NA TABELA S082 DO CNPJ", NameThread, enum_ServiceOrApp.Service, enum_Notification.WARNING);
				t008.NotasFiscais_Movimentos.Observacao = "O CLIENTE ESTÁ COM PROBLEMAS NA INSCRIÇÃO ESTADUAL, A NOTA FOI EMITIDA SEM A I.E.";
				t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.IE = "ISENTO";
			}
			DoWork_Envia(context, t008);
			if (!IsInContingenciaOffLine_NFe_NFCe)
			{
				emailDestinatario = ((t008.NotasFiscais_Movimentos.NotasFiscais_Clientes != null) ? t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.EMail : string.Empty);
			}
			// The copy count comes from the note model and is set to zero when no DANFE print was
			// requested or the model is MDFe.
			short copias = (short)t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.QtdeCopiasNFe;
			if (!t008.T008_IsPrintDANFE || t008.T008_Modelo == Documento.MDFe.GetAtt_Modelo())
			{
				copias = 0;
			}
			if (!IsInContingenciaOffLine_NFe_NFCe)
			{
				t008_Remove(context, t008);
			}
			else
			{
				// In offline contingency the request is kept and retried. A retry after the first
				// attempt prints nothing unless printing was asked for again, and the print flag
				// is cleared so later attempts don't reprint.
				if (t008.T008_NumeroTentativas > 0 && !t008.T008_IsPrintDANFE)
				{
					copias = 0;
				}
				t008.T008_NumeroTentativas++;
				t008.T008_IsPrintDANFE = false;
			}
			context.SaveChanges();
			// Integration and printing run only after the commit, so the saved request state does
			// not depend on them.
			dbContextTransaction.Commit();
			SendIntegration_Auth(context, t008, consultarUpload_Req);
			Print(t008, copias, emailDestinatario);
		}
		catch (CommunicationException ex)
		{
			// The finally block sets the PDV service state again after this.
			StatusPdvServiceDFe(t008.T008_Modelo, isState: false);
			T008_SaveError(context, t008, ex.FullMessage(), dbContextTransaction);
		}
		catch (SolicitacaoCanceladaException)
		{
			try
			{
				// A cancelled request only rolls back, and any rollback failure is ignored. No
				// error is recorded on the request.
				dbContextTransaction.Rollback();
			}
			catch
			{
			}
		}
		catch (WrongSefazWSVersionException)
		{
			T008_SaveError(context, t008, "Versão do XML não suportada! Entre em contato com o SUPORTE!", dbContextTransaction);
		}
		catch (DbUpdateConcurrencyException)
		{
			// Nothing is logged or saved. Setting the parameter to null has effect only inside
			// this method.
			context = null;
		}
		catch (CertificateExpirationException ex)
		{
			EventLog_Write_DFe(ex.FullMessage(), NameThread, enum_Notification.ERROR);
			T008_SaveError(context, t008, ex.FullMessage(), dbContextTransaction);
			StatusPdvServiceDFe(string.Empty, isState: true);
			// The certificate case also stops the service after recording the error.
			Framework.Infra.Common.ParaServico(enum_ServiceOrApp.Service);
		}
		catch (TryAgainException)
		{
			EventLog_Write_DFe($"Falha ao transmitir DF-e. Tentativa {t008.T008_NumeroTentativas} de 3", NameThread, enum_Notification.WARNING);
			T008_SaveError(context, t008, "Tentativas de transmissão do DF-e excedidas! Entre em contato com o SUPORTE!", dbContextTransaction);
		}
		catch (InvalidOperationException ex)
		{
			EventLog_Write_DFe(ex.Message, NameThread, enum_Notification.ERROR);
			T008_SaveError(context, t008, ex.Message, dbContextTransaction);
		}
		catch (Exception ex)
		{
			EventLog_Write_DFe(ex.FullMessage() + "\n\nStack:\n" + ex.StackTrace, NameThread, enum_Notification.ERROR);
			T008_SaveError(context, t008, ex.Message, dbContextTransaction);
		}
		finally
		{
			StatusPdvServiceDFe(t008.T008_Modelo, !IsInContingenciaOffLine_NFe_NFCe);
		}
	}

	public void Eventos(ContextModel context, T008_Nfe_Solicitacoes t008)
	{
		NameThread = $"[{DocXml.Doc.GetEnumDescription()}] - Eventos";
		try
		{
			// Exceptions are logged and not rethrown, so the caller never sees a failure.
			DoWork_Events(context, t008);
		}
		catch (DbUpdateConcurrencyException)
		{
			context = null;
		}
		catch (Exception ex)
		{
			EventLog_Write_DFe(ex.FullMessage(), NameThread, enum_Notification.ERROR);
		}
	}

	public void Outros(ContextModel context)
	{
		NameThread = $"[{DocXml.Doc.GetEnumDescription()}] - Outros";
		try
		{
			// Each task runs when its own minute threshold is reached, and its timestamp is reset
			// only after the task finishes. An exception skips the remaining tasks and the final
			// SaveChanges, so a failed task is tried again on the next call.
			if (GetDateControl((int)DateTimeMaintenance.VerificacaoDados, DateIntervalEnum.Minute, MaintenceDateControl) >= 1)
			{
				VerificaXml(context);
				VerificaFaltas(context);
				SetDateControl((int)DateTimeMaintenance.VerificacaoDados, MaintenceDateControl);
			}
			if (GetDateControl((int)DateTimeMaintenance.SefazTime, DateIntervalEnum.Minute, MaintenceDateControl) >= 30)
			{
				DoWork_GetDateTimeSefaz(Documento.NFe);
				DoWork_GetDateTimeSefaz(Documento.NFCe);
				SetDateControl((int)DateTimeMaintenance.SefazTime, MaintenceDateControl);
			}
			if (GetDateControl((int)DateTimeMaintenance.EventosAuto, DateIntervalEnum.Minute, MaintenceDateControl) >= 5)
			{
				DoWork_Generate_Event_Auto();
				SetDateControl((int)DateTimeMaintenance.EventosAuto, MaintenceDateControl);
			}
			if (GetDateControl((int)DateTimeMaintenance.Destinadas, DateIntervalEnum.Minute, MaintenceDateControl) >= 5)
			{
				DoWork_Destinadas(context);
				SetDateControl((int)DateTimeMaintenance.Destinadas, MaintenceDateControl);
			}
			context.SaveChanges();
		}
		catch (Exception ex)
		{
			EventLog_Write_DFe(ex.FullMessage(), NameThread, enum_Notification.ERROR);
		}
	}

	public string Download(ContextModel context, T008_Nfe_Solicitacoes t008)
	{
		int tentativas = 0;
		ParametersMakeXml parametersMakeXml = new ParametersMakeXml();
		NameThread = $"[{DocXml.Doc.GetEnumDescription()}] - Downloads";
		// Reloading picks up the current database row before the loop starts.
		context.Entry(t008).Reload();
		parametersMakeXml.T008 = t008;
		parametersMakeXml.Evento = new EventosXml();
		retDistDFeInt retDistDFeInt;
		while (true)
		{
			// Checked on every pass, so a request that was deleted or detached stops the loop.
			if (context.Entry(t008).State == EntityState.Deleted || context.Entry(t008).State == EntityState.Detached)
			{
				throw new InvalidOperationException("Solicitação de Download Cancelada");
			}
			retDistDFeInt = Svc_DistribuicaoGeral(TipoEvento.Download, parametersMakeXml);
			switch (int.Parse(retDistDFeInt.Status))
			{
			// Status 137 is retried up to three times with a 2-second wait, and the fourth 137
			// throws.
			case 137:
				if (tentativas < 3)
				{
					tentativas++;
					EventLog_Write_DFe($"{retDistDFeInt.Status} - {retDistDFeInt.Motivo} [Tentativa {tentativas} de 3]", NameThread, eEvent: enum_Notification.Info);
					Thread.Sleep(TimeSpan.FromSeconds(2.0));
					continue;
				}
				throw new InvalidOperationException(retDistDFeInt.Status + " - Documento DF-e não encontrado");
			case 138:
			{
				// Only the first document of the batch is used, and the whole batch is saved as
				// destined.
				DFe_B11 dFe_B = retDistDFeInt.Lote_Distribuicao.Documento.FirstOrDefault();
				if (dFe_B == null)
				{
					throw new InvalidOperationException(retDistDFeInt.Status + " - Documento DF-e não encontrado");
				}
				Destinada_Save(context, retDistDFeInt.Lote_Distribuicao);
				// A summary-only document makes this create and send an event for the key, then
				// query again. Nothing limits how many times this repeats.
				if (dFe_B.schema == "resNFe_v1.01.xsd")
				{
					EventosDFe_Criar(t008.T008_ChaveAcesso, t008.T008_DataHora);
					Svc_EventosDFe(context, t008);
					Thread.Sleep(TimeSpan.FromSeconds(2.0));
					continue;
				}
				using StreamReader streamReader = new StreamReader(ZipFile.DecompressBase64(dFe_B.Value));
				XElement xElement = XElement.Parse(streamReader.ReadToEnd());
				t008.T008_XML = xElement.ToString();
				return xElement.ToString();
			}
			case 217:
				throw new Exception("Retorno Sefaz: \n" + retDistDFeInt.Motivo);
			// Status 999 waits 15 seconds and retries with no limit. Any status not handled above
			// leaves the loop and throws with the SEFAZ reason.
			case 999:
				Thread.Sleep(TimeSpan.FromSeconds(15.0));
				EventLog_Write_DFe(retDistDFeInt.Motivo, NameThread, enum_Notification.WARNING);
				continue;
			}
			break;
		}
		throw new Exception(retDistDFeInt.Motivo);
	}

	public void AssistenteXml_InsertXml(ContextModel context, T009_Nfe_Retornos t009, InconsistentData item, ObservableCollection<OrphanProduct> orphanProducts, ObservableCollection<InconsistentData> tempFaults)
	{
		if (t009 != null)
		{
			NFeProc_Root nFeProc_Root = XmlHandler.UnSerializer(t009.Get_T009_XML_Str(), typeof(NFeProc_Root)) as NFeProc_Root;
			// The existing return is discarded and rebuilt from the item when its Id, minus its
			// first three characters, differs from the protocol access key. This is skipped for
			// items that failed on step 06.
			if (!item.FailedOnStep06 && nFeProc_Root.NFe.Dados.Id.Substring(3) != nFeProc_Root.Protocolo?.FirstOrDefault()?.infProt?.ChaveAcesso)
			{
				context.T009_Nfe_Retornos.Remove(t009);
				t009 = null;
			}
			else if (item.NFeProcEv != null)
			{
				if (nFeProc_Root.Eventos == null)
				{
					nFeProc_Root.Eventos = new List<procEventoNFe>();
				}
				// An event is merged only if the stored XML has no event of the same type. The
				// merged XML replaces item.Xml, and the later branch compresses it into
				// T009_XML_Zip.
				if (!nFeProc_Root.Eventos.Any((procEventoNFe a) => a.RetornoEvento.infEvento.tpEvento == item.NFeProcEv.RetornoEvento.infEvento.tpEvento))
				{
					nFeProc_Root.Eventos.Add(item.NFeProcEv);
				}
				item.Xml = XmlHandler.DoSerializer(nFeProc_Root, "http://www.portalfiscal.inf.br/nfe");
			}
		}
		else if (t009 == null && item.NFeProcEv != null)
		{
			// A standalone event cannot be imported without an existing authorization return.
			throw new InvalidDataException("Xml de evento da Nf-e esta sem XML de autorização!");
		}
		if (t009 == null)
		{
			// A new return is built from the first protocol only. The offline contingency flag is
			// set when tpEmis is "9", and the QR code parameters are copied only for model 65.
			protNFe_Root protNFe_Root = item.NFeProc.Protocolo.FirstOrDefault();
			if (protNFe_Root == null)
			{
				throw new InvalidDataException("Xml de Nf-e sem tag de protocolo!");
			}
			t009 = new T009_Nfe_Retornos
			{
				T009_Modelo = item.Modelo,
				T009_ChaveAcesso = item.AccessKey,
				T009_NumeroTentativas = 0,
				T009_NumeroImpressoes = 0,
				T009_DataHora_Retorno = DateTime.Parse(protNFe_Root.infProt.DataRecebimento),
				T009_DataHora_Solicitacao = item.Date,
				T009_Estacao = "NFe IMPORTAÇÃO",
				T009_UsuarioSO = "ASSISTENTE XML",
				T009_Protocolo = protNFe_Root.infProt.Protocolo,
				T009_CCe = null,
				T009_Danfe = null,
				T009_dtVerificacao = DateTime.Now,
				T009_dtAtualizacaoStatusDFe = DateTime.Now,
				T009_IsContingenciaOffLine = (item.NFeProc.NFe.Dados.Identificacao.tpEmis == "9")
			};
			if (item.Modelo == "65")
			{
				t009.T009_QrCodeParams = item.NFeProc.NFe.InfSuplementar.qrCode;
			}
			t009.T009_XML_Zip = ZipFile.Compress_FileToDB(item.Xml);
			context.T009_Nfe_Retornos.Add(t009);
		}
		if (item.NFeProc?.NFe != null)
		{
			// Uses the first fiscal printer that is not deactivated, which may be null.
			Impressoras_Fiscais impressoras_Fiscais = context.Impressoras_Fiscais.FirstOrDefault((Impressoras_Fiscais a) => !a.Desativado);
			InsertXml_Autorizacao(t009, impressoras_Fiscais, context, item, orphanProducts, tempFaults);
		}
		if (item.NFeProc?.Eventos != null)
		{
			InsertXml_Eventos(t009, context, item.NFeProc.Eventos);
		}
		// t009 can be null here only when the mismatched return was removed and the item carries
		// no authorization.
		if (item.NFeProcEv != null && t009 != null)
		{
			t009.T009_XML_Zip = ZipFile.Compress_FileToDB(item.Xml);
			InsertXml_Eventos(t009, context, new List<procEventoNFe> { item.NFeProcEv });
		}
	}
}
