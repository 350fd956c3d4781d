/*
 * Brings the SQL Server schema up to the shape the rest of the controller expects, and holds
 * shared helpers. The helpers read and write key/value settings, number invoice models, compute
 * mod-11 check digits, build the loyalty-program payload for an invoice, prune queued requests,
 * renew the wallet license and start a service. `UpdateDatabase` opens a fresh connection per
 * script through `Command_Execute`, while the other helpers work through an EF `ContextModel` that
 * is either created here or passed in by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Timers;
using System.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using EF = System.Data.Entity;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.Model;
using System.Windows.Markup;
using Timers = System.Timers;
using System.Net.NetworkInformation;
using FenteDex.Framework.InfraStandard.Proxy;
using System.ComponentModel.DataAnnotations;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Proxy.Utilitarios;
using Newtonsoft.Json;
using FenteDex.Framework.CommonsBase.Integracoes.Fidelidade;


namespace FenteDex.Framework.CommonsBase
{
	public partial class BaseController : VmBase
	{
		#region INICIALIZAÇÃO

		/// <summary>
		/// Each script is guarded by an existence check, so running this again leaves the database
		/// unchanged. Order matters: the `UPDATE` at 68 needs the column added at 65, and the one
		/// at 71 needs the column added at 69.
		/// </summary>
		private void UpdateDatabase()
		{
			#region SQLScripts

			Command_Execute("IF NOT (EXISTS (SELECT t.TABLE_NAME FROM INFORMATION_SCHEMA.TABLES t WHERE t.TABLE_NAME = 'S050_ServicosSefaz'))\n" +
							"   CREATE TABLE [S050_ServicosSefaz]\n" +
							"   (\n" +
							"      [S050_UF] [varchar](78) NOT NULL,\n" +
							"      [S050_Modelo] [varchar](10) NOT NULL,\n" +
							"      [S050_Ambiente] [smallint] NOT NULL,\n" +
							"      [S050_Servico] [varchar](30) NOT NULL,\n" +
							"      [S050_Url] [varchar](400) NOT NULL,\n" +
							"      [S050_VersaoLayout] [varchar](5) NOT NULL,\n" +
							"      [S050_Desativado] [bit] NOT NULL DEFAULT (0),\n" +
							"      [S050_UrlChave] [varchar](400) NULL,\n" +
							"      [S050_SoapAction] [varchar](400) NULL,\n" +
							"      [S050_TargetNS] [varchar](400) NULL,\n" +
							"      [S050_HasHeader] [bit] NOT NULL DEFAULT (0),\n" +
							"      [S050_BodyTagName] [varchar](30) NULL,\n" +
							"      CONSTRAINT [PK_dbo.S050_ServicosSefaz] PRIMARY KEY CLUSTERED\n" +
							"      (\n" +
							"          [S050_Url]  ASC,\n" +
							"          [S050_Modelo]  ASC,\n" +
							"          [S050_Ambiente] ASC\n" +
							"      )\n" +
							"   ) ON [PRIMARY]");

			Command_Execute("IF (INDEXPROPERTY(OBJECT_ID('T009_Nfe_Retornos'),'idxDtVerificacao','IndexID') IS NULL)\n" +
							"   CREATE NONCLUSTERED INDEX idxDtVerificacao ON [T009_Nfe_Retornos] ([T009_dtVerificacao]);");

			Command_Execute("IF (INDEXPROPERTY(OBJECT_ID('T009_Nfe_Retornos'),'idxModelo','IndexID') IS NULL)\n" +
							"   CREATE NONCLUSTERED INDEX idxModelo ON [T009_Nfe_Retornos] ([T009_Modelo]);");

			Command_Execute("IF(COLUMNPROPERTY(OBJECT_ID('C005_UF'),'C005_ContigenciaNFAtivada','ColumnId') IS NULL)\n" +
							"   ALTER TABLE C005_UF ADD C005_ContigenciaNFAtivada BIT DEFAULT(0) NOT NULL;");

			Command_Execute("UPDATE C005_UF SET C005_ContigenciaNFAtivada = 0 WHERE C005_Sigla = 'MT';");
			Command_Execute("IF NOT EXISTS(SELECT * FROM  INFORMATION_SCHEMA.COLUMNS WHERE (TABLE_NAME = 'NotasFiscais_Movimentos') AND (COLUMN_NAME = 'CodigoAleatorio'))\n" +
							"   ALTER TABLE NotasFiscais_Movimentos ADD CodigoAleatorio VARCHAR(8) NULL;");
			// Back-fills only rows still null, padding the code to eight digits, e.g. `Codigo` 42
			// becomes "00000042".
			Command_Execute("UPDATE NotasFiscais_Movimentos SET CodigoAleatorio = Format(Codigo,'D8') WHERE (CodigoAleatorio IS NULL);");
			// Updates every `Empresa` row, but only when no row has a zero rate; the same rule
			// applies to the next script.
			Command_Execute("IF NOT EXISTS(SELECT * FROM Empresa WHERE (AliquotaIRRF_DerivComb = 0))\n" +
							"   UPDATE Empresa SET AliquotaIRRF_DerivComb = '0.24';");
			Command_Execute("IF NOT EXISTS(SELECT * FROM Empresa WHERE (AliquotaIRRF_Outros = 0))\n" +
							"   UPDATE Empresa SET AliquotaIRRF_Outros = '1.20';");
			Command_Execute("IF NOT EXISTS(SELECT * FROM  INFORMATION_SCHEMA.COLUMNS WHERE (TABLE_NAME = 'C005_UF') AND (COLUMN_NAME = 'C005_ContigenciaMDFeAtivada'))\n" +
							"   ALTER TABLE C005_UF ADD C005_ContigenciaMDFeAtivada BIT NOT NULL DEFAULT(0);");
			Command_Execute("IF NOT EXISTS(SELECT * FROM  INFORMATION_SCHEMA.COLUMNS WHERE (TABLE_NAME = 'C005_UF') AND (COLUMN_NAME = 'C005_ContigenciaCTeAtivada'))\n" +
							"   ALTER TABLE C005_UF ADD C005_ContigenciaCTeAtivada BIT NOT NULL DEFAULT(0);");
			Command_Execute("IF NOT EXISTS(SELECT * FROM  INFORMATION_SCHEMA.COLUMNS WHERE (TABLE_NAME = 'NotasFiscais_Movimentos') AND (COLUMN_NAME = 'JsonFidelidade'))\n" +
							"   ALTER TABLE [NotasFiscais_Movimentos] ADD JsonFidelidade VARCHAR(MAX) NULL;");
			Command_Execute("IF NOT EXISTS(SELECT * FROM  INFORMATION_SCHEMA.COLUMNS WHERE (TABLE_NAME = 'NotasFiscais_Movimentos') AND (COLUMN_NAME = 'SynchFidelidade_Stamp'))\n" +
							"   ALTER TABLE [NotasFiscais_Movimentos] ADD SynchFidelidade_Stamp DATETIME NULL;");
			Command_Execute("IF NOT EXISTS(SELECT * FROM  INFORMATION_SCHEMA.COLUMNS WHERE (TABLE_NAME = 'Impressoras Fiscais') AND (COLUMN_NAME = 'BuildPos'))\n" +
							"   ALTER TABLE [Impressoras Fiscais] ADD BuildPos VARCHAR(20) NULL;");

			#endregion
		}
		/// <summary>
		/// Uses one connection per script, and any exception is caught and dropped. A script that
		/// fails therefore does not stop the later ones, and the caller gets no signal that it
		/// failed.
		/// </summary>
		private void Command_Execute(string command)
		{
			try { using (SqlConnection con = new SqlConnection(ConnectionString)) { con.Open(); using (SqlCommand cmd = con.CreateCommand()) { cmd.CommandText = command; cmd.ExecuteNonQuery(); } } }
			catch (Exception) { }
		}
		#endregion

		#region CONFIGURAÇÕES
		/// <summary>
		/// Finds the setting by the owner's enum description plus `field`. When the row is missing
		/// and `valueDefault` is empty, it returns `default(T)` without inserting anything.
		/// Otherwise it inserts the default and returns it. When the row exists, a non-empty
		/// `valueUpdate` overwrites and saves it; otherwise the stored value is returned.
		/// </summary>
		public T GetSysConfig<T>(string field, string valueDefault, enum_SysConfig eOwner, string valueUpdate = "")
		{
			T resultado;
			using (var context = GetContextModel())
			{
				string sOwner = eOwner.GetEnumDescription();
				var sysCfg = context.S084_SysCfg.FirstOrDefault(m => m.S084_Owner == sOwner && m.S084_Resource == field);
				string sValue = string.Empty;

				if (sysCfg == null)
				{
					if (string.IsNullOrEmpty(valueDefault))
					{
						resultado = default(T);
						return resultado;
					}
					context.S084_SysCfg.Add(new S084_SysCfg() { S084_Owner = sOwner, S084_Resource = field, S084_Value = valueDefault });
					context.SaveChanges();
					sValue = valueDefault;
				}
				else
				{
					// Verifica se foi passado uma informação para gravar no campo
					if (!string.IsNullOrEmpty(valueUpdate))
					{
						sValue = valueUpdate;
						sysCfg.S084_Value = sValue;
						context.SaveChanges();
					}
					else
					{
						sValue = sysCfg.S084_Value;
					}
				}

				// Booleans are stored as numbers, so "1" becomes Int16 1 and then true. Any other
				// type goes straight through `ChangeType`, which throws on text it cannot convert.
				if (typeof(T) == typeof(bool)) { resultado = (T)Convert.ChangeType(Convert.ToInt16(sValue), typeof(T)); }
				else { resultado = (T)Convert.ChangeType(sValue, typeof(T)); }
			}

			return resultado;
		}

		#endregion

		#region VALIDAÇÕES

		protected string GetPkModeloNF(ContextModel context)
		{
			int id;
			string maxId = string.Empty;

			// Takes the highest code in the database and also checks entities added to the context
			// but not yet saved. For example, a stored "000041" and a pending "000042" yield
			// "000043". Codes must parse as integers.
			maxId = context.Modelo_Notas_Fiscais.Max(m => m.Codigo);

			var localContext = context.Modelo_Notas_Fiscais.Local;
			if (localContext.Any())
				if (int.Parse(localContext.Max(m => m.Codigo)) > int.Parse(maxId))
					maxId = context.Modelo_Notas_Fiscais.Local.Max(m => m.Codigo);

			id = int.Parse(maxId);
			id++;
			return id.ToString("000000");
		}

		protected void GetProxyFidelidade(ContextModel context, T008_Nfe_Solicitacoes t008)
		{
			// Does nothing for invoices without a loyalty key. The method only sets
			// `JsonFidelidade` on the movement and does not save the context.
			if (string.IsNullOrEmpty(t008.NotasFiscais_Movimentos.ChaveAutenticacaoFidelizacao)) return;

			var oFidelidade = new Proxy_Fidelidade();

			// A payload that was already serialized is reused. Only the invoice id and the QR-code
			// link are refreshed, since those may not have existed when it was first built.
			if (!string.IsNullOrEmpty(t008.NotasFiscais_Movimentos.JsonFidelidade))
			{
				oFidelidade = Converters.Json.Deserializejson<Proxy_Fidelidade>(t008.NotasFiscais_Movimentos.JsonFidelidade);
				oFidelidade.idNF = t008.T008_IDNF.ToString();
				oFidelidade.LinkDocumento = t008.NotasFiscais_Movimentos?.T009_Nfe_Retornos?.T009_QrCodeParams;
			}
			else
			{
				// The key holds the program number before the first ';' and the event reference
				// after it, so it needs at least two parts.
				var chaveFidelizacao = t008.NotasFiscais_Movimentos.ChaveAutenticacaoFidelizacao.Split(";");
				var Ids = t008.NotasFiscais_Movimentos.NotasFiscais_Itens.Select(a => (int)a.Codigo_Venda).ToList();
				var pgtos = context.T011_ImagemDosMeiosDePagtoUtilizados.Where(a => Ids.Contains((int)a.IDVenda)).ToList();
				var vendas = context.Movimentacoes_em_Vendas.Where(a => Ids.Contains((int)a.IdVenda)).ToList();
				// The attendant and the special customer are taken as the highest ids among the
				// invoice's sales. `funcionario` is dereferenced directly below, while a missing
				// customer leaves those fields null.
				var idFuncionario = vendas.Max(a => a.Funcionario);
				var funcionario = context.Funcionários.FirstOrDefault(a => a.Codigo == idFuncionario);
				var idClienteEsp = vendas.Max(a => a.IDClienteEspecial);
				var cliente = context.Clientes.FirstOrDefault(a => a.Codigo == idClienteEsp);

				oFidelidade = new Proxy_Fidelidade()
				{
					idNF = t008.T008_IDNF.ToString(),
					idFidelidade = (enum_ProgramaFidelidade)chaveFidelizacao[0].ToInteger(),
					CodigoAtendente = funcionario.Codigo,
					NomeAtendente = funcionario.Nome,
					LinkDocumento = t008.NotasFiscais_Movimentos?.T009_Nfe_Retornos?.T009_QrCodeParams,
					CodigoVoucher = string.Empty,
					ValorTotal = vendas.Sum(s => (float)s.Valor_Venda),
					DataGeracao = vendas.Max(a => (DateTime)a.Data_Movimento),
					Cliente = new Proxy_Fidelidade_Entidade()
					{
						Documento = (cliente?.CGC + cliente?.CPF).RemoveIlegalChars(),
						Nome = cliente?.Nome,
						Cidade = cliente?.Cidade,
						UF = cliente?.UF
					},
					Empresa = new Proxy_Fidelidade_Entidade()
					{
						Documento = GetEmpresa.CNPJ.RemoveIlegalChars(),
						Nome = GetEmpresa.RazaoSocial,
						Cidade = GetEmpresa.Cidade,
						UF = GetEmpresa.UF
					},
					Pgtos = pgtos != null ? pgtos.GroupBy(a => a.T011_FormaDePagto).Select(a => new Proxy_Fidelidade_Pagamentos() { eFpgto = ToFormaPgto(a.Key), ValorBruto = (float)a.Sum(b => b.T011_Valor) }).ToList() : null,
					Itens = vendas != null ? vendas.GroupBy(a => new { a.IDProduto, a.Unidade, a.Descricao, a.Valor_Unitario }).Select(a => new Proxy_Fidelidade_Itens
					{
						Codigo = a.Key.IDProduto,
						Nome = a.Key.Descricao,
						UnidadeMedida = a.Key.Unidade,
						ValorUnitario = (float)a.Key.Valor_Unitario,
						Qtde = a.Sum(b => (float)b.Qtde),
						Valor = a.Sum(b => (float)b.Valor_Venda)
					}).ToList() : null
				};
				// One export event is recorded, stamped with the latest sale date.
				oFidelidade.Eventos = new List<Proxy_Fidelidade_Eventos>()
				{
					new Proxy_Fidelidade_Eventos()
					{
						DataHoraEvento = vendas.Max(a => (DateTime)a.Data_Movimento),
						IdRef = chaveFidelizacao[1],
						Status = enum_ProgramaFidelidade_Evento.ExportaVenda
					}
				};
			}

			t008.NotasFiscais_Movimentos.JsonFidelidade = Converters.Json.SerializeJson(oFidelidade, true);
		}

		/// <summary>
		/// Returns null for any program without a branch here, so callers must check the result.
		/// </summary>
		protected IFidelidade GetProgramaFidelidade(enum_ProgramaFidelidade eProg, enum_ServiceOrApp eService)
		{
			switch(eProg)
			{
				case enum_ProgramaFidelidade.PostoAki:		return new IFidelidade_PostoAki(eService);
				case enum_ProgramaFidelidade.Abastece99:	return new IFidelidade_Abastece99(eService);
				case enum_ProgramaFidelidade.Petronas:		return new IFidelidade_Petronas(eService);
				default: return null;
			}
		}

		/// <summary>
		/// Weights run 2 to 9 from the rightmost digit and wrap back to 2. For example, "123" gives
		/// 3·2 + 2·3 + 1·4 = 16; 16 mod 11 = 5, and 11 − 5 = 6, so the result is "6". A remainder
		/// of 0 or 1 yields "0". A non-digit character makes `int.Parse` throw.
		/// </summary>
		protected string CalculatingDv(string id)
		{
			int pos = 2;
			int totSoma = 0;

			for (int i = (id.Length - 1); i >= 0; i--)
			{
				if (pos > 9)
					pos = 2;

				int digito = int.Parse(id.Substring(i, 1));
				totSoma += (digito * pos);
				pos += 1;
			}

			totSoma = (totSoma % 11);

			if (totSoma == 1 || totSoma == 0)
				return "0";

			totSoma = (11 - totSoma);
			return totSoma.ToString();
		}

		/// <summary>
		/// Entities still in the Added state are left alone and return false. Others are reloaded
		/// first. True means the reload already left them Deleted or Detached; otherwise they are
		/// marked for removal and false is returned. The caller has to save.
		/// </summary>
		protected bool t008_Remove(ContextModel context, T008_Nfe_Solicitacoes t008)
		{
			if (context.Entry(t008).State != EntityState.Added)
			{
				context.Entry(t008).Reload();
				if (context.Entry(t008).State == EntityState.Deleted ||
					context.Entry(t008).State == EntityState.Detached) return true;
				context.T008_Nfe_Solicitacoes.Remove(t008);
				return false;
			}
			return false;
		}
		/// <summary>
		/// Applies the same reload-then-remove rule as `t008_Remove`, to general requests.
		/// </summary>
		protected bool t039_Remove(ContextModel context, T039_SolicitacoesGerais t039)
		{
			if (context.Entry(t039).State != EntityState.Added)
			{
				context.Entry(t039).Reload();
				if (context.Entry(t039).State == EntityState.Deleted ||
					context.Entry(t039).State == EntityState.Detached) return true;
				context.T039_SolicitacoesGerais.Remove(t039);
				return false;
			}
			return false;
		}

		/// <summary>
		/// Contacts the license service only once the cached expiry has passed. A positive license
		/// id moves the expiry forward. Any error keeps the old date, and `sResponse` holds
		/// whatever the authentication call returned.
		/// </summary>
		public DateTime CheckLicense(ref string sResponse)
		{
			using (var db = this.GetContextModel())
			{
				if (dtExpirationDW <= DateTime.Now)
				{
					try
					{
						Int64 idLicense = BeltaDex_WsLicense.FN_Authenticate(db, enum_SysLicense.DigitalWallet, this.GetEmpresa.CNPJ, out sResponse);
						if (idLicense > 0)
						{
							DateTime dateSys = BeltaDex_WsLicense.FN_NewExpirateDate(db, idLicense, this.dtExpirationDW);
							this.dtExpirationDW = dateSys;
						}
					}
					catch { }
				}
			}

			return this.dtExpirationDW;
		}

		/// <summary>
		/// Every failure is logged under "Initialize" and rethrown as a plain `Exception` carrying
		/// only the message. Callers cannot tell the three caught types apart.
		/// </summary>
		public void Initialize(enum_ServiceOrApp servico)
		{
			try
			{
				this.Service_SetServiceInfoDB(servico, true, true);
			}
			catch (WrongSGVersionException ex)
			{
				Utility_Events.SavePathLogs(ex.FullMessage(), "", servico, enum_Notification.Erro, "Initialize");
				throw new Exception(ex.Message);
			}
			catch (InvalidProgramException ex)
			{
				Utility_Events.SavePathLogs(ex.FullMessage(), "", servico, enum_Notification.Erro, "Initialize");
				throw new Exception(ex.Message);
			}
			catch (Exception ex)
			{
				Utility_Events.SavePathLogs(ex.FullMessage(), "", servico, enum_Notification.Erro, "Initialize");
				throw new Exception(ex.Message);
			}
		}

		#endregion
	}
}
