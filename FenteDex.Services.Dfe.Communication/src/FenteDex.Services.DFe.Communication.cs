/*
 * Builds the XML payloads for MDF-e layout 3.00: issuance, the receipt query, cancellation and
 * closing events, the service status and situation queries, and a re-dated copy of an issuance
 * XML. MakeXml and UpdateXml dispatch on the event type to private builders that read entities
 * through DbContext and the shared ParametersMakeXml. Issuance reloads company and movement data,
 * then fills one MDFe model through Identificacao, Emitente, Modal, DocumentosRelacionados,
 * Seguro, Totalizacao and FinalizacaoDF, in that order. It then serializes and signs the model,
 * inserts the QR-code supplement and signs again. FinalizacaoDF writes the access key back onto
 * the request row, and MakeXml_Evento and UpdateXml_Envia later read fixed offsets of that key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.Infra;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.MDF;

namespace FenteDex.Services.Dfe.Communication
{
    /// <summary>
    /// Builders here call Certificado, IsCertificateBD, GetEmpresa, GetUfEmpresa, GetTimeAdjustSrv,
    /// GetTimeZone and CalculatingDv without qualification and without declaring them in this
    /// class, so they come from ServiceController or its bases.
    /// </summary>
    public class IMdfe_v300a : ServiceController, IDocumento
    {
        /// <summary>
        /// Layout version written into the MDFe root, the modal block and the receipt query; the
        /// status and situation queries take their version from ServiceData instead.
        /// </summary>
        const string CONST_Versao = "3.00";

        /// <summary>
        /// Entity context queried and reloaded by every builder; it is the instance handed to the
        /// constructor and is shared across calls on this object.
        /// </summary>
        public ContextModel DbContext { get; set; }

        /// <summary>
        /// Document kind used to resolve the MDF-e namespace and the XNames when elements are
        /// edited after serialization.
        /// </summary>
        public Framework.DFe.Documento Doc => Framework.DFe.Documento.Mdfe;

        /// <summary>
        /// Only stores the context; nothing is loaded until a builder runs.
        /// </summary>
        public IMdfe_v300a(ContextModel dbContext)
        {
            DbContext = dbContext;
        }

        /// <summary>
        /// Cancelamento and Eventos both go to MakeXml_Evento, which picks the concrete event from
        /// T008_Tipo, not from eTipo. Any type without a case throws NotImplementedException.
        /// </summary>
        public string MakeXml(TipoEvento eTipo, ParametersMakeXml parameters)
        {
            switch (eTipo)
            {
                case TipoEvento.Envio:
                    return MakeXml_Envia(parameters);
                case TipoEvento.Envio_ConsultaRecibo:
                    return MakeXml_EnviaConsultaRecibo(parameters);
                case TipoEvento.Cancelamento:
                case TipoEvento.Eventos:
                    return MakeXml_Evento(parameters);
                case TipoEvento.ConsultaStatusSefaz:
                    return MakeXml_ConsultaStatusSefaz(parameters);
                case TipoEvento.ConsultaSitDFe:
                    return MakeXml_ConsultaSituacaoDfe(parameters);
                default:
                    throw new NotImplementedException("Tipo de Evento não implementado...");
            }
        }

        /// <summary>
        /// Only Envio has an update path; Cancelamento, Eventos and every other type fall through
        /// to the throwing branch.
        /// </summary>
        public string UpdateXml(TipoEvento eTipo, ParametersMakeXml parameters)
        {
            switch (eTipo)
            {
                case TipoEvento.Envio:
                    return UpdateXml_Envia(parameters);

                case TipoEvento.Cancelamento:
                case TipoEvento.Eventos:
                default:
                    throw new NotImplementedException("Tipo de Evento não implementado...");
            }
        }

        /// <summary>
        /// Serializes a situation query for the access key already stored on MDFe_Fiscal; the
        /// version comes from ServiceData and the environment from the static settings file.
        /// </summary>
        private string MakeXml_ConsultaSituacaoDfe(ParametersMakeXml parameters)
        {
            return Framework.InfraStandard.Commons.XmlHandler.DoSerializer(new Framework.DFe.MDF.consSitMDFe
            {
                Versao = parameters.ServiceData.Versao,
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Servico = "CONSULTAR",
                ChaveAcesso = parameters.MDFe_Fiscal.ChaveAcesso
            }, "http://www.portalfiscal.inf.br/mdfe");
        }

        /// <summary>
        /// Status query holds only version, environment and the service name, so it needs no entity
        /// data.
        /// </summary>
        private string MakeXml_ConsultaStatusSefaz(ParametersMakeXml parameters)
        {
            return Framework.InfraStandard.Commons.XmlHandler.DoSerializer(new Framework.DFe.MDF.consStatServMDFe
            {
                Versao = parameters.ServiceData.Versao,
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Servico = "STATUS"
            }, "http://www.portalfiscal.inf.br/mdfe");
        }

        /// <summary>
        /// Produces the signed issuance XML and leaves the filled model on
        /// parameters.MDFe_Fiscal.MDFe, plus the access key on the request row through
        /// FinalizacaoDF.
        /// </summary>
        private string MakeXml_Envia(ParametersMakeXml parameters)
        {
            // Root model; each helper below fills its own section of it.
            MDFe TAG = new MDFe();

            // First throws when the company table is empty. Reload replaces the cached values with
            // the current database row, so edits made after the context loaded it are used.
            var emp = DbContext.Empresa.First();
            if (emp != null)
                DbContext.Entry(emp).Reload();

            // Reloads the movement entity so its number, random code and model data are read from
            // the database before the key is built.
            DbContext.Entry(parameters.T008.NotasFiscais_Movimentos).Reload();

            // Emitter municipality found by exact city name and UF. Its GeoCodigo feeds both the
            // UF code in ide and the emitter address.
            var municipio = DbContext.C002_Municipios.FirstOrDefault(m => m.C002_Nome == emp.Cidade && m.C002_UF == emp.UF);

            if (municipio == null)
            {
                throw new Exception($"Informações do emitente[municipio] não encontradas para a requisição n°: {parameters.T008.T008_IDNF}");
            }

            // MDF-e specific data for this movement; without it nothing can be built, so the
            // request aborts.
            var t024 = parameters.T008.NotasFiscais_Movimentos.T024_MDFe;

            if (t024 == null)
            {
                throw new Exception($"Informações do MDFe não encontradas para a requisição n°: {parameters.T008.T008_IDNF}");
            }

            // One authorized-download entry whose CNPJ is a fixed literal reduced to digits.
            TAG.AutorizacaoXml = new List<AutorizacaoXML>() { new AutorizacaoXML { Cnpj = "11.222.333/0001-81".ToOnlyNumbers() } };

            // Order matters. Identificacao sets Uf, Codigo, Numero, Serie and TipoEmissao, and
            // Emitente sets the Cnpj; FinalizacaoDF reads all of these for the key. Modal may
            // write Identificacao.TipoTransportador, so it must run after Identificacao.
            Identificacao(TAG, parameters.T008, t024, municipio);
            Emitente(TAG, emp, municipio);
            Modal(TAG, parameters.T008, t024);
            DocumentosRelacionados(TAG, parameters.T008, t024);
            Seguro(TAG, parameters.T008, t024);
            Totalizacao(TAG, parameters.T008, t024);
            FinalizacaoDF(TAG, parameters.T008);

            // Stored on the shared parameters before signing, because QrCode reads Dados.Id and
            // TipoEmissao from here and UpdateXml_Envia later compares against
            // Dados.Identificacao.
            parameters.MDFe_Fiscal.MDFe = new MDFeRoot()
            {
                Dados = TAG
            };

            // Serializes with the MDF-e namespace, signs the infMDFe element with the inherited
            // certificate, and parses the signed text so elements can be inserted.
            var xDoc = XElement.Parse(XmlTools.Sign(XmlHandler.DoSerializer(parameters.MDFe_Fiscal.MDFe, NamespacesDFe.GetNamespace(Doc)), Certificado, "infMDFe", "MDFe", IsCertificateBD));
            
            // URL built from the already-set Id and TipoEmissao, using the consultation base URL
            // carried on MDFe_Fiscal.
            string qrCode = QrCode(parameters, parameters.MDFe_Fiscal.QrdCode_Url);
            
            // The empty infMDFeSupl goes directly after the root's first child, so it becomes
            // element index 1 for the next statement.
            xDoc.Elements().ElementAt(0).AddAfterSelf(new XElement(ExtensionsUsage.GetXName("infMDFeSupl", Doc)));
            // The QR-code URL is wrapped in CDATA so characters such as '&' in its query string
            // are kept literally instead of being escaped.
            xDoc.Elements().ElementAt(1).Add(new XElement(ExtensionsUsage.GetXName("qrCodMDFe", Doc), new XCData(qrCode)));
            // Removes any explicit xmlns attribute left on qrCodMDFe, so the element only inherits
            // the MDF-e namespace from its ancestors.
            xDoc.Descendants(NamespacesDFe.GetNamespaceX(Doc) + "qrCodMDFe").Attributes("xmlns").Remove();

            // Round-trips the text through an XmlDocument that does not preserve whitespace, so
            // whitespace-only text nodes are not carried into the content signed next.
            XmlDocument docXml = new XmlDocument() { PreserveWhitespace = false };
            docXml.LoadXml(xDoc.ToString());
            XElement xNew = XElement.Parse(docXml.OuterXml);
            // Drops the root's last child node before the second Sign call. The returned string is
            // that second signature applied to the tree that now includes the supplement.
            xNew.LastNode.Remove();

            return XmlTools.Sign(xNew.ToString(), Certificado, "infMDFe", "MDFe", IsCertificateBD);
        }

        /// <summary>
        /// Receipt number comes from the lot receipt of the earlier send response, so this builder
        /// only works after an Envio result exists on MDFe_Fiscal.Envio.
        /// </summary>
        private string MakeXml_EnviaConsultaRecibo(ParametersMakeXml parameters)
        {
            return Framework.InfraStandard.Commons.XmlHandler.DoSerializer(new Framework.DFe.MDF.consReciMDFe
            {
                Versao = CONST_Versao,
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                Recibo = parameters.MDFe_Fiscal.Envio.Objeto_Xml.ReciboLote.Numero,
            }, "http://www.portalfiscal.inf.br/mdfe");
        }

        /// <summary>
        /// Builds a cancellation or closing event for the key on T008. It also exposes the event
        /// row and the return row it used on parameters.Evento, and sets the schema name.
        /// </summary>
        private string MakeXml_Evento(ParametersMakeXml parameters)
        {
            // Event envelope; infEvento and detEvento are filled below.
            var TAG = new eventoMDFe();

            // In the key layout built by FinalizacaoDF (2-char UF, 4-char yyMM, 14-digit CNPJ),
            // offset 20 is where the two model characters sit. They go to GetTimeAdjustSrv, as
            // Identificacao does with T008_Modelo.
            var Secretaria = parameters.T008.T008_ChaveAcesso.Substring(20, 2);

            var szEvento = string.Empty;

            // Maps the request type to an event code. Any other T008_Tipo leaves szEvento empty.
            switch (parameters.T008.T008_Tipo)
            {
                case (int)Enumerators.enum_BeltaDex_T008.Cancelamento: szEvento = "110111"; break;
                case (int)Enumerators.enum_BeltaDex_T008.Evento_Encerramento: szEvento = "110112"; break;
                case (int)Enumerators.enum_BeltaDex_T008.Evento_IncluirFormaPgto: szEvento = "110116"; break;
            }

            // Prefers a matching event row with no protocol yet; only if none exists does it fall
            // back to one that already has a protocol. Contains tests whether T027_Tipo occurs
            // inside szEvento, so a type equal to the code matches.
            var t027 = DbContext.T027_EventosNFe.FirstOrDefault(e => e.T027_ChaveAcesso == parameters.T008.T008_ChaveAcesso
                            && szEvento.Contains(e.T027_Tipo)
                            && e.T027_Protocolo == null);

            if (t027 == null)
                t027 = DbContext.T027_EventosNFe.FirstOrDefault(e => e.T027_ChaveAcesso == parameters.T008.T008_ChaveAcesso
                            && szEvento.Contains(e.T027_Tipo)
                            && e.T027_Protocolo != null);

            // Raised only when both lookups come back empty.
            if (t027 == null)
            {
                throw new InvalidDataCanRemoveException($"As informações do evento para a solicitação {parameters.T008.T008_IDNF} não foram encontradas!");
            }

            // Exposes the chosen event row on parameters.Evento together with the return row set
            // below.
            parameters.Evento.T027 = t027;

            // On a second or later attempt the row is reloaded, so values changed between
            // attempts, such as text or sequence, come from the database rather than the context
            // cache.
            if (parameters.T008.T008_NumeroTentativas > 1)
            {
                DbContext.Entry(t027).Reload();
            }

            // Return row of the same request. Its protocol is copied into the detail, so an absent
            // row aborts below.
            var t009 = DbContext.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_IDNF == parameters.T008.T008_IDNF);

            // Event time is the local clock shifted by the server adjustment for the two
            // characters taken at offset 20.
            var dhEvento = DateTime.Now.Add(GetTimeAdjustSrv(Secretaria));

            parameters.Evento.T009 = t009;

            TAG.Versao = parameters.Evento.Versao;
            // Offset suffix: UF code "91" gets a fixed "-03:00", any other UF uses
            // BaseControllerSvc.TimeZoneMdfe. Id joins "ID", the event type, the key and the
            // sequence padded to two digits; type 110111 with sequence 1 gives "ID110111" + key +
            // "01". The CNPJ comes from GetEmpresa.
            TAG.infEvento = new registroEvento()
            {
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                ChaveAcesso = t027.T027_ChaveAcesso,
                CNPJ = GetEmpresa.CNPJ.RemoveIlegalChars(),
                CPF = null,
                DataHora_Evento = dhEvento.ToString("yyyy-MM-ddTHH:mm:ss") + (!parameters.Evento.Uf.Equals("91") ? BaseControllerSvc.TimeZoneMdfe : "-03:00"),
                Id = $"ID{t027.T027_Tipo}{t027.T027_ChaveAcesso}{t027.T027_Sequencial:00}",
                Orgao = parameters.Evento.Uf,
                Sequencial = t027.T027_Sequencial.ToString(),
                Tipo_Evento = t027.T027_Tipo
            };

            //Dados da nota a ser cancelada
            if (t009 == null)
            {
                // Checked after infEvento is filled but before detEvento, which needs
                // T009_Protocolo.
                throw new Exception($"Retorno da nota com chave de acesso nº {parameters.T008.T008_ChaveAcesso} não encontrado. Contate o suporte!");
            }

            // int.Parse throws FormatException on a non-numeric type. 110111 builds the
            // cancellation detail and 110112 the closing detail. Any other code, including 110116
            // mapped above, reaches the default and throws.
            var tipoevento = int.Parse(t027.T027_Tipo);

            switch (tipoevento)
            {
                case 110111:
                    TAG.infEvento.detEvento = new eventoNota()
                    {
                        Versao = parameters.Evento.Versao,
                        CancelamentoEvento = new eventoNota_Cancelamento()
                        {
                            Descricao = "Cancelamento",
                            Justificiativa = t027.T027_xTExto.RemoveIlegalChars(),
                            Protocolo = t009.T009_Protocolo
                        }
                    };
                    // Schema name is the version suffixed to a fixed prefix; version "3.00" gives
                    // "eventoMDFe_v3.00".
                    parameters.Evento.Schema = "eventoMDFe_v" + parameters.Evento.Versao;
                    break;

                case 110112:
                    // Closing municipality is resolved by name and UF. The first two characters of
                    // its GeoCodigo fill CodigoUF, matching how Identificacao derives the emitter
                    // UF.
                    string codigo = GetCodigoMunicipio(t027.T027_Cidade, t027.T027_UF, parameters.T008);

                    // DataEncerramento reads .Value, so an event row without a closing date throws
                    // InvalidOperationException here.
                    TAG.infEvento.detEvento = new eventoNota
                    {
                        Versao = parameters.Evento.Versao,
                        EncerramentoEvento = new eventoNota_Encerramento
                        {
                            Descricao = "Encerramento",
                            CodigoMunicipio = codigo,
                            CodigoUF = codigo.Substring(0, 2),
                            DataEncerramento = t027.T027_DataEncerramento.Value.ToString("yyyy-MM-dd"),
                            Protocolo = t009.T009_Protocolo
                        }
                    };
                    parameters.Evento.Schema = "eventoMDFe_v" + parameters.Evento.Versao;
                    break;

                default:
                    throw new Exception("Evento de MDF-e desconhecido. Contate o Suporte!");
            }

            // Serialized without signing, under the MDF-e namespace.
            return Framework.InfraStandard.Commons.XmlHandler.DoSerializer(TAG, "http://www.portalfiscal.inf.br/mdfe");
        }


        /// <summary>
        /// Fills ide, the optional predominant product and the loading municipalities, ending with
        /// TipoEmissao, which FinalizacaoDF and QrCode depend on.
        /// </summary>
        private void Identificacao(MDFe mdfe, T008_Nfe_Solicitacoes t008, T024_MDFe t024, C002_Municipios municipio)
        {
            string dhEmi;

            // Online issuance stamps the current time, and offline contingency keeps the request's
            // own T008_DataHora. Both are shifted by GetTimeAdjustSrv for the model and formatted
            // without an offset, which GetTimeZone appends below.
            if (!t008.T008_IsContingenciaOffLine)
            {
                var dhEmissao = DateTime.Now;
                dhEmissao = dhEmissao.Add(GetTimeAdjustSrv(t008.T008_Modelo));

                dhEmi = dhEmissao.ToString("yyyy-MM-ddTHH:mm:ss");
            }
            else
            {
                var dhEmissao = t008.T008_DataHora;
                dhEmissao = dhEmissao.Add(GetTimeAdjustSrv(t008.T008_Modelo));

                dhEmi = dhEmissao.ToString("yyyy-MM-ddTHH:mm:ss");
            }

            // Uf is the first two characters of the municipality GeoCodigo. The model is the
            // issuance mode, and DataHoraInicio is null unless a trip start date exists; when it
            // exists it gets the same time zone suffix as the emission time.
            mdfe.Identificacao = new Identificacao
            {
                Uf = municipio.C002_GeoCodigo.Substring(0, 2),
                Ambiente = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString(),
                TipoEmitente = t024.T024_TipoEmissao.ToString(),
                Codigo = t008.NotasFiscais_Movimentos.CodigoAleatorio,
                Numero = t008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString(),
                Modelo = t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo,
                Serie = t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Serie,
                Modalidade = t024.T022_CT_Modal.T022_IDModal.ToString(),
                ProcessoEmissao = "0",
                VersaoProcesso = "BeltaDex v6.1.20",
                DataHoraEmissao = dhEmi + GetTimeZone(t008.T008_Modelo, municipio.C002_UF),
                UfCarregamento = t024.T024_UF_Inicio,
                UfDescarregamento = t024.T024_UF_Fim,
                DataHoraInicio = t024.T024_DataInicioViagem.HasValue ? t024.T024_DataInicioViagem.Value.ToString("yyyy-MM-ddTHH:mm:ss") + GetTimeZone(t008.T008_Modelo, municipio.C002_UF) : null
            };

            //Inclusão das UF de percurso
            if (!string.IsNullOrEmpty(t024.T024_UFs_Percurso))
            {
                // Split on ';': "MG;SP" yields two Percurso entries in that order, and an empty
                // segment, for example from a trailing ';', becomes an empty UfPercurso. With no
                // route text the list stays null.
                var ufs = t024.T024_UFs_Percurso.Split(';');

                mdfe.Identificacao.Percurso = new List<Percurso>();
                foreach (string uf in ufs)
                {
                    mdfe.Identificacao.Percurso.Add(new Percurso() { UfPercurso = uf });
                }
            }

            // ProdutoPredominante is built unless TipoEmitente is "2". TipoCarga 5 becomes "05",
            // and a null TipoCarga stays null.
            if (mdfe.Identificacao.TipoEmitente != 2.ToString())
            {
                mdfe.ProdutoPredominante = new ProdutoPredominante
                {
                    TipoCarga = t024.T024_TipoCarga?.ToString("00"),
                    DescricaoProduto = t024.T024_ProdutoPredominante,
                    infLotacao = new infLotacao
                    {
                        infLocalCarrega = new infLocalCarrega { CEP = t024.T024_CepCarregamento.RemoveIlegalChars() },
                        infLocalDescarrega = new infLocalDescarrega { CEP = t024.T024_CepDescarregamento.RemoveIlegalChars() }
                    }
                };
            }

            #region MDF-e autoriza somente passagens com tipo percurso = 0 e tag < municipioCarrega >

            // Only passages of type Percurso become MunicipioCarregamento entries, each resolved
            // through GetCodigoMunicipio, which throws on an unknown city. With none, the list
            // stays null.
            var municipiocarregamento = t024.T044_CT_Passagem.Where(a => a.T044_TipoDePassagem == (int)Enums.TipoDePassagem.Percurso).ToList();

            if (municipiocarregamento.Any())
            {
                mdfe.Identificacao.MunicipioCarregamento = new List<MunicipioCarregamento>();
                foreach (var percurso in municipiocarregamento)
                {
                    mdfe.Identificacao.MunicipioCarregamento.Add(new MunicipioCarregamento()
                    {
                        Codigo = GetCodigoMunicipio(percurso.T044_Cidade, percurso.T044_UF, t008),
                        Nome = percurso.T044_Cidade
                    });
                }
            }
            #endregion

            // Set last: "2" when the company UF has MDF-e contingency enabled or the request is
            // offline, otherwise "1". FinalizacaoDF puts it into the key, and QrCode treats
            // anything but "1" as contingency.
            mdfe.Identificacao.TipoEmissao = GetUfEmpresa.C005_ContigenciaMDFeAtivada || t008.T008_IsContingenciaOffLine ? "2" : "1";
        }

        /// <summary>
        /// Copies company data into the emitter block, cleaning each text with RemoveIlegalChars.
        /// </summary>
        private void Emitente(MDFe mdfe, Empresa emp, C002_Municipios municipio)
        {
            // Trade and legal names longer than 60 characters are cut to 60 before cleaning, so
            // the result can be shorter than 60. An empty Complemento becomes null.
            mdfe.Emitente = new Emitente
            {
                Cnpj = emp.CNPJ.RemoveIlegalChars(),
                NomeFantasia = emp.Fantasia.Length > 60 ? emp.Fantasia.Substring(0, 60).RemoveIlegalChars() : emp.Fantasia.RemoveIlegalChars(),
                RazaoSocial = emp.RazaoSocial.Length > 60 ? emp.RazaoSocial.Substring(0, 60).RemoveIlegalChars() : emp.RazaoSocial.RemoveIlegalChars(),
                Endereco = new Endereco
                {
                    Cep = emp.CEP.RemoveIlegalChars(),
                    CodigoMunicipio = municipio.C002_GeoCodigo,
                    Numero = emp.Numero.RemoveIlegalChars(),
                    Uf = emp.UF,
                    Bairro = emp.Bairro.RemoveIlegalChars(),
                    Complemento = string.IsNullOrEmpty(emp.Complemento) ? null : emp.Complemento.RemoveIlegalChars(),
                    Logradouro = emp.Endereco.RemoveIlegalChars(),
                    NomeMunicipio = emp.Cidade.RemoveIlegalChars(),
                    Telefone = emp.NumeroTelefone.RemoveIlegalChars()
                },
                InscricaoEstadual = emp.InscricaoEstadual.RemoveIlegalChars()
            };
        }

        /// <summary>
        /// Totals block, read from the movement's total value and the MDF-e quantity fields.
        /// </summary>
        private void Totalizacao(MDFe mdfe, T008_Nfe_Solicitacoes t008, T024_MDFe t024)
        {
            // Count fields equal to zero become null rather than "0". CodigoUnidade is padded to
            // two digits, so 1 becomes "01". The value and the load go through FormatValue with 2
            // and 4 respectively.
            mdfe.Totalizacao = new Totalizador
            {
                ValorCarga = t008.NotasFiscais_Movimentos.ValorTotalDaNota.FormatValue(2),
                CargaTotal = t024.T024_QtdeCarga.FormatValue(4),
                CodigoUnidade = t024.T024_CodigoUnidadeMedida.ToString("00"),
                QuantidadeTotal_CTe = t024.T024_QuantidadeCTe == 0 ? null : t024.T024_QuantidadeCTe.ToString(),
                QuantidadeTotal_MDFe = t024.T024_QuantidadeMDFe == 0 ? null : t024.T024_QuantidadeMDFe.ToString(),
                QuantidadeTotal_NFe = t024.T024_QuantidadeNFe == 0 ? null : t024.T024_QuantidadeNFe.ToString(),
            };
        }

        /// <summary>
        /// Builds exactly one modal by T022_IDModal: 2 air, 3 waterway, 4 rail, 1 road.
        /// </summary>
        private void Modal(MDFe mdfe, T008_Nfe_Solicitacoes t008, T024_MDFe t024)
        {
            // With no modal row, InformacaoModal stays unset and no error is raised. A modal row
            // with an id outside 1 to 4 throws at the final else.
            if (t024.T022_CT_Modal != null)
            {
                // Modal block carries the same layout version as the root.
                mdfe.InformacaoModal = new InformacoesModal() { Versao = CONST_Versao };

                if (t024.T022_CT_Modal.T022_IDModal == 2)
                {
                    mdfe.InformacaoModal.ModalTransporte = new ModalAereo()
                    {
                        AeroportoDestino = t024.T022_CT_Modal.T022_Aereo_AerodromoDest,
                        AeroportoEmbarque = t024.T022_CT_Modal.T022_Aereo_AerodromoEmb,
                        DataVoo = t024.T022_CT_Modal.T022_Data.ToString("yyyy-MM-ddTHH:mm:ss"),
                        Matricula = t024.T022_CT_Modal.T022_Aereo_Matricula,
                        Nacionalidade = t024.T022_CT_Modal.T022_Aereo_MarcaNacionalidade,
                        NumeroVoo = t024.T022_CT_Modal.T022_Aereo_NumeroVoo
                    };
                }
                else if (t024.T022_CT_Modal.T022_IDModal == 3)
                {
                    // Every sub-list starts empty and is filled from the additional rows below.
                    var aquaviario = new ModalAquaviario()
                    {
                        CodigoEmbarcacao = t024.T022_CT_Modal.T022_Aquaviario_CodigoEmbarcacao,
                        CodigoPortoDestino = t024.T022_CT_Modal.T022_Aquaviario_PortoDest,
                        CodigoPortoEmbarque = t024.T022_CT_Modal.T022_Aquaviario_CodigoEmbarcacao,
                        CodigoTipoEmbarcacao = t024.T022_CT_Modal.T022_Aquaviario_TipoEmbarcacao.ToString(),
                        IrinDoNavio = t024.T022_CT_Modal.T022_Aquaviario_Irin,
                        NomeEmbarcacao = t024.T022_CT_Modal.T022_Aquaviario_NomeEmbarcacao,
                        NumeroViagem = t024.T022_CT_Modal.T022_Aquaviario_NumeroViagem,
                        PortoTransbordo = t024.T022_CT_Modal.T022_Aquaviario_PortoTransbordo,
                        TipoNavegacao = t024.T022_CT_Modal.T022_Aquaviario_TipoNavegacao,
                        InfTerminalCarregamento = new List<InfTerminal>(),
                        InfTerminalDescarregamento = new List<InfTerminalDescarreg>(),
                        InfEmbarcacaoComboio = new List<InfEmbComb>(),
                        InfUnidadeCarga = new List<InfUnidCargaVazia>(),
                        InfUnidadeTransporte = new List<InfUnidTranspVazia>()
                    };

                    // Additional rows are routed by T043_TipoReg; rows without a value, or with a
                    // value none of the cases list, are skipped. The same Identificacao and Nome
                    // columns feed different target fields depending on the row type.
                    foreach (var item in t024.T022_CT_Modal.T043_CT_Modal_InfAdicionais)
                    {
                        if (item.T043_TipoReg.HasValue)
                        {
                            switch (item.T043_TipoReg)
                            {
                                case (int)Enums.TipoReg.INFTERM_CARREGAMENTO:
                                    (aquaviario as ModalAquaviario).InfTerminalCarregamento.Add(new InfTerminal
                                    {
                                        CodigoTerminal = item.T043_Aquaviario_Identificacao,
                                        NomeTerminal = item.T043_Aquaviario_Nome
                                    });
                                    break;
                                case (int)Enums.TipoReg.INFTERM_DESCARREGAMENTO:
                                    (aquaviario as ModalAquaviario).InfTerminalDescarregamento.Add(new InfTerminalDescarreg()
                                    {
                                        CodigoTerminal = item.T043_Aquaviario_Identificacao,
                                        NomeTerminal = item.T043_Aquaviario_Nome
                                    });
                                    break;

                                // Empty cargo units take their id from Identificacao and their
                                // type from Nome.
                                case (int)Enums.TipoReg.INF_UNID_CARGA_VAZIA:
                                    (aquaviario as ModalAquaviario).InfUnidadeCarga.Add(new InfUnidCargaVazia()
                                    {
                                        IdentificacaoUnidadeCarga = item.T043_Aquaviario_Identificacao,
                                        TipoUnidadeCarga = item.T043_Aquaviario_Nome
                                    });
                                    break;

                                case (int)Enums.TipoReg.INF_UNID_TRANSP_VAZIA:
                                    (aquaviario as ModalAquaviario).InfUnidadeTransporte.Add(new InfUnidTranspVazia()
                                    {
                                        IdentificacaoUnidadeCarga = item.T043_Aquaviario_Identificacao,
                                        TipoUnidadeCarga = item.T043_Aquaviario_Nome
                                    });
                                    break;

                                // Convoy rows put Identificacao into the vessel code and Nome into
                                // the barge id.
                                case (int)Enums.TipoReg.INF_EMBC_COMB_VAZIO:
                                    (aquaviario as ModalAquaviario).InfEmbarcacaoComboio.Add(new InfEmbComb()
                                    {
                                        CodigoEmbarcacaoComboio = item.T043_Aquaviario_Identificacao,
                                        IdentificacaoBalsa = item.T043_Aquaviario_Nome
                                    });
                                    break;
                            }
                        }
                    }

                    mdfe.InformacaoModal.ModalTransporte = aquaviario;
                }
                else if (t024.T022_CT_Modal.T022_IDModal == 4)
                {
                    // Train data comes from the modal row; the wagon count is written as text.
                    var ferroviario = new ModalFerroviario
                    {
                        InfTrem = new InfTrem()
                        {
                            DataHora = t024.T022_CT_Modal.T022_Data.ToString("yyyy-MM-ddTHH:mm:ss"),
                            Destino = t024.T022_CT_Modal.T022_Ferroviario_UF_Dest,
                            Origem = t024.T022_CT_Modal.T022_Ferroviario_UF_Orig,
                            Prefixo = t024.T022_CT_Modal.T022_Ferroviario_PrefixoTrem,
                            QtdeVagoesCarregados = t024.T022_CT_Modal.T022_Ferroviario_QtdeVagoes.ToString(),
                        },
                        InfVagoes = new List<InfVagao>()
                    };

                    //Informações dos vagões do modal
                    foreach (var item in t024.T022_CT_Modal.T043_CT_Modal_InfAdicionais)
                    {
                        // Every additional row becomes a wagon, whatever its T043_TipoReg. Each
                        // weight goes through FormatValue(3) only when present; otherwise it is
                        // null.
                        ferroviario.InfVagoes.Add(new InfVagao
                        {
                            NumeroSequencia = item.T043_Ferroviario_Sequencia,
                            NumeroVagao = item.T043_Ferroviario_NumeroVagao,
                            Serie = item.T043_Ferroviario_Serie,
                            TipoVagao = item.T043_Ferroviario_TipoVagao,
                            PesoBC_Frete = item.T043_Ferroviario_PesoBC.HasValue ? item.T043_Ferroviario_PesoBC.GetValueOrDefault().FormatValue(3) : null,
                            PesoReal = item.T043_Ferroviario_PesoR.HasValue ? item.T043_Ferroviario_PesoR.GetValueOrDefault().FormatValue(3) : null,
                            ToneladaUtil = item.T043_Ferroviario_TU.HasValue ? item.T043_Ferroviario_TU.GetValueOrDefault().FormatValue(3) : null
                        });
                    }

                    mdfe.InformacaoModal.ModalTransporte = ferroviario;
                }
                else if (t024.T022_CT_Modal.T022_IDModal == 1) // Verificando se o Modal é Rodoviário //
                {
                    // Road modal: agency data, CIOT, toll vouchers, contractors and vehicles.
                    ModalRodoviario rodoviario = new ModalRodoviario();

                    #region ModalRodoviario

                    // Agency block is created only when an RNTRC is present. Rows of type 0 and 1
                    // below add to this instance.
                    if (!string.IsNullOrEmpty(t024.T022_CT_Modal.T022_Rodoviario_Rntc))
                    {
                        rodoviario.InfAgenciaReguladora = new InfANTT { RNTRC = t024.T022_CT_Modal.T022_Rodoviario_Rntc };
                    }

                    //Adicionando informações do InfCIOT/ValePedagio
                    foreach (var item in t024.T022_CT_Modal.T043_CT_Modal_InfAdicionais)
                    {
                        // Type 0 adds a CIOT entry, 1 a toll-voucher device and 2 a contractor
                        // list. Each contractor document is classified by
                        // GetIdentificationDocType, so at most one of Cnpj and Cpf is filled, and
                        // neither when it is neither type.
                        if (item.T043_TipoReg.HasValue)
                        {
                            switch (item.T043_TipoReg)
                            {
                                case 0: // TAG InfCIOT                                    
                                    // CIOT and voucher lists are created on their first row and
                                    // appended to after that.
                                    if (rodoviario.InfAgenciaReguladora.InfCIOT == null)
                                        rodoviario.InfAgenciaReguladora.InfCIOT = new List<InfANTT_InfCIOT>(); // TAG CIOT na versão v3.0a
                                    rodoviario.InfAgenciaReguladora.InfCIOT.Add(
                                        new InfANTT_InfCIOT
                                        {
                                            CIOT = item.T043_Rodoviario_CodigoInterno,
                                            Cnpj = item.T043_Rodoviario_Contratante.GetIdentificationDocType() == Framework.InfraStandard.Commons.Enumerators.TipoDeDocumentoIDEnum.CNPJ ? item.T043_Rodoviario_Contratante.RemoveIlegalChars() : null,
                                            Cpf = item.T043_Rodoviario_Contratante.GetIdentificationDocType() == Framework.InfraStandard.Commons.Enumerators.TipoDeDocumentoIDEnum.CPF ? item.T043_Rodoviario_Contratante.RemoveIlegalChars() : null
                                        });
                                    break;
                                case 1: // TAG ValePedágio                                    
                                    if (rodoviario.InfAgenciaReguladora.ValePedagio == null)
                                        rodoviario.InfAgenciaReguladora.ValePedagio = new InfANTT_ValePed() // TAG disp na versão v3.0a
                                        {
                                            disp = new List<InfANTT_ValePed_Dispositivos>()
                                        };
                                    rodoviario.InfAgenciaReguladora.ValePedagio.disp.Add(
                                            new InfANTT_ValePed_Dispositivos()
                                            {
                                                CnpjFornecedora = item.T043_Rodoviario_CNPJ.RemoveIlegalChars(),
                                                CnpjPagamento = item.T043_Rodoviario_Contratante.GetIdentificationDocType() == Framework.InfraStandard.Commons.Enumerators.TipoDeDocumentoIDEnum.CNPJ ? item.T043_Rodoviario_Contratante.RemoveIlegalChars() : null,
                                                CpfPagamento = item.T043_Rodoviario_Contratante.GetIdentificationDocType() == Framework.InfraStandard.Commons.Enumerators.TipoDeDocumentoIDEnum.CPF ? item.T043_Rodoviario_Contratante.RemoveIlegalChars() : null,
                                                NumeroComprovanteCompra = item.T043_Rodoviario_Doc.RemoveIlegalChars(),
                                                ValorValePedagio = item.T042_Rodoviario_Valor.HasValue ? item.T042_Rodoviario_Valor.GetValueOrDefault().FormatValue(2) : null
                                            });
                                    break;
                                case 2: // TAG InfContratante                                    
                                    // Type 2 assigns a new agency block with the same RNTRC and a
                                    // contractor list built from the ';'-separated documents; two
                                    // documents separated by ';' give two InfContratante entries.
                                    rodoviario.InfAgenciaReguladora = new InfANTT//TAG InfANTT_InfContratante
                                    {
                                        InfContratante = new List<InfANTT_InfContratante>(),
                                        RNTRC = t024.T022_CT_Modal.T022_Rodoviario_Rntc
                                    };

                                    //Ifnormações do ModalRodoviario:InfContratante são adicionadas à lista infContratante
                                    foreach (var item_Cpf_Cnpj in item.T043_Rodoviario_Contratante?.Split(';'))
                                    {
                                        rodoviario.InfAgenciaReguladora.InfContratante.Add(new InfANTT_InfContratante // TAG InformacaoContratante na versão v3.0a
                                        {
                                            Cnpj = item_Cpf_Cnpj.GetIdentificationDocType() == Framework.InfraStandard.Commons.Enumerators.TipoDeDocumentoIDEnum.CNPJ ? item_Cpf_Cnpj.RemoveIlegalChars() : null,
                                            Cpf = item_Cpf_Cnpj.GetIdentificationDocType() == Framework.InfraStandard.Commons.Enumerators.TipoDeDocumentoIDEnum.CPF ? item_Cpf_Cnpj.RemoveIlegalChars() : null
                                        });
                                    }
                                    break;
                            }
                        }
                    }

                    //Informações dos veículos do modal rodoviário
                    if (t024.T022_CT_Modal.T052_CT_Veiculos.Any(a => a.T052_TipoVeiculo.StartsWith(((int)Enums.TipoVeiculo.Reboque).ToString())))
                    {
                        // Each vehicle list exists only when some vehicle type starts with the
                        // numeric value of the matching enum member. Otherwise the property stays
                        // null.
                        rodoviario.VeiculoReboque = new List<VeiculoReboque>();
                    }

                    if (t024.T022_CT_Modal.T052_CT_Veiculos.Any(a => a.T052_TipoVeiculo.StartsWith(((int)Enums.TipoVeiculo.Tipo_Trator).ToString())))
                    {
                        rodoviario.VeiculoTracao = new List<VeiculoTracao>();
                    }

                    // A vehicle whose type starts with the Reboque value becomes a trailer; every
                    // other vehicle is built as a traction vehicle.
                    foreach (var item in t024.T022_CT_Modal.T052_CT_Veiculos)
                    {
                        if (item.T052_TipoVeiculo.StartsWith(((int)Enums.TipoVeiculo.Reboque).ToString()))
                        {
                            // The body type keeps its first two characters. Capacities and tare
                            // are cast to int, truncating, so 1500.9 becomes "1500". An empty
                            // Renavam or CodigoInterno becomes null.
                            rodoviario.VeiculoReboque.Add(new VeiculoReboque()
                            {
                                Placa = item.T052_Placa.RemoveIlegalChars(),
                                TipoCarroceria = item.T052_TipoCarroceria.Substring(0, 2),
                                CapacidadeEmKG = ((int)item.T052_CapKG).ToString(),
                                CapacidadeEmM3 = ((int)item.T052_CapM3).ToString(),
                                Tara = ((int)item.T052_Tara).ToString(),
                                Uf = item.T052_UF,
                                Renavam = string.IsNullOrEmpty(item.T052_Renavam) ? null : item.T052_Renavam,
                                CodigoInterno = string.IsNullOrEmpty(item.T052_CodigoInterno) ? null : item.T052_CodigoInterno
                            });
                        }
                        else
                        {
                            // Same mapping as a trailer, plus TipoRodado cut to its first two
                            // characters.
                            VeiculoTracao veiculoTracao = new VeiculoTracao()
                            {
                                Placa = item.T052_Placa.RemoveIlegalChars(),
                                TipoCarroceria = item.T052_TipoCarroceria.Substring(0, 2),
                                TipoRodado = item.T052_TipoRodado.Substring(0, 2),
                                CapacidadeEmKG = ((int)item.T052_CapKG).ToString(),
                                CapacidadeEmM3 = ((int)item.T052_CapM3).ToString(),
                                Tara = ((int)item.T052_Tara).ToString(),
                                Uf = item.T052_UF,
                                Renavam = string.IsNullOrEmpty(item.T052_Renavam) ? null : item.T052_Renavam,
                                CodigoInterno = string.IsNullOrEmpty(item.T052_CodigoInterno) ? null : item.T052_CodigoInterno
                            };

                            // A driver is attached only when both name and document exist, and the
                            // document goes into Cpf. Otherwise the manifest-level
                            // TipoTransportador is set from T024_TipoTransporte instead.
                            if (!string.IsNullOrEmpty(item.T052_Condutor_Nome) && !string.IsNullOrEmpty(item.T052_Condutor_CpfCnpj))
                            {
                                veiculoTracao.Condutor = new List<VeiculoTracao_Condutor>()
                                {
                                    new VeiculoTracao_Condutor()
                                    {
                                        Cpf = item.T052_Condutor_CpfCnpj.RemoveIlegalChars(),
                                        NomeCondutor = item.T052_Condutor_Nome
                                    }
                                };
                            }
                            else
                            {
                                mdfe.Identificacao.TipoTransportador = t024.T024_TipoTransporte.ToString();
                            }

                            rodoviario.VeiculoTracao.Add(veiculoTracao);
                        }
                    }

                    #endregion

                    mdfe.InformacaoModal.ModalTransporte = rodoviario;
                }
                else
                    throw new Exception($"Informações do modal não encontradas para a requisição n°: {t008.T008_IDNF}");
            }
        }

        /// <summary>
        /// Groups referenced documents by unloading municipality.
        /// </summary>
        private void DocumentosRelacionados(MDFe mdfe, T008_Nfe_Solicitacoes t008, T024_MDFe t024)
        {
            // Always created, even when no unloading passage exists.
            mdfe.InformacaoDocumentos = new Documentos();

            //Remove as passagens de percurso e somente adiciona os municípios de descarga
            var passagens = t024.T044_CT_Passagem.Where(a => a.T044_TipoDePassagem == (int)Enums.TipoDePassagem.Descarga).ToList();

            // Only passages of type Descarga are used; with none, MunicipioDescarga stays null.
            if (passagens.Any())
            {
                mdfe.InformacaoDocumentos.MunicipioDescarga = new List<MunicipioDescarga>();

                foreach (var passagem in passagens)
                {
                    // For each municipality, the referenced documents are split into three lists
                    // by model. Only non-empty lists are assigned below, so an unused group stays
                    // null.
                    List<InfCTe> infCte = new List<InfCTe>();
                    List<InfMDFe> infMdfe = new List<InfMDFe>();
                    List<InfNFe> infNfe = new List<InfNFe>();

                    MunicipioDescarga municipio = new MunicipioDescarga
                    {
                        Codigo = GetCodigoMunicipio(passagem.T044_Cidade, passagem.T044_UF, t008),
                        Nome = passagem.T044_Cidade
                    };

                    foreach (var documento in passagem.T015_NFSaida_NFReferenciada)
                    {
                        // Models are compared against each document kind's model attribute. NF-e
                        // and NFC-e both go to Nfes, and a document of any other model is dropped.
                        if (documento.T015_Modelo == Framework.DFe.Documento.Cte.GetAtt_Modelo())
                        {
                            infCte.Add(new InfCTe()
                            {
                                ChaveAcesso = documento.T015_ChaveAcesso,
                                CodigoBarras = string.IsNullOrEmpty(documento.T015_Outro) ? null : documento.T015_Outro,
                                IndicadorReentrega = null,
                                InfEntregaParcial = null,
                                ProdutosPerigosos = GetProdutosPerigosos(documento.T046_CT_ProdutosPerigosos.ToList()),
                                UnidadesTransporte = GetUnidadeTransporte(documento.T049_CT_Unidades.ToList())
                            });
                        }
                        else if (documento.T015_Modelo == Framework.DFe.Documento.Mdfe.GetAtt_Modelo())
                        {
                            infMdfe.Add(new InfMDFe()
                            {
                                ChaveAcesso = documento.T015_ChaveAcesso,
                                IndicadorReentrega = null,
                                ProdutosPerigosos = GetProdutosPerigosos(documento.T046_CT_ProdutosPerigosos.ToList()),
                                UnidadesTransporte = GetUnidadeTransporte(documento.T049_CT_Unidades.ToList())
                            });
                        }
                        else if (documento.T015_Modelo == Framework.DFe.Documento.Nfe.GetAtt_Modelo() || documento.T015_Modelo == Framework.DFe.Documento.Nfce.GetAtt_Modelo())
                        {
                            infNfe.Add(new InfNFe()
                            {
                                ChaveAcesso = documento.T015_ChaveAcesso,
                                CodigoBarras = string.IsNullOrEmpty(documento.T015_Outro) ? null : documento.T015_Outro,
                                IndicadorReentrega = null,
                                ProdutosPerigosos = GetProdutosPerigosos(documento.T046_CT_ProdutosPerigosos.ToList()),
                                UnidadesTransporte = GetUnidadeTransporte(documento.T049_CT_Unidades.ToList())
                            });
                        }

                    }
                    if (infCte.Any())
                    {
                        municipio.CTes = infCte;
                    }
                    if (infMdfe.Any())
                    {
                        municipio.Mdfes = infMdfe;
                    }
                    if (infNfe.Any())
                    {
                        municipio.Nfes = infNfe;
                    }
                    // Each unloading passage adds one municipality, even when none of its
                    // documents matched a known model.
                    mdfe.InformacaoDocumentos.MunicipioDescarga.Add(municipio);
                }
            }
        }

        /// <summary>
        /// One insurance entry per T051 row; with no rows, mdfe.Seguro stays null.
        /// </summary>
        private void Seguro(MDFe mdfe, T008_Nfe_Solicitacoes t008, T024_MDFe t024)
        {
            var seguro = t024.T051_CT_Seguro.ToList();

            if (seguro.Any())
            {
                mdfe.Seguro = new List<Seguro>();

                foreach (var item in seguro)
                {
                    // The responsible party keeps only its first character, and the holder
                    // document fills Cnpj or Cpf by type. Endorsement numbers are split on ';', or
                    // left null when empty.
                    mdfe.Seguro.Add(new Seguro()
                    {
                        InformacaoResponsavel = new InfResponsavel()
                        {
                            ResponsavelSeguro = item.T051_ResponsavelSeguro.Substring(0, 1),
                            Cnpj = item.T051_CpfCnpj.GetIdentificationDocType() == Framework.InfraStandard.Commons.Enumerators.TipoDeDocumentoIDEnum.CNPJ ? item.T051_CpfCnpj.RemoveIlegalChars() : null,
                            Cpf = item.T051_CpfCnpj.GetIdentificationDocType() == Framework.InfraStandard.Commons.Enumerators.TipoDeDocumentoIDEnum.CPF ? item.T051_CpfCnpj.RemoveIlegalChars() : null
                        },
                        InformacaoSeguradora = new InfSeguradora()
                        {
                            NomeSeguradora = item.T051_NomeSeguradora,
                            CNPJ = item.T051_CnpjSeguradora.RemoveIlegalChars()
                        },
                        NumeroApolice = item.T051_NumeroApolice,
                        NumeroAverbacao = string.IsNullOrEmpty(item.T051_NumeroAverbacoes) ? null : item.T051_NumeroAverbacoes.Split(';').ToList()
                    });
                }
            }
        }

        /// <summary>
        /// Derives the access key and check digit from data set earlier, writes it to the model and
        /// the request row, and adds the root version and technical contact.
        /// </summary>
        private void FinalizacaoDF(MDFe mdfe, T008_Nfe_Solicitacoes t008)
        {
            // Key parts after a literal "MDFe" prefix: UF, yyMM of the emission date, CNPJ, model,
            // series padded to 3, number padded to 9, emission type and random code. Series "1"
            // and number 123 become "001" and "000000123".
            StringBuilder chaveAcesso = new StringBuilder();
            // Parses the string Identificacao produced, offset included, so Identificacao must
            // already have run.
            DateTime dataEmissao = DateTime.Parse(mdfe.Identificacao.DataHoraEmissao);

            chaveAcesso.Append("MDFe");
            chaveAcesso.Append(mdfe.Identificacao.Uf);
            chaveAcesso.Append(dataEmissao.ToString("yyMM"));
            chaveAcesso.Append(mdfe.Emitente.Cnpj);
            chaveAcesso.Append(mdfe.Identificacao.Modelo);
            chaveAcesso.Append(int.Parse(mdfe.Identificacao.Serie).ToString("000"));
            chaveAcesso.Append(int.Parse(mdfe.Identificacao.Numero).ToString("000000000"));
            chaveAcesso.Append(mdfe.Identificacao.TipoEmissao);
            chaveAcesso.Append(mdfe.Identificacao.Codigo);

            // Check digit is computed over the key without the "MDFe" prefix (Substring(4)), then
            // appended.
            mdfe.Identificacao.Digito = CalculatingDv(chaveAcesso.ToString().Substring(4));

            chaveAcesso.Append(mdfe.Identificacao.Digito);

            // The request row gets the bare key: 44 characters when the CNPJ has 14 digits, the
            // model 2, the code 8 and the digit 1. mdfe.Id keeps the prefix. MakeXml_Evento,
            // UpdateXml_Envia and QrCode rely on this layout.
            t008.T008_ChaveAcesso = chaveAcesso.ToString().Substring(4);
            mdfe.Id = chaveAcesso.ToString();

            //TAG referente ao layout do MDF-e
            mdfe.Versao = CONST_Versao;

            // Technical-contact block filled from fixed literals.
            mdfe.InformacaoResponsavelTecnico = new ResponsavelTecnico()
            {
                Cnpj = "11.222.333/0001-81".ToOnlyNumbers(),
                email = @"desenvolvimento@fornecedor.example",
                Telefone = "6430000000",
                Contato = "Carlos Pereira / Ana Souza"
            };
        }

        /// <summary>
        /// Keeps units whose T049_TipoUnidade equals the enum member name Transporte, and returns
        /// null rather than an empty list when none match. Seals attached directly to the unit are
        /// those with no T049_ID_Transp. Child units are read as cargo units, with their
        /// transport-side seals.
        /// </summary>
        List<Base_UnidadeTransporte> GetUnidadeTransporte(List<T049_CT_Unidades> unid)
        {
            List<Base_UnidadeTransporte> ut = new List<Base_UnidadeTransporte>();

            var unidadeTransportes = unid.Where(w => w.T049_TipoUnidade == Enums.TipoUnidade.Transporte.ToString()).ToList();
            if (unidadeTransportes.Any())
            {
                foreach (var item in unidadeTransportes)
                {
                    ut.Add(new Base_UnidadeTransporte()
                    {
                        Identificacao = item.T049_Identificacao.RemoveIlegalChars(),
                        Tipo = item.T049_Tipo.Substring(0, 1),
                        UnidadesCarga = GetUnidadeCarga(item.T049_CT_Unidades_Colecao_Pai.ToList(), true),
                        Lacres = GetLacres(item.T050_CT_Lacres.Where(a => !a.T049_ID_Transp.HasValue).ToList()),
                        QuantidadeRateada = item.T049_Qtde.FormatValue(2)
                    });
                }
                return ut;
            }
            return null;
        }

        /// <summary>
        /// Filters on the member name Carga. IsOrigemTransp switches the seal source to
        /// T050_CT_Lacres_Transp, which is how GetUnidadeTransporte reads cargo units nested under
        /// a transport unit. Returns null when nothing matches.
        /// </summary>
        List<Base_UnidadeTransporte_UnidadeCarga> GetUnidadeCarga(List<T049_CT_Unidades> unid, bool IsOrigemTransp = false)
        {
            List<Base_UnidadeTransporte_UnidadeCarga> uc = new List<Base_UnidadeTransporte_UnidadeCarga>();

            var unidades = unid.Where(w => w.T049_TipoUnidade == Enums.TipoUnidade.Carga.ToString()).ToList();
            if (unidades.Any())
            {
                foreach (var item in unidades)
                {
                    // Unit type keeps only its first character.
                    var tipo = item.T049_Tipo.Substring(0, 1);

                    var lacres = (IsOrigemTransp ? item.T050_CT_Lacres_Transp : item.T050_CT_Lacres).ToList();

                    var unidCarga = new Base_UnidadeTransporte_UnidadeCarga
                    {
                        Identificacao = item.T049_Identificacao.RemoveIlegalChars(),
                        Tipo = tipo,
                        QuantidadeRateada = item.T049_Qtde.FormatValue(2),
                        Lacres = GetLacres(lacres)
                    };

                    uc.Add(unidCarga);
                }
                return uc;
            }
            return null;
        }

        /// <summary>
        /// Maps each seal to its number; an empty input gives null instead of an empty list.
        /// </summary>
        List<Base_Lacres> GetLacres(List<T050_CT_Lacres> lc)
        {
            List<Base_Lacres> ltransp = new List<Base_Lacres>();

            if (lc.Any())
            {
                foreach (var item in lc)
                {
                    ltransp.Add(new Base_Lacres()
                    {
                        Numero = item.T050_Lacre
                    });
                }
                return ltransp;
            }
            return null;
        }

        /// <summary>
        /// Returns null for an empty input. QtdeVolumeTipo reads .Value, so a row without a total
        /// volume throws InvalidOperationException.
        /// </summary>
        List<Base_ProdutosPerigosos> GetProdutosPerigosos(List<T046_CT_ProdutosPerigosos> prod)
        {
            List<Base_ProdutosPerigosos> pp = new List<Base_ProdutosPerigosos>();

            if (prod.Any())
            {
                foreach (var item in prod)
                {
                    pp.Add(new Base_ProdutosPerigosos()
                    {
                        ClasseRisco = item.T046_ClasseRisco,
                        GrupoEmbalagem = item.T046_GrupoEmbalagem,
                        NomeEmbarque = item.T046_NomeApropriado,
                        NumeroONU = item.T046_NumeroONU.ToString(),
                        QtdeTotalProduto = item.T046_QtdeTotalProduto.FormatValue(2),
                        QtdeVolumeTipo = item.T046_QtdeTotalVolume.Value.FormatValue(2)
                    });
                }
                return pp;
            }
            return null;
        }

        /// <summary>
        /// Exact match on name and UF, returning the first match's GeoCodigo. Every caller gets the
        /// same emitter-municipality message on failure, whatever city was looked up.
        /// </summary>
        private string GetCodigoMunicipio(string cidade, string uf, T008_Nfe_Solicitacoes t008)
        {
            var municipio = DbContext.C002_Municipios.FirstOrDefault(m => m.C002_Nome == cidade && m.C002_UF == uf);

            if (municipio == null)
            {
                throw new Exception($"Informações do emitente[municipio] não encontradas para a requisição n°: {t008.T008_IDNF}");
            }

            return municipio.C002_GeoCodigo;
        }

        /// <summary>
        /// Re-dates a previously sent issuance XML and signs it again; it needs the stored Envio
        /// XML and, for the Id check, the model left by MakeXml_Envia.
        /// </summary>
        private string UpdateXml_Envia(ParametersMakeXml parameters)
        {
            var xDoc = XElement.Parse(parameters.MDFe_Fiscal.Envio.Xml);

            // Drops the root's last child node before the changes are made and the tree is signed
            // again.
            xDoc.LastNode.Remove();

            // dhEmi becomes the request's T008_DataHora plus BaseControllerSvc.TimeZoneMdfe.
            // tpEmis becomes the character at offset 34 of the key, where FinalizacaoDF wrote
            // TipoEmissao.
            var data = parameters.T008.T008_DataHora.ToString("yyyy-MM-ddTHH:mm:ss") + BaseControllerSvc.TimeZoneMdfe;

            // Null-conditional chain: if infMDFe, ide or the target element is absent, that value
            // is silently left unchanged.
            xDoc.Element(ExtensionsUsage.GetXName("infMDFe", Doc))?.Element(ExtensionsUsage.GetXName("ide", Doc))?.Element(ExtensionsUsage.GetXName("dhEmi", Doc))?.SetValue(data);
            xDoc.Element(ExtensionsUsage.GetXName("infMDFe", Doc))?.Element(ExtensionsUsage.GetXName("ide", Doc))?.Element(ExtensionsUsage.GetXName("tpEmis", Doc))?.SetValue(parameters.T008.T008_ChaveAcesso.Substring(34, 1));

            // Runs only when a situation query returned a protocol. In the FinalizacaoDF layout,
            // offsets 35 to 42 hold the random code and 25 to 33 the number.
            if (parameters.MDFe_Fiscal.ProtocoloConsultaSituacao != null)
            {
                int codigo = int.Parse(parameters.MDFe_Fiscal.ProtocoloConsultaSituacao.ChaveAcesso.Substring(35, 8));
                int numero = int.Parse(parameters.MDFe_Fiscal.ProtocoloConsultaSituacao.ChaveAcesso.Substring(25, 9));

                // When both match the current model, the first attribute of infMDFe is rewritten
                // to "MDFe" plus the request key.
                if (codigo == int.Parse(parameters.MDFe_Fiscal.MDFe.Dados.Identificacao.Codigo) && numero == int.Parse(parameters.MDFe_Fiscal.MDFe.Dados.Identificacao.Numero))
                {
                    xDoc.Element(ExtensionsUsage.GetXName("infMDFe", Doc)).FirstAttribute.SetValue("MDFe" + parameters.T008.T008_ChaveAcesso);
                }
            }

            // Signed with the same certificate and element names as the issuance.
            return XmlTools.Sign(xDoc.ToString(), Certificado, "infMDFe", "MDFe", IsCertificateBD);
        }

        /// <summary>
        /// Builds the full QR-code URL: the base URL, '?', then the query part from
        /// GetUrlQrCode_MDFe.
        /// </summary>
        string QrCode(ParametersMakeXml parameters, string UrlConsulta)
        {
            // Drops the "MDFe" prefix of Dados.Id, so MakeXml_Envia must have stored
            // MDFe_Fiscal.MDFe before this call.
            string chvAcesso = parameters.MDFe_Fiscal.MDFe.Dados.Id.Substring(4);
            string tpAmb = BaseController.SettingFileStatic.Config_Dfe_Ambiente.ToString();

            // The contingency flag is true for any TipoEmissao other than "1"; certificate data is
            // passed on for the query part.
            return $"{UrlConsulta}?" + Utils.QRCode.GetUrlQrCode_MDFe(chvAcesso, tpAmb, parameters.MDFe_Fiscal.MDFe.Dados.Identificacao.TipoEmissao != "1", Certificado, IsCertificateBD);
        }
    }
}
