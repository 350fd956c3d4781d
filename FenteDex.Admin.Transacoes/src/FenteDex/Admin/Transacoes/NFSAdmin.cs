/*
 * Issues, cancels and renders service invoices (NFS-e) for receivable titles. A single title goes
 * through Gerar to EnvioNFSe, which reserves the next invoice and RPS numbers in the database,
 * builds, signs and schema-validates an RPS, posts it as JSON to a REST gateway and links the
 * returned invoice to the titles. A batch goes through GerarLote to EnvioNFSeLoteRps, which
 * advances the counters on the passed company object, signs each RPS and the batch, posts it over
 * SOAP with the company certificate, and maps each returned invoice back to its title by RPS
 * number. Cancellation signs a request, posts it to the gateway and adds a cancelled record beside
 * the original. GeraDanfe then decompresses each stored XML and writes one PDF per linked record.
 * Invoice links are only added to in-memory collections here, so saving them is up to the caller.
 */
namespace FenteDex.Admin.Transacoes
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Reflection;
	using System.Security.Cryptography.X509Certificates;
	using System.Text;
	using System.Web.Services.Protocols;
	using System.Xml.Linq;
	using System.Xml.Serialization;
	using FenteDex.Admin.ContextModel.TechAdmin;
	using FenteDex.Admin.FrameworkAdmin;
	using FenteDex.Admin.FrameworkAdmin.Library;
	using FenteDex.Admin.Transacoes.ContasAReceber;
	using FenteDex.Framework.DFe;
	using FenteDex.Framework.DFe.Modelo;
	using FenteDex.Framework.DFe.NFS;
	using FenteDex.Framework.Infra.Helpers;
	using FenteDex.Framework.InfraStandard.Commons;
	using FenteDex.Framework.InfraStandard.Commons.Enumerators;
	using FenteDex.Framework.InfraStandard.Commons.Extensions;

	/// <summary>
	/// Has no instance fields, so every method works only from its arguments, the database contexts
	/// it opens and the fixed gateway URL.
	/// </summary>
	public class NFSAdmin
	{
		#region " Props "

		public static string CONST_NameNFSe = "NFSe";
		/// <summary>
		/// Sent as CodigoPais in both the taker's address and the service data.
		/// </summary>
		private const string CONST_FENTEDEX_PAIS_IBGE = "1058";

		private string UrlWebService
		{
			get
			{
				// The {ambiente} placeholder is removed and the state and city segments are fixed,
				// so the result still holds {service}, which the gateway calls fill with "gerar"
				// or "cancelar".
				string url = "https://api.nfse-gateway.example/nfe/{service}/{ambiente}{uf}/{cidade}";
				url = url.Replace("{ambiente}", String.Empty);
				url = url.Replace("{uf}", "go");
				url = url.Replace("{cidade}", "rioverde");
				return url;
			}
		}

		#endregion " Props "

		/// <summary>
		/// Issues the title's invoice if it has no active one, then writes its PDFs; the returned
		/// list holds the path of each PDF written, and any NFSeException from the preconditions
		/// propagates before any PDF is made.
		/// </summary>
		public List<string> GeraAnexosPDF(T003_Titulos t003, C014_Empresa emp)
		{
			var anexos = new List<string>();

			this.Gerar(t003, emp, anexos);

			return anexos;
		}

		#region " Envio NFSe "

		public List<string> GerarLote(List<T003_Titulos> t003, C014_Empresa emp, int iNumeroLote, string sPathDir = "")
		{
			var anexos = new List<string>();

			// Only titles that have a remittance number and a bank processing date go into the
			// batch.
			var tituloEnviados = t003.Where(w => String.IsNullOrEmpty(w.T003_NossoNumero) == false && w.T003_DataProcessamento.HasValue == true).ToList();
			this.EnvioNFSeLoteRps(tituloEnviados, emp, iNumeroLote, anexos);

			// Runs over every title, sent or not; a title with no linked invoice produces no PDF,
			// because GeraDanfe loops over the links.
			foreach (var titulo in t003)
				this.GeraDanfe(titulo, emp, anexos);

			return anexos;
		}
		public void Cancelar(T003_Titulos t003, C014_Empresa emp)
		{
			// ToList takes a snapshot so CancelarNFSe can add its cancellation link to this same
			// collection while the loop runs; records already flagged as cancelled are skipped.
			var t017s = t003.R015_T003xT017.Where(a => a.T017_NotaFiscalServicoEletronica.T017_IsCancelada == false).ToList();
			foreach (var r in t017s)
			{
				this.CancelarNFSe(t003, r.T017_NotaFiscalServicoEletronica, emp);
			}
		}

		private void Gerar(T003_Titulos t003, C014_Empresa emp, List<string> anexos = null)
		{
			var cliente = TitulosAdmin.Get_ClientePadrao(t003);

			// With any active invoice already linked, nothing is issued again and only the PDFs
			// are regenerated.
			if (t003.R015_T003xT017.Any(a => a.T017_NotaFiscalServicoEletronica.T017_IsCancelada == false))
			{
				Console.Write("Nada faz! Somente geração de DANFE!");
			}
			else
			{
				// Both checks run only when a new invoice must be issued; a missing remittance
				// number or processing date stops issuing with an NFSeException.
				if (String.IsNullOrEmpty(t003.T003_NossoNumero))
					throw new NFSeException("Arquivo Remessa nao existente! Gerar Boleto e enviar o arquivo remessa ao banco!");
				if (t003.T003_DataProcessamento.HasValue == false)
					throw new NFSeException("Arquivo Remessa tem que ser processado pelo Banco!");

				// Without a billing record the invoice covers this title's document value; the
				// else-if branch below is taken whenever a billing record exists.
				if (t003.T018_Faturamento == null)
					this.EnvioNFSe(new List<T003_Titulos>() { t003 }, cliente, emp, t003.T003_ValorDocumento, t003.T003_DataHora_Movimento);
				else if (t003.T018_Faturamento != null)
				{
					// Envia Parcelas
					var faturamento = t003.T018_Faturamento;
					// A billing issues one invoice for its service part across all its titles,
					// e.g. labour 300 plus others 50 minus discount 30 gives 320; a result of zero
					// or less issues nothing, and the PDF step then finds no new link.
					decimal valorServicoFatura = faturamento.T018_ValorAdicionalMaoObra + faturamento.T018_ValorAdicionalOutras - faturamento.T018_ValorDesconto;
					if (valorServicoFatura > 0)
						this.EnvioNFSe(faturamento.T003_Titulos.ToList(), cliente, emp, valorServicoFatura, t003.T003_DataHora_Movimento);
				}
			}

			this.GeraDanfe(t003, emp, anexos);
		}

		private void GeraDanfe(T003_Titulos t003, C014_Empresa emp, List<string> anexos = null)
		{
			// Iterates every link, so cancelled invoices and the cancellation records themselves
			// also get a PDF.
			foreach (var entModel in t003.R015_T003xT017)
			{
				var cliente = TitulosAdmin.Get_ClientePadrao(t003);
				// Name is the customer's document after RemoveIlegalChars, the current time as
				// ddMMyyHHmmss and the invoice number; two runs in the same second for the same
				// invoice produce the same name and the later file overwrites the earlier one.
				var nomeArq = String.Format("{0}_{1}_{2}", cliente.C003_CNPJ_CPF.RemoveIlegalChars(), DateTime.Now.ToString("ddMMyyHHmmss"), entModel.T017_NotaFiscalServicoEletronica.T017_NumeroNF); ;

				// The stored XML is the combined request and response document written at issue or
				// cancellation time, decompressed and parsed in portrait layout as an NFS-e.
				var doc = DanfeViewModelCreator.CriarDeStringXml(entModel.T017_NotaFiscalServicoEletronica.T017_XmlZip.Decompress_FileToDB(), Orientacao.Retrato, true, Documento.NFSe);
				// Overwrites the issuer and customer fields of the parsed model with the current
				// database entities before rendering.
				this.GeraDanfe_LoadDataBase(doc, emp, t003);

				using (var danfe = new Danfe(doc))
				{
					using (var ms = new MemoryStream())
					{
						// The company logo is optional; without it the PDF is rendered with no
						// logo.
						if (emp.C014_Logo != null) danfe.AdicionarLogoImagem(new MemoryStream(emp.C014_Logo));

						danfe.Gerar();
						danfe.Salvar(ms);
						ms.Position = 0;
						var bt = ms.ToArray();

						if (bt != null)
						{
							// Files go under the nfse directory from TitulosAdmin.Get_Path, and
							// each path is recorded only when a list was supplied.
							string path = Path.Combine(TitulosAdmin.Get_Path(TitulosAdmin.EnumPath.nfse), "PDF_NFSe_" + nomeArq + ".pdf");
							if (anexos != null) anexos.Add(path);
							File.WriteAllBytes(path, bt);
						}
					}
				}
			}
		}

		/// <summary>
		/// Retries while the gateway flags the error as retryable, for up to three retries, i.e.
		/// four attempts. It only leaves the loop after success or by throwing, so the returned
		/// value is always true.
		/// </summary>
		private bool EnvioNFSe(List<T003_Titulos> t003, C003_EntidadesDeRelacionamentos cliente, C014_Empresa emp, decimal valorDocumento, DateTime DataMov)
		{
			bool envioRetorno = false;
			// Trace: a first retryable failure sets 1, and after the third retry it is 3, so a
			// fourth retryable failure is rethrown.
			int maxRedo = 0;

			while (true)
			{
				try
				{
					using (var db = new DBModel_TechAdmin())
					{
						// Atualiza config de interface emissão
						C014_Empresa cfgemp = db.C014_Empresa.FirstOrDefault();
						// Each attempt reserves a fresh number, so a retry never reuses the number
						// of a failed attempt. E.g. last invoice 41 becomes 42 and the RPS counter
						// 43. SaveChanges commits this before sending, so the numbers stay used
						// even if the send fails.
						if (cfgemp != null)
						{
							// NFSe
							cfgemp.C014_UltimoNumeroNFSe++;
							cfgemp.C014_UltimoNumeroRPS = cfgemp.C014_UltimoNumeroNFSe + 1;

							db.SaveChanges();
						}

						// Buscar NFSeResposta: Obtém através do envio e recebe a resposta através do json
						var xmlRequest = this.MakeXml_EnvioGerarNfse(cliente, cfgemp, valorDocumento, DataMov);
						// Schema validation runs before anything is sent, so an invalid RPS fails
						// here without a call to the gateway.
						XmlHandler.Validate(xmlRequest, XmlTools.GetXmlSchemaSet("nfse_v2_03_2016", Documento.NFSe));
						// Throws NFSeException when the gateway returns messages; only messages
						// containing "E10" make it retryable.
						NFSe_GerarNfseResposta resposta = this.WS_NFSeGerarEnvio_Post(xmlRequest, emp.C014_Usuario_NFSe, emp.C014_Senha_NFSe);

						// Only the first returned invoice is recorded.
						NFSe_tcInfNfse t017 = resposta.ListaNfse.CompNfse.FirstOrDefault().Nfse.InfNfse;

						// Namespaces are stripped so the signed request can be read back into
						// NFSe_GerarNfseEnvio.
						xmlRequest = xmlRequest.RemoveAllNamespaces();

						// The stored document pairs the sent request with the gateway response;
						// GeraDanfe later parses this same document.
						var xmlFinalAdjust = new NFSe_Root1();
						xmlFinalAdjust.GerarNfseEnvio = XmlHandler.UnSerializer(xmlRequest, typeof(NFSe_GerarNfseEnvio)) as NFSe_GerarNfseEnvio;
						xmlFinalAdjust.GerarNfseResposta = resposta;

						var root = xmlFinalAdjust;
						var xmlFinal = XmlHandler.DoSerializer(root, String.Empty);

						//
						// Registrar no banco
						//

						T017_NotaFiscalServicoEletronica nfs = new T017_NotaFiscalServicoEletronica()
						{
							T017_Protocolo = t017.Id,
							T017_DataEnvio = DateTime.Parse(t017.DataEmissao),
							T017_CodigoVerificacao = t017.CodigoVerificacao,
							T017_NumeroNF = Int32.Parse(t017.Numero),
							T017_Serie = emp.C014_SerieNF,
							T017_XmlZip = xmlFinal.Compress_FileToDB()
						};

						// The same record instance is linked to every title, so all installments
						// of a billing share one invoice.
						foreach (var item in t003)
						{
							item.R015_T003xT017.Add(new R015_T003xT017()
							{
								T017_NotaFiscalServicoEletronica = nfs
							});
						}

						envioRetorno = true;
						break;
					}
				}
				catch (NFSeException ex)
				{
					if (maxRedo < 3 && ex.IsRefaz)
					{
						maxRedo++;
						continue;
					}

					// Reached for a non-retryable error, or when a retryable one remains after
					// three retries.
					throw ex;
				}
			}

			return envioRetorno;
		} // fim function

		private bool EnvioNFSeLoteRps(List<T003_Titulos> t003, C014_Empresa emp, int iNumeroLote, List<string> anexos = null)
		{
			Certificado certificado = new Certificado();

			// Building the batch advances the counters on emp in memory only; the mapping below
			// depends on those values staying unchanged until the response is read.
			var xmlRequest = this.MakeXml_EnvioLoteRps(t003, emp, iNumeroLote);
			XmlHandler.Validate(xmlRequest, XmlTools.GetXmlSchemaSet("nfse_v2_03_2016", Documento.NFSe));

			// The endpoint and UF come from the company; the UF is taken from the first address of
			// the issuer.
			var servicedata = new FenteDex.Framework.InfraStandard.DataContract.ServicoSefaz()
			{
				Modelo = String.Empty,
				Ambiente = 1,
				url = emp.C014_WS_NFSe,
				Versao = "2.03",
				UF = emp.C003_EntidadesDeRelacionamentos.R001_Enderecos_EntidadesDeRelacimentos.First().C002_Enderecos.C001_Municipios.S001_Sigla,
				Servico = "EnviarLoteRpsSincrono",
				TargetNS = "http://tempuri.org/",
				SoapAction = string.Format("http://tempuri.org/IServiceNfse/{0}", "EnviarLoteRpsSincrono")
			};

			// Transmitir NFSe ao servidor do município
			var retorno = WS_NFSeEnviarLoteRps(xmlRequest, servicedata, certificado.GetCertificate(emp.C014_Certificado, emp.C014_CertificadoSenha), true);

			// Each invoice goes on the title of its RPS (numbered in list order up to the counter,
			// which the batch has advanced), stored with the response holding it alone, as GeraDanfe
			// reads it.
			foreach (var comp in retorno.ListaNfse.CompNfse)
			{
				NFSe_tcInfNfse t017 = comp.Nfse.InfNfse;
				var xmlFinal = XmlHandler.DoSerializer(new NFSe_Root1() { EnviarLoteRpsSincronoResposta = new NFSe_EnviarLoteRpsSincronoResposta() { ListaNfse = new NFSe_tcListaNfse() { CompNfse = new List<NFSe_tcCompNfse>() { comp } } } }, String.Empty);
				// Index trace: with counter 10 before the batch and 3 titles, the RPS numbers are
				// 11, 12 and 13 and the counter ends at 13; RPS 11 maps to 11 - 13 + 3 - 1 = 0,
				// and RPS 13 maps to 2.
				t003[Int32.Parse(t017.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero) - emp.C014_UltimoNumeroNFSe + t003.Count - 1].R015_T003xT017.Add(new R015_T003xT017()
				{
					T017_NotaFiscalServicoEletronica = new T017_NotaFiscalServicoEletronica()
					{
						T017_Protocolo = t017.Id,
						T017_DataEnvio = DateTime.Parse(t017.DataEmissao),
						T017_CodigoVerificacao = t017.CodigoVerificacao,
						T017_NumeroNF = Int32.Parse(t017.Numero),
						T017_Serie = emp.C014_SerieNF,
						T017_XmlZip = xmlFinal.Compress_FileToDB()
					}
				});
			}

			return true;
		}

		/// <summary>
		/// Cancellation flags the original invoice record as cancelled. It also adds a second record with
		/// T017_IsCancelada = true, carrying the confirmation id and time returned by the service.
		/// The reason code is always DuplicidadeNFSe.
		/// </summary>
		private bool CancelarNFSe(T003_Titulos t003, T017_NotaFiscalServicoEletronica t017, C014_Empresa emp)
		{
			// Requires at least one linked record of any kind, otherwise it throws before building
			// the request.
			if (t003.R015_T003xT017.Any() == false)
				throw new NFSeException("Não existe NFSe Autorizada, para seu devido Cancelamento!");

			// The reason code sent is always DuplicidadeDaNota.
			var xmlRequest = this.MakeXml_CancelarNfse(t003, t017, emp, TiposSimples.EnumTsCodigoCancelamentoNfse.DuplicidadeDaNota);
			XmlHandler.Validate(xmlRequest, XmlTools.GetXmlSchemaSet("nfse_v2_03_2016", Documento.NFSe));
			NFSe_CancelarNfseResposta resposta = this.WS_NFSeCancelar(xmlRequest, emp.C014_Usuario_NFSe, emp.C014_Senha_NFSe);

			var xmlFinalAdjust = new NFSe_Root();
			xmlFinalAdjust.CancelarNfseEnvio = XmlHandler.UnSerializer(xmlRequest, typeof(NFSe_CancelarNfseEnvio)) as NFSe_CancelarNfseEnvio;
			xmlFinalAdjust.CancelarNfseResposta = resposta;
			var root = xmlFinalAdjust;
			// Unlike the issuing path, this combined document is serialized with the gateway's
			// namespace.
			var xmlFinal = XmlHandler.DoSerializer(root, "http://www.nfse-gateway.example/files/nfse.xsd");

			//
			// Registrar no banco
			//
			T017_NotaFiscalServicoEletronica nfs = new T017_NotaFiscalServicoEletronica()
			{
				T017_Protocolo = root.CancelarNfseResposta.RetCancelamento.NfseCancelamento.Confirmacao.Id,
				T017_DataEnvio = DateTime.Parse(root.CancelarNfseResposta.RetCancelamento.NfseCancelamento.Confirmacao.DataHora),
				T017_CodigoVerificacao = String.Empty,
				T017_NumeroNF = Int32.Parse(root.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero),
				T017_Serie = emp.C014_SerieNF,
				T017_XmlZip = xmlFinal.Compress_FileToDB(),
				T017_IsCancelada = true
			};
			// The original record is flagged in place, so Cancelar and Gerar no longer treat it as
			// active.
			t017.T017_IsCancelada = true;
			t003.R015_T003xT017.Add(new R015_T003xT017()
			{
				T017_NotaFiscalServicoEletronica = nfs
			});

			return true;
		}
		#endregion " Envio NFSe "

		#region " WebService NFSe "

		/// <summary>
		/// Posts the signed XML with the gateway credentials as JSON; any message list in the reply
		/// becomes an NFSeException, with the messages joined by newlines, or with an empty text
		/// when the list has no items.
		/// </summary>
		public NFSe_CancelarNfseResposta WS_NFSeCancelar(string xmlrequest, string usuario, string senha)
		{
			var request = new JsonSend()
			{
				xml = xmlrequest,
				usuario = usuario,
				senha = senha
			};

			// Chamar WebService e cancelar a NFSe!
			var retorno = RestHelperTechAdm.PostResponse<NFSe_CancelarNfseResposta>(this.UrlWebService.Replace("{service}", "cancelar"), String.Empty, request);

			if (retorno.ListaMensagemRetorno != null)
			{
				var mensagens = retorno.ListaMensagemRetorno.MensagemRetorno;
				throw new NFSeException(String.Format("Erro ao cancelar: {0}", mensagens == null ? String.Empty : String.Join("\n", mensagens.Select(m => m.Mensagem))));
			}

			return retorno;
		}

		/// <summary>
		/// Same JSON call against the "gerar" service; any message in the reply makes the call
		/// throw, so a returned value always holds an invoice list.
		/// </summary>
		public NFSe_GerarNfseResposta WS_NFSeGerarEnvio_Post(string xmlrequest, string usuario, string senha)
		{
			var request = new JsonSend()
			{
				xml = xmlrequest,
				usuario = usuario,
				senha = senha
			};

			// Chamar WebService e obter NFSe Gerada!
			var retorno = RestHelperTechAdm.PostResponse<NFSe_GerarNfseResposta>(this.UrlWebService.Replace("{service}", "gerar"), String.Empty, request);

			if (retorno.ListaMensagemRetorno != null)
			{
				bool isSelfRecall = false;
				StringBuilder sb = new StringBuilder();
				foreach (var m in retorno.ListaMensagemRetorno.MensagemRetorno)
				{
					sb.AppendLine(m.Mensagem);
					// Once a message matches, the flag stays set; the match is a plain substring
					// test, so a message containing "E102" also counts.
					if (isSelfRecall == false)
						isSelfRecall = m.Mensagem.Contains("E10");
				}

				throw new NFSeException(String.Format("Erro ao enviar:\n {0}", sb), isSelfRecall);
			}

			return retorno;
		}

		/// <summary>
		/// Wraps the signed batch in an enviNFe element carrying versao, an idLote made from the
		/// current time followed by "1", and the sync flag, all inside nfeDadosMsg in the service's
		/// target namespace.
		/// </summary>
		private NFSe_EnviarLoteRpsSincronoResposta WS_NFSeEnviarLoteRps(string xmlrequest, FenteDex.Framework.InfraStandard.DataContract.ServicoSefaz servicedata, X509Certificate2 certificate, bool syncrequest)
		{
			try
			{
				XNamespace ns = NamespacesDFe.GetNamespaceX(Documento.NFSe);
				var root = new XElement("{" + NamespacesDFe.GetNamespace(Documento.NFSe) + "}enviNFe",
					new XAttribute("versao", servicedata.Versao),
					new XElement(ns + "idLote", DateTime.Now.ToString("yyyyMMddhhmmss") + "1"),
					new XElement(ns + "indSinc", (syncrequest ? "1" : "0")),
					XElement.Parse(xmlrequest)
					);

				XElement request = new XElement("{" + servicedata.TargetNS + "}nfeDadosMsg", root);
				var retorno = this.PostRequest<NFSe_EnviarLoteRpsSincronoResposta>((request.ToString(SaveOptions.DisableFormatting)), certificate, servicedata);

				// Item and batch messages are gathered into one NFSeException, each followed by a
				// blank line; for example, a batch line reads "'Lote [Nº12]' code - text".
				if (retorno.ListaMensagemRetorno != null || retorno.ListaMensagemRetornoLote != null)
				{
					var sb = new StringBuilder();

					if (retorno.ListaMensagemRetorno != null)
					{
						foreach (var m in retorno.ListaMensagemRetorno.MensagemRetorno)
						{
							sb.AppendLine("'Item' " + m.Codigo + " - " + m.Mensagem + " [Correção: " + m.Correcao + "]");
							sb.AppendLine();
						}
					}

					if (retorno.ListaMensagemRetornoLote != null)
					{
						foreach (var m in retorno.ListaMensagemRetornoLote.MensagemRetorno)
						{
							sb.AppendLine("'Lote [Nº" + m.IdentificacaoRps.Numero + "]' " + m.Codigo + " - " + m.Mensagem);
							sb.AppendLine();
						}
					}

					throw new NFSeException(sb.ToString());
				}

				return retorno;
			}
			catch (InvalidCastException ex)
			{
				throw new InvalidCastException(ex.Message);
			}
			catch (WebException erroSoap)
			{
				throw new InvalidCastException(erroSoap.Message, erroSoap.InnerException);
			}
			catch (SoapException erroSoap)
			{
				throw new InvalidCastException(erroSoap.Message, erroSoap.InnerException);
			}
		}

		private T PostRequest<T>(string requestbody, X509Certificate2 certificate, FenteDex.Framework.InfraStandard.DataContract.ServicoSefaz servicedata)
		{
			// The response is located by the XML root name of T in any namespace, and its namespaces
			// are stripped, as for the gateway's other replies, since the response classes carry
			// none. An empty envelope returns default(T), which is null for these response classes.
			var envelope = SOAPHelper.PostSoapRequest(requestbody, certificate, servicedata.url, servicedata.SoapAction, servicedata.TargetNS);
			if (String.IsNullOrEmpty(envelope) == false)
			{
				try
				{
					var xroot = XElement.Parse(envelope);
					// Takes the first descendant whose local name matches the XmlRoot element name
					// of T.
					var xresult = xroot.Descendants().FirstOrDefault(e => e.Name.LocalName == typeof(T).GetCustomAttribute<XmlRootAttribute>().ElementName);
					if (xresult == null) throw new InvalidCastException("Não foi retornado uma resposta da SEFAZ...");
					var response = xresult.ToString().RemoveAllNamespaces();

					var retObj = (T)XmlHandler.UnSerializer(response, typeof(T));

					// When T has an XmlRetorno property, it receives the raw response element with
					// its namespaces kept, which the namespace-stripped text above no longer has.
					if (retObj.GetType().GetProperties().Any(p => p.Name == "XmlRetorno"))
						retObj.GetType().GetProperty("XmlRetorno").SetValue(retObj, xresult.ToString());

					return retObj;
				}
				catch (InvalidOperationException envelopeex)
				{
					throw new WrongTypeResponseSefaz(requestbody, envelope, envelopeex);
				}
			}

			return default(T);
		}

		#endregion " WebService NFSe "

		#region " MakeXml "

		/// <summary>
		/// Identifies the invoice by number, the issuer's document and the issuer's municipality
		/// code, fills only the Cnpj or Cpf field that KindOfDocument matches, and signs
		/// InfPedidoCancelamento inside Pedido.
		/// </summary>
		private string MakeXml_CancelarNfse(T003_Titulos t003, T017_NotaFiscalServicoEletronica t017, C014_Empresa emp, TiposSimples.EnumTsCodigoCancelamentoNfse codigoCancelamento)
		{
			var cliente = emp.C003_EntidadesDeRelacionamentos; // the NFS-e is identified by its issuer
			var endCliente = TitulosAdmin.Get_EnderecoPadrao(cliente);
			var data = new NFSe_CancelarNfseEnvio()
			{
				Pedido = new NFSe_tcPedidoCancelamento()
				{
					InfPedidoCancelamento = new NFSe_tcInfPedidoCancelamento()
					{
						CodigoCancelamento = ((Int32)codigoCancelamento).ToString(),
						IdentificacaoNfse = new NFSe_tcIdentificacaoNfse()
						{
							Numero = t017.T017_NumeroNF.ToString(),
							CodigoMunicpio = endCliente.C001_Municipios.C001_IBGE.ToString(),
							CpfCnpj = new NFSe_tcCpfCnpj()
							{
								Cnpj = (cliente.C003_CNPJ_CPF.KindOfDocument() == enum_CPFCNPJ.CNPJ ? cliente.C003_CNPJ_CPF.RemoveIlegalChars() : null),
								Cpf = (cliente.C003_CNPJ_CPF.KindOfDocument() == enum_CPFCNPJ.CPF ? cliente.C003_CNPJ_CPF.RemoveIlegalChars() : null),
							}
						}
					}
				}
			};

			// Serialized in the gateway's namespace; the signature is then computed over this
			// text.
			var xmlRequest = XmlHandler.DoSerializer(data, "http://www.nfse-gateway.example/files/nfse.xsd");
			return XmlTools.Sign(xmlRequest, emp.C014_Certificado, emp.C014_CertificadoSenha, "InfPedidoCancelamento", "Pedido");
		}

		/// <summary>
		/// Cria e Serializa um Objeto de Envio XML da NFSe
		/// </summary>
		private string MakeXml_EnvioGerarNfse(C003_EntidadesDeRelacionamentos c003, C014_Empresa emp, decimal valorDocumento, DateTime DataMov)
		{
			var data = new NFSe_GerarNfseEnvio()
			{
				Rps = MakeXml_RPS(c003, emp, valorDocumento, DataMov, false)
			};

			var xmlRequest = XmlHandler.DoSerializer(data, "http://www.nfse-gateway.example/files/nfse.xsd");
			return XmlTools.Sign(xmlRequest, emp.C014_Certificado, emp.C014_CertificadoSenha, "InfDeclaracaoPrestacaoServico", "Rps");
		}

		/// <summary>
		/// Each title consumes one number from the emp counters. E.g. counter 10 and two titles
		/// gives RPS 11 (Id "R12") and RPS 12 (Id "R13"), leaving the counter at 12. The batch Id
		/// is "L" plus the lot number, e.g. lot 7 gives "L7".
		/// </summary>
		private string MakeXml_EnvioLoteRps(IEnumerable<T003_Titulos> t003, C014_Empresa emp, int iNumeroLote)
		{
			var certificador = new Certificado();

			// Dos títulos
			var ListaRps = new NFSe_tcLoteRpsLst()
			{
				Rps = new List<NFSe_tcDeclaracaoPrestacaoServico>()
			};
			foreach (var item in t003)
			{
				emp.C014_UltimoNumeroNFSe++;
				emp.C014_UltimoNumeroRPS = emp.C014_UltimoNumeroNFSe + 1;
				var c003 = TitulosAdmin.Get_ClientePadrao(item);
				var xmlListaRps = new NFSe_tcLoteRpsLst()
				{
					Rps = new List<NFSe_tcDeclaracaoPrestacaoServico>() {
						MakeXml_RPS(c003, emp, item.T003_ValorDocumento, item.T003_DataHora_Movimento, true)
					}
				};
				// Each RPS is signed on its own in the batch's namespace, so its signature still holds there.
				var xmlRps = XmlHandler.DoSerializer(xmlListaRps, "http://www.nfse-gateway.example/files/nfse.xsd");
				var xmlRoot = XmlTools.Sign(xmlRps, emp.C014_Certificado, emp.C014_CertificadoSenha, "InfDeclaracaoPrestacaoServico", "Rps");

				// Reading the signed text back into objects keeps the signature element in the RPS
				// that is added to the batch.
				var listaRpsResult = (NFSe_tcLoteRpsLst)new XmlSerializer(typeof(NFSe_tcLoteRpsLst), "http://www.nfse-gateway.example/files/nfse.xsd").Deserialize(new StringReader(xmlRoot));
				foreach (var rps in listaRpsResult.Rps) ListaRps.Rps.Add(rps);
			}

			var data = new NFSe_EnviarLoteRpsSincronoEnvio()
			{
				LoteRps = new NFSe_tcLoteRps()
				{
					CpfCnpj = new NFSe_tcCpfCnpj()
					{
						Cnpj = emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF.RemoveIlegalChars()
					},
					InscricaoMunicipal = emp.C014_IM.RemoveIlegalChars(),
					NumeroLote = iNumeroLote.ToString(),
					QuantidadeRps = ListaRps.Rps.Count.ToString(),
					ListaRps = ListaRps,
					Id = String.Format("L{0}", iNumeroLote),
					versao = "2.03"
				}
			};

			var xmlRequest = XmlHandler.DoSerializer(data, "http://www.nfse-gateway.example/files/nfse.xsd");
			// The whole batch is signed on LoteRps inside EnviarLoteRpsSincronoEnvio, on top of
			// each RPS's own signature.
			return XmlTools.Sign(xmlRequest, emp.C014_Certificado, emp.C014_CertificadoSenha, "LoteRps", "EnviarLoteRpsSincronoEnvio");
		}

		/// <summary>
		/// Fills issuer contact and address data, the customer's IE and e-mail, and a complementary
		/// text with competence month/year and the chart-of-accounts reference.
		/// </summary>
		private void GeraDanfe_LoadDataBase(FenteDex.Framework.DFe.Modelo.DanfeViewModel model, C014_Empresa emp, T003_Titulos t003)
		{
			using (var db = new DBModel_TechAdmin())
			{
				var cliente = TitulosAdmin.Get_ClientePadrao(t003);
				var endEmp = TitulosAdmin.Get_EnderecoPadrao(emp.C003_EntidadesDeRelacionamentos);

				model.Vm_NFSe.Emitente.RazaoSocial = emp.C003_EntidadesDeRelacionamentos.C003_RazaoSocial;
				model.Vm_NFSe.Emitente.NomeFantasia = emp.C003_EntidadesDeRelacionamentos.C003_Nome;
				model.Vm_NFSe.Emitente.Telefone = emp.C003_EntidadesDeRelacionamentos.C003_Telefone1;
				model.Vm_NFSe.Emitente.Email = emp.C003_EntidadesDeRelacionamentos.C003_EMail;
				model.Vm_NFSe.Emitente.CodigoMunicipio = endEmp.C001_Municipios.C001_IBGE.ToString();
				model.Vm_NFSe.Emitente.Municipio = endEmp.C001_Municipios.C001_Nome;
				model.Vm_NFSe.Emitente.EnderecoUf = endEmp.C001_Municipios.S001_Sigla;
				model.Vm_NFSe.Emitente.EnderecoCep = endEmp.C001_Municipios.C001_CEP;
				model.Vm_NFSe.Emitente.EnderecoLogadrouro = endEmp.C002_Logradouro;
				model.Vm_NFSe.Emitente.EnderecoBairro = endEmp.C002_Bairro;
				model.Vm_NFSe.Emitente.EnderecoNumero = endEmp.C002_Numero;

				model.Vm_NFSe.Destinatario.Ie = cliente.C003_IE;
				model.Vm_NFSe.Destinatario.Email = cliente.C003_EMail;

				// Serviço / Observação
				var sb = new StringBuilder();

				sb.AppendLine();
				sb.AppendLine("Competência: " + t003.T003_Data_Competencia.ToString("MM/yyyy"));
				sb.AppendLine("Refêrencia: \n       => " + t003.C012_PlanosDeContas.C012_PC + " - " + t003.C012_PlanosDeContas.C012_Descricao);

				if (t003.R014_TitulosXClienteXSoftware.Any())
				{
					var fatura = t003.T018_Faturamento;
					if (fatura == null)
					{
						sb.AppendLine("Produto(s):");
						// Without a billing record, each distinct software on the title is listed
						// once, by its description.
						foreach (var item in t003.R014_TitulosXClienteXSoftware.GroupBy(a => a.C006_SoftwaresComercializados))
							sb.AppendLine("       => " + String.Join(",", new[] { item.Key.C006_Descricao, }));
					}
					else if (fatura != null)
					{
						sb.AppendLine("Prestação de Serviços: ");

						// Sums the unit prices of the items parsed from the stored XML and rounds
						// them to cents.
						decimal totalItens = Math.Round((decimal)model.Vm_NFSe.Produtos.Sum(a => a.ValorUnitario), 2);
						decimal totalServico = fatura.T018_ValorAdicionalMaoObra + fatura.T018_ValorAdicionalOutras - fatura.T018_ValorDesconto;

						// The equipment total is checked first, so when both totals equal the item
						// sum only "Equipamentos" is written. E.g. items 320.00 with services 300
						// + 50 - 30 give "Mão de Obra e Adicionais". A sum that matches neither
						// leaves only the header line.
						if (totalItens == Math.Round(fatura.T018_ValorTotalEquipamentos, 2))
							sb.AppendLine("       => Equipamentos");
						else if (totalItens == Math.Round(totalServico, 2))
							sb.AppendLine("       => Mão de Obra e Adicionais");
					}
				}

				model.Vm_NFSe.InformacoesComplementares = sb.ToString();
			}
		}

		/// <summary>
		/// Cria um objeto RPSEnvio
		/// </summary>
		private NFSe_tcDeclaracaoPrestacaoServico MakeXml_RPS(C003_EntidadesDeRelacionamentos c003, C014_Empresa emp, decimal valorDocumento, DateTime DataMov, bool IsLote = false)
		{
			// The title's movement time goes out as "yyyy-MM-ddTHH:mm:ss" in both Competencia and
			// DataEmissao, e.g. 14:05:09 gives a value ending "T14:05:09".
			var fSync = DataMov.ToString("yyyy-MM-dd") + "T" + DataMov.ToString("HH:mm:ss");
			var data = new NFSe_tcDeclaracaoPrestacaoServico()
			{
				InfDeclaracaoPrestacaoServico = new NFSe_tcInfDeclaracaoPrestacaoServico()
				{
					Id = null,
					ContrucaoCivil = null,
					IdentificacaoIntermediario = null,
					Competencia = fSync,
					Prestador = GetPrestador(emp),
					Tomador = GetTomador(c003),
					IncentivoFiscal = ((int)enum_SimNao.Nao).ToString(),
					OptanteSimplesNacional = ((int)enum_SimNao.Nao).ToString(),
					Servico = GetServico(c003, emp, valorDocumento),
					Rps = new NFSe_tcInfRps()
					{
						DataEmissao = fSync,
						Status = ((int)TiposSimples.EnumTsStatus.Normal).ToString(),
						IdentificacaoRps = new NFSe_tcIdentificacaoRps()
						{
							Numero = emp.C014_UltimoNumeroNFSe.ToString(),
							Serie = emp.C014_SerieNF,
							Tipo = ((int)TiposSimples.EnumTsTipoRps.ReciboProvisorioDeServicos).ToString(),
						},
					}
				}
			};

			// The Id uses the RPS counter, which is one above the invoice counter used as Numero,
			// e.g. 42 and "R43". In a batch the Id goes on InfDeclaracaoPrestacaoServico, the
			// element that is signed; a single send puts it on Rps.
			var RpsId = String.Format("R{0}", emp.C014_UltimoNumeroRPS);
			if (IsLote) data.InfDeclaracaoPrestacaoServico.Id = RpsId;
			else data.InfDeclaracaoPrestacaoServico.Rps.Id = RpsId;

			return data;
		}

		private NFSe_tcIdentificacaoPrestador GetPrestador(C014_Empresa emp)
		{
			return new NFSe_tcIdentificacaoPrestador()
			{
				CpfCnpj = new NFSe_tcCpfCnpj()
				{
					Cnpj = emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF.KindOfDocument() == enum_CPFCNPJ.CNPJ ? emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF.RemoveIlegalChars() : null,
					Cpf = emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF.KindOfDocument() == enum_CPFCNPJ.CPF ? emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF.RemoveIlegalChars() : null
				},
				InscricaoMunicipal = emp.C014_IM.RemoveIlegalChars()
			};
		}

		private NFSe_tcDadosTomador GetTomador(C003_EntidadesDeRelacionamentos c003)
		{
			var end = TitulosAdmin.Get_EnderecoPadrao(c003);
			// Only the first address in a ';'-separated e-mail list is sent. An empty first entry
			// sends no e-mail, and neither does a null C003_EMail.
			var email = (c003.C003_EMail ?? String.Empty).Split(';');

			return new NFSe_tcDadosTomador()
			{
				RazaoSocial = c003.C003_RazaoSocial,
				IdentificacaoTomador = new NFSe_tcIdentificacaoTomador()
				{
					CpfCnpj = new NFSe_tcCpfCnpj()
					{
						Cnpj = (c003.C003_CNPJ_CPF.KindOfDocument() == enum_CPFCNPJ.CNPJ ? c003.C003_CNPJ_CPF.RemoveIlegalChars() : null),
						Cpf = (c003.C003_CNPJ_CPF.KindOfDocument() == enum_CPFCNPJ.CPF ? c003.C003_CNPJ_CPF.RemoveIlegalChars() : null)
					}
				},
				Endereco = new NFSe_tcEndereco()
				{
					Endereco = end.C002_Logradouro,
					Bairro = end.C002_Bairro,
					Numero = String.IsNullOrEmpty(end.C002_Numero) ? "S/N" : end.C002_Numero,
					Cep = end.C002_CEP.TrimStart('0').RemoveIlegalChars(),
					Complemento = end.C002_Complemento,
					CodigoMunicipio = end.C001_Municipios.C001_IBGE.ToString(),
					CodigoPais = CONST_FENTEDEX_PAIS_IBGE,
					Uf = end.C001_Municipios.S001_Sigla
				},
				Contato = new NFSe_tcContato()
				{
					Telefone = c003.C003_Telefone1,
					Email = (String.IsNullOrEmpty(email[0])) ? null : email[0]
				}
			};
		}

		private NFSe_tcDadosServico GetServico(C003_EntidadesDeRelacionamentos c003, C014_Empresa emp, decimal valorDocumento)
		{
			var endCli = TitulosAdmin.Get_EnderecoPadrao(c003);
			var endEmp = TitulosAdmin.Get_EnderecoPadrao(emp.C003_EntidadesDeRelacionamentos);

			// The company's service item must exist in TsListaServicos, otherwise issuing stops
			// with an NFSeException.
			var listaServTrib = TiposSimples.TsListaServicos.FirstOrDefault(a => a.IdServico == emp.C014_ListaServicoNFSe);
			if (listaServTrib == null) throw new NFSeException("Codigo do serviço prestado nao encontrado!!!");

			return new NFSe_tcDadosServico()
			{
				CodigoCnae = emp.C014_CNAE.RemoveIlegalChars(),
				CodigoMunicipio = endEmp.C001_Municipios.C001_IBGE.ToString(),
				CodigoPais = CONST_FENTEDEX_PAIS_IBGE,
				CodigoTributacaoMunicipio = emp.C014_CodigoTributacaoMunicipio_ISS,
				Discriminacao = listaServTrib.Servico.ToUpper(),
				ExigibilidadeISS = ((int)enum_SimNao.Sim).ToString(),
				IssRetido = ((int)enum_SimNao.Nao).ToString(),
				ItemListaServico = emp.C014_ListaServicoNFSe,
				MunicipioIncidencia = endEmp.C001_Municipios.C001_IBGE.ToString(),
				ResponsavelRetencao = ((int)TiposSimples.EnumTsResponsavelRetencao.Tomador).ToString(),
				Valores = new NFSe_tcValoresNfse()
				{
					Aliquota = emp.C014_AliquotaISS.FormatValue(2),
					DescontoCondicionado = "0.00",
					DescontoIncondicionado = "0.00",
					OutrasRetencoes = "0.00",
					ValorCsll = "0.00",
					ValorDeducoes = "0.00",
					ValorInss = "0.00",
					ValorIr = "0.00",
					ValorIss = Math.Round(valorDocumento * ((decimal)emp.C014_AliquotaISS / 100), 2).FormatValue(2),
					ValorCofins = "0.00",
					ValorPis = "0.00",
					ValorServicos = Math.Round(valorDocumento, 2).FormatValue(2),
				}
			};
		}
		#endregion " MakeXml "
	}
}
