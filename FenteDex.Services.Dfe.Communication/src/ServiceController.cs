/*
 * Shared DF-e service logic for the fiscal-document controllers. It resolves SEFAZ web-service
 * endpoints from an in-memory cache, then a remote lookup, then the local S050 table. It builds,
 * parses and repairs 44-digit access keys, turns repeated send attempts into offline-contingency
 * exceptions, and corrects sale tax and CFOP data before or after sending. Check_CodigoStatus
 * rewrites a request's access key in place according to the returned status code, and
 * T008_SaveError and the TrataExcecao methods record failures. ServicesData is static, so every
 * instance in the process shares the endpoints that GetServiceData finds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.Sat;
using FenteDex.Framework.Infra;
using FenteDex.Framework.InfraStandard.DataContract;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Services.Dfe.Communication.Helpers;
using System.Reflection;
using System.Xml.Serialization;
using FenteDex.Framework.InfraStandard.Commons.RestHelper;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using System.IO.Compression;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.Model;
using System.Security.Cryptography;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using System.Diagnostics.Eventing.Reader;

namespace FenteDex.Services.Dfe.Communication
{
    /// <summary>
    /// Base controller for the DF-e communication service, holding the configuration key names, the
    /// contingency flags and the helpers that the concrete send and query routines call.
    /// </summary>
    public class ServiceController : BaseControllerSvc
    {
        /// <summary>
        /// Composite-format HTML list-item template with four placeholders: item, product, the CST
        /// found, and the CST taken from the product registration.
        /// </summary>
        protected const string EventoEmailCst = "<li>Item: {0} - Produto: {1} - com código de CST:{2} mas sem BASE DE CÁCULO, VALOR ICMS E ALÍQUOTA. Código de CST foi alterado para o valor do cadastro do produto ({3}).</li><br><br>";
        /// <summary>
        /// HTML list-item template with five placeholders: item, product, total value, unit value,
        /// and the quantity recomputed as total divided by unit value.
        /// </summary>
        protected const string EventoEmailQtde = "<li>Item: {0} - Produto: {1} - com valor de quantidade inválido - Valor correto obtido atráves de calculo: Valor Total: {2} / Valor Unitário: {3} = Quantidade: {4}.</li><br><br>";

        /// <summary>
        /// Não empilha mais este modelo de nota que esta incompleto, utiliza para envios automatizados pela linha de comando.
        /// C=IsCienciaOperacaoAuto =1 Automatico;0 Manual
        /// </summary>
        protected const string ConstS084_Field_IsCienciaOperacaoAuto = "IsCienciaOperacaoAuto";

        /// <summary>
        /// Id do Codigo do Cabecalho CSC
        /// </summary>
        protected const string ConstS084_Field_IdCSC = "IdCSC";
        /// <summary>
        /// Codigo do Cabecalho CSC
        /// </summary>
        protected const string ConstS084_Field_CodigoCSC = "CodigoCSC";

        /// <summary>
        /// Indica se a nota é NF avulsa e o cliente quer informar o local de entrega
        /// EntregaAvulsa:0 Não;1 Sim;
        /// </summary>
        protected const string ConstS084_Field_IsEntregaLocal = "IsEntregaLocal";
        /// <summary>
        /// Indica se o sistema ao gerar a DANFE Auxiliar da NFCe deve mostrar na impressão os dados dos encerrantes da BOMBAS [ Contole de Abastecidmento de Combustiveis]!
        /// S=Show
        /// N=Not
        /// Null=0
        /// </summary>
        protected const string ConstS084_Field_IsShowEncerrantes = "IsShowEncerrantes";


        #region Campos de Configuracao DistribuicaoIntDFe
        /// <summary>
        /// Key names of the stored settings that hold the last and maximum NSU for the distribution
        /// of documents addressed to the company.
        /// </summary>
        protected const string ConstS084_Field_DestinadaUltimoNsu = "DestinadasUltimoNsu";
        protected const string ConstS084_Field_DestinadaMaximoNsu = "DestinadasMaximoNsu";

        /// <summary>
        /// Para garantir a compatibilidade com os processos registrados é criado o campo S84_CFeSIGN para campo de EVENTO LOG do LINX ou CIA SITEF que possui como chave de registro a regua de 50 digitos, registrando junto não apenas a CHAVE DE ACESSO, mas tambémo modelo, serie e numero da NFCe.
        /// </summary>
        public const string ConstS084_Field_CFeSign = "CFeSign";
        /// <summary>
        /// Key name of the stored setting that holds the SAT activation code.
        /// </summary>
        public const string ConstS084_Field_SatCodigoAtivacao = "SatCodigoAtivacao";

        /// <summary>
        /// Registrar o horario da ultima conculta realizada para verificar se passou há mais de 4 horas, para sempre que inicializar efetuar a consulta referente a situação das notas destinadas contra o CNPJ.
        /// </summary>
        protected const string ConstS084_Field_DataHoraConsutaDestinada = "DataHoraConsutaDestinada";
        #endregion



        /// <summary>
        /// Registrar o horario do USO INDEVIDO de outro aplicativo sendo utilizado o mesmo certificado, para com isso bloquear a sua utilização, caso isso ocorrer.
        /// </summary>
        protected const string ConstS084_Field_DataHoraUsoIndevido = "DataHoraUsoIndevido";


        #region declarations
        /// <summary>
        /// Rebuilt on every read, so it always shows the current company UF abbreviation in the
        /// connection-failure message.
        /// </summary>
        protected string IsContingenciaOffLineMsg => $"Falha na conexão com os servidores da SEFAZ - {GetUfEmpresa.C005_Sigla}!";

        /// <summary>
        /// Contingency state is kept apart for NF-e/NFC-e, MDF-e and CT-e, so one document family
        /// can go offline while the others keep sending normally.
        /// </summary>
        protected bool IsInContingenciaOffLine_NFe_NFCe { get; set; }
        protected bool IsInContingenciaOffLine_MDFe { get; set; }
        protected bool IsInContingenciaOffLine_CTe { get; set; }


        /// <summary>
        /// Static process-wide cache of resolved SEFAZ endpoints, filled by GetServiceData from
        /// either the remote lookup or the S050 table; every instance reads and adds to the same
        /// set.
        /// </summary>
        protected static HashSet<ServicoSefaz> ServicesData { get; set; } = new HashSet<ServicoSefaz>();
        /// <summary>
        /// A new array is created on each access, so callers cannot alter the shared list of status
        /// codes.
        /// </summary>
        protected int[] StatesValidate => new int[] { 100, 101, 110 };
        protected const int CONST_TimeSefaz = 30;
        protected const int CONST_VerifyData = 1;
        #endregion

        #region Procedures
        /// <summary>
        /// Writes SEFAZ availability or certificate-expiry state onto this machine's S043 service
        /// rows. Modelo "55" sets the NF-e availability flag, "65" sets the NFC-e one, and an empty
        /// modelo sets the expired-certificate flag. Any other modelo changes no field, although
        /// SaveChanges still runs. All exceptions are swallowed, so a failed status update never
        /// interrupts sending.
        /// </summary>
        protected void StatusPdvServiceDFe(string modelo = "", bool isState = false)
        {
            try
            {
                GetAssemblyExecution(enum_ServiceOrApp.Service_DFe); //Obter o Assembly usado na propria execução corrente!

                using (ContextModel context = GetContextModel())
                {
                    // The service row is identified by system name plus the service enum's
                    // description, and is filtered to the current machine name, so each
                    // workstation keeps its own status rows.
                    string nameSvc = $"{BaseController.StrNameSystem}.{enum_ServiceOrApp.Service_DFe.GetEnumDescription()}";
                    List<S043_Servicos> lista = context.S043_Servicos.Where(s => s.S043_Servico == nameSvc && s.S043_Estacao == Environment.MachineName).ToList();
                    if (lista.Any())
                    {
                        foreach (var item in lista)
                        {
                            switch (modelo)
                            {
                                case Modelo_55: item.S043_IsSefazNFeDisponivel = isState; break;
                                case Modelo_65: item.S043_IsSefazNFCeDisponivel = isState; break;
                                case "": item.S043_IsCertificadoVencido = isState; break;
                            }
                        }
                        context.SaveChanges();
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Repairs the request's access key in place for the rejection codes it knows, and returns
        /// true only for 561, 562, 539 and 613. For 217 and any other code it returns false, and
        /// the default branch stores "code - response" as the error message. Key positions used:
        /// 2–5 year/month, 34 emission type, 35–42 random code, 43 check digit.
        /// </summary>
        protected bool Check_CodigoStatus(int codigoStatus, string resposta, T008_Nfe_Solicitacoes t008)
        {
            // Characters 35–42 of the key are the random code. It is compared with the movement's
            // Codigo to decide which value to put back in case 562.
            long numVenda = long.Parse(t008.T008_ChaveAcesso.Substring(35, 8));
            DateTime dtEmiss; string chNFe = "chNFe";
            // The response tag searched for differs by document type: chCTe for CT-e, chMDFe for
            // MDF-e, otherwise chNFe.
            if (t008.T008_Modelo == Documento.CTe.GetAtt_Modelo()) chNFe = "chCTe";
            else if (t008.T008_Modelo == Documento.MDFe.GetAtt_Modelo()) chNFe = "chMDFe";

            switch (codigoStatus)
            {
                case 561:
                    {
                        // In offline contingency the emission-type digit at position 34 is reset
                        // to "1"; otherwise the year/month part of the key is rewritten.
                        if (t008.T008_IsContingenciaOffLine) t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(34, 1).Insert(34, "1");
                        else
                        {
                            dtEmiss = DateTime.Parse($"20{t008.T008_ChaveAcesso.Substring(2, 2)}/{t008.T008_ChaveAcesso.Substring(4, 2)}/01");
                            // The first attempt uses the current yyMM. Each later attempt moves
                            // one month before the month already in the key; for example, a key
                            // holding 2403 becomes 2402.
                            if (t008.T008_NumeroTentativas == 0) t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(2, 4).Insert(2, DateTime.Now.ToString("yyMM"));
                            else t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(2, 4).Insert(2, dtEmiss.AddMonths(-1).ToString("yyMM"));
                            t008.T008_NumeroTentativas++;
                        }
                        // Any change to the first 43 characters invalidates the check digit, so it
                        // is removed and recomputed from the remaining 43 characters.
                        t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(43, 1);
                        t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Insert(43, CalculatingDv(t008.T008_ChaveAcesso));
                        return true;
                    }
                case 562:
                    {
                        if (resposta.Contains(chNFe + ":"))
                        {
                            // Takes the text 6 characters after the start of the tag and keeps the
                            // first 44 characters as the key SEFAZ reports. It is adopted only
                            // when its first 34 characters (UF through number) match the current
                            // key.
                            string chave = resposta.Substring(resposta.IndexOf(chNFe + ":") + 6).Trim();
                            chave = chave.Substring(0, 44).Trim();
                            if (t008.T008_ChaveAcesso.Substring(0, 34) == chave.Substring(0, 34)) t008.T008_ChaveAcesso = chave;
                        }
                        else
                        {
                            // When the key already carries the movement's Codigo, the random code
                            // is swapped for CodigoAleatorio; otherwise Codigo itself is written,
                            // zero-padded to 8 digits (e.g. 1234 becomes 00001234). Either way the
                            // check digit is recomputed.
                            if (numVenda == t008.NotasFiscais_Movimentos.Codigo) t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(35, 8).Insert(35, t008.NotasFiscais_Movimentos.CodigoAleatorio);
                            else t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(35, 8).Insert(35, t008.NotasFiscais_Movimentos.Codigo.ToString("00000000"));
                            t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(43, 1);
                            t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Insert(43, CalculatingDv(t008.T008_ChaveAcesso));
                        }
                        return true;
                    }
                case 539:
                case 613:
                    {
                        if (resposta.Contains(chNFe + ":"))
                        {
                            // The key is taken directly from the response, after the tag or else
                            // after the first "[". If neither is present, the key is left
                            // unchanged but true is still returned.
                            t008.T008_ChaveAcesso = resposta.Substring(resposta.IndexOf(chNFe + ":") + 6).Trim();
                            t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Substring(0, 44).Trim();
                        }
                        else if (resposta.Contains("["))
                        {
                            t008.T008_ChaveAcesso = resposta.Substring(resposta.IndexOf("[") + 1).Trim();
                            t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Substring(0, 44).Trim();
                        }
                        return true;
                    }
                case 217:
                    // The emission month is rebuilt from key digits 2–5 as the first day of that
                    // month. Only when it is more than 3 months before now is the request marked
                    // "999-" and its key cleared.
                    dtEmiss = DateTime.Parse($"20{t008.T008_ChaveAcesso.Substring(2, 2)}/{t008.T008_ChaveAcesso.Substring(4, 2)}/01");
                    if (dtEmiss.DateDiff(DateTime.Now, DateIntervalEnum.Month) > 3)
                    {
                        t008.T008_MensagemErro = "999-" + (t008.T008_Modelo == Modelo_55 ? "NFe" : "NFCe") + ", não encontrado na base de dados da SEFAZ!";
                        t008.T008_ChaveAcesso = null;
                    }
                    break;
                default:
                    t008.T008_MensagemErro = $"{codigoStatus} - {resposta}";
                    break;
            }
            return false;
        }
        /// <summary>
        /// Returns the ANP product row for the code, reading the local S074 table first. On a miss,
        /// it fetches the data remotely, inserts a new row with illegal characters removed from the
        /// name and the lookup time recorded, and returns that entity. If the remote lookup also
        /// returns nothing, it throws a message that names the product to check.
        /// </summary>
        protected S074_ANP_Produtos GetDescricaoANP(string product, string codigoanp)
        {
            using (ContextModel context = GetContextModel())
            {
                S074_ANP_Produtos anp = context.S074_ANP_Produtos.FirstOrDefault(s => s.S074_ID == codigoanp);
                if (anp != null) return anp;
                else
                {
                    ANPProduto anpProd = RestHelper.TsGetResponseRedundacy<ANPProduto>($"getanpinfo/", codigoanp, BaseController.SrvTS);
                    if (anpProd != null)
                    {
                        var entity = context.S074_ANP_Produtos.Add(new S074_ANP_Produtos()
                        {
                            S074_ID = anpProd.Codigo,
                            S074_Nome = anpProd.Nome.RemoveIlegalChars(),
                            S074_UnidadeGrandeza = anpProd.UnidadeGrandeza,
                            S074_UnidadeMedida = anpProd.UnidadeMedida,
                            S074_pBio = anpProd.pBio,
                            S074_AdRemICMS = anpProd.AdRemICMS,
                            S074_DtUltConsultaWS = DateTime.Now,
                        });
                        context.SaveChanges();
                        return entity.Entity;
                    }
                    else throw (new Exception($"Não foi possível encontrar os dados para o código ANP: {codigoanp} - Verificar o produto {product} vinculado a este código!\n"));
                }
            }
        }
        /// <summary>
        /// Cada modelo de documento pode se emitido para uma UF[31] como Contingencia
        /// </summary>
        /// <param name="context"></param>
        /// <param name="T008"></param>
        /// <returns></returns>
        protected string Get_UfEmitente(ContextModel context, T008_Nfe_Solicitacoes T008)
        {
            // Chooses the UF or contingency service that the send must target. NFC-e in a UF that
            // allows offline contingency uses the company UF code. NF-e with contingency activated
            // uses "SVC-RS", and NF-e whose model is flagged IsScan uses "SVC-AN". Every other
            // case uses the company UF code.
            string ufEmitente = string.Empty;
            List<int> listCodigoRejeicoes = new List<int>();
            if (T008.T008_Modelo == Modelo_65 && GetUfEmpresa.C005_IsPermiteNFCeContingenciaOffLine)
            {
                // The model entity is reloaded from the database so that a recently edited list of
                // offline rejections is picked up instead of the tracked copy.
                context.Entry<Modelo_Notas_Fiscais>(T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais).Reload();
                if (!string.IsNullOrEmpty(T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.RejeicoesOffLine))
                {
                    // The list is semicolon-separated and entries that are not numeric are
                    // skipped; for example, "12;34;x" yields [12, 34]. The shared SefazHelper list
                    // is replaced only when the text is non-empty, so an empty list leaves the
                    // previous value in place.
                    string[] aListRej = T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.RejeicoesOffLine.Split(';');
                    foreach (string rej in aListRej)
                        if (rej.IsNumeric()) listCodigoRejeicoes.Add(int.Parse(rej));
                    SefazHelper.RejeicoesOffLine = listCodigoRejeicoes;
                }
                ufEmitente = $"{GetUfEmpresa.C005_ID}";
            }
            else if (T008.T008_Modelo == Modelo_55 && GetUfEmpresa.C005_ContigenciaNFAtivada) ufEmitente = "SVC-RS";
            else if (T008.T008_Modelo == Modelo_55 && T008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsScan) ufEmitente = "SVC-AN";
            else ufEmitente = $"{GetUfEmpresa.C005_ID}";
            return ufEmitente;
        }
        /// <summary>
        /// Resolves endpoint data for a service, model, UF and configured environment. It throws
        /// first if the model is not one of the given document types. Lookup order is: the static
        /// cache; then the remote service (without throwing), whose result is copied with UF set to
        /// the requested value, cached and mirrored into S050; then the S050 table alone. It throws
        /// when all three fail.
        /// </summary>
        protected ServicoSefaz GetServiceData(Documento[] documento, enum_DFe_ServicosSefaz servico, string modelo, string uf)
        {
            string szServico = servico.ToString();
            var aModel = documento.Select(a => a.GetAtt_Modelo()).ToList();
            if (!aModel.Contains(modelo)) throw (new Exception($"Modelo não identificado para o tipo de serviço!\n" +
                                                                $"  * Modelo do tipo de servico [{string.Join(",", aModel)}]" +
                                                                $"  * Modelo procurado [{modelo}]!\n\n" +
                                                                $"Contate o SUPORTE!"));
            // Model matching uses string Contains, so a cached entry whose Modelo lists several
            // models serves each of them.
            ServicoSefaz? service = ServicesData.FirstOrDefault(s => s.UF == uf && s.Modelo.Contains(modelo) && s.Servico == szServico && s.Ambiente == BaseController.SettingFileStatic.Config_Dfe_Ambiente);
            if (service == null)
            {
                service = RestHelper.TsGetResponseRedundacy<ServicoSefaz>($"getsefazservicedata", $"?uf={uf}&service={szServico}&model={modelo}&environment={BaseController.SettingFileStatic.Config_Dfe_Ambiente}", BaseController.SrvTS, isThrow: false);
                if (service != null)
                {
                    service = new ServicoSefaz()
                    {
                        Ambiente = service.Ambiente,
                        Modelo = service.Modelo,
                        Servico = service.Servico,
                        UF = uf,
                        url = service.url,
                        UrlChave = service.UrlChave,
                        Versao = service.Versao,
                        SoapAction = service.SoapAction,
                        TargetNS = service.TargetNS,
                        HasHeader = service.HasHeader,
                        BodyTagName = service.BodyTagName,

                    };
                    // The copy is cached before HandleServiceData persists it, so a failed
                    // database write still leaves the endpoint usable for the rest of the process.
                    ServicesData.Add(service);
                    HandleServiceData(service);
                }
                else
                {
                    using (ContextModel context = GetContextModel())
                    {
                        S050_ServicosSefaz serviceSefaz = context.S050_ServicosSefaz.FirstOrDefault(s => s.S050_Modelo.Contains(modelo) && s.S050_UF == uf && s.S050_Servico == szServico && s.S050_Ambiente == BaseController.SettingFileStatic.Config_Dfe_Ambiente);
                        if (serviceSefaz == null) throw (new Exception($"Ocorreu um erro ao tentar obter os dados do serviço {szServico} junto aos servidores da {BaseController.NameCompanyTS}! \n Contate o SUPORTE!\n\n"));
                        else
                        {
                            service = new ServicoSefaz()
                            {
                                Ambiente = serviceSefaz.S050_Ambiente,
                                Modelo = serviceSefaz.S050_Modelo,
                                Servico = serviceSefaz.S050_Servico,
                                UF = serviceSefaz.S050_UF,
                                url = serviceSefaz.S050_Url,
                                UrlChave = serviceSefaz.S050_UrlChave,
                                Versao = serviceSefaz.S050_VersaoLayout,
                                SoapAction = serviceSefaz.S050_SoapAction,
                                TargetNS = serviceSefaz.S050_TargetNS,
                                HasHeader = serviceSefaz.S050_HasHeader,
                                BodyTagName = serviceSefaz.S050_BodyTagName,
                            };
                            ServicesData.Add(service);
                        }
                    }
                }
            }
            return service;
        }
        /// <summary>
        /// Adjusts an offset such as "-03:00" by one hour when SEFAZ answers 703 or 704. The first
        /// three characters are parsed as whole hours: for 703, -3 + 1 gives "-02:00", and for 704,
        /// -3 - 1 gives "-04:00". Other codes leave the value unchanged.
        /// </summary>
        protected void TimeZoneAdjust_Sefaz(int cStat, ref string timeZone)
        {
            if (cStat == 703)
            {
                int zone = int.Parse(timeZone.Substring(0, 3)) + 1;
                timeZone = $"{zone:00}:00".ToString();
            }
            else if (cStat == 704)
            {
                int zone = int.Parse(timeZone.Substring(0, 3)) - 1;
                timeZone = $"{zone:00}:00".ToString();
            }
        }
        /// <summary>
        /// Decides whether the current retry must become offline contingency by throwing
        /// ContingenciaOffLineException after writing the sent XML to the DF-e event log. The
        /// checks run in order: the admin flag from attempt 2, the local C005 flag from attempt 2,
        /// any attempt above 3, then web-service contingency from attempt 2. With iTryAgain = 2 and
        /// no flags set nothing happens; with iTryAgain = 4 it always throws.
        /// </summary>
        protected void ValidateContingencia(ref int iTryAgain, bool IsContingenceFenteDex, bool IsContingenceWS, string modelo, string xmlSend, bool? IsContingenceLocal = null)
        {
            if (iTryAgain > 1 & IsContingenceFenteDex)
            {
                StringBuilder exc = new StringBuilder();
                exc.Append($"Contingencia forcada [ TECH ADMIN - {modelo}]!\n");
                exc.Append($"XML enviado:\n{xmlSend}\n\n");
                BaseController.EventLog_Write_DFe(exc.ToString(), String.Empty, enum_Notification.Error, xmlSend);
                throw (new ContingenciaOffLineException("Ativado pelos servidores FENTEDEX [ TECH ADMIN ]!"));
            }
            else if (iTryAgain > 1 && IsContingenceLocal.GetValueOrDefault())
            {
                StringBuilder exc = new StringBuilder();
                exc.Append($"Contingencia forcada [ SISTEMA C005 - {modelo}]!\n");
                exc.Append($"XML enviado:\n{xmlSend}\n\n");
                BaseController.EventLog_Write_DFe(exc.ToString(), String.Empty, enum_Notification.Error, xmlSend);
                throw (new ContingenciaOffLineException("Ativado pelo banco FENTEDEX [ SISTEMA C005 ]!"));
            }
            else if (iTryAgain > 3)
            {
                StringBuilder exc = new StringBuilder();
                exc.Append($"Erro ao enviar xml DF-e, a SEFAZ-{GetUfEmpresa.C005_Sigla} modelo [{modelo}] devolveu uma resposta VAZIA!\n");
                exc.Append($"XML enviado:\n{xmlSend}\n\n");
                BaseController.EventLog_Write_DFe(exc.ToString(), String.Empty, enum_Notification.Error, xmlSend);
                throw (new ContingenciaOffLineException($"Ativado contingencia após 3 tentativas!"));
            }
            else if (iTryAgain > 1 & IsContingenceWS)
            {
                StringBuilder exc = new StringBuilder();
                exc.Append($"Contingencia pelo WebService AUTOMATICA [{modelo}]!\n");
                exc.Append($"XML enviado:\n{xmlSend}\n\n");
                BaseController.EventLog_Write_DFe(exc.ToString(), String.Empty, enum_Notification.Error, xmlSend);
                throw (new ContingenciaOffLineException("Mantido após 1 tentativa por já se encontrar-se em contingencia!"));
            }
        }
        /// <summary>
        /// Records a failed attempt. An open transaction is rolled back first, ignoring rollback
        /// errors. Pending changes are optionally discarded so that only the attempt counter and
        /// the message are saved. The message is cut to 4000 characters before SaveChanges.
        /// </summary>
        protected void T008_SaveError(ContextModel context, T008_Nfe_Solicitacoes t008, string szMessage, Microsoft.EntityFrameworkCore.Storage.IDbContextTransaction transaction = null, bool IsDiscardContext = false)
        {
            if (transaction != null)
            {
                try
                {
                    transaction.Rollback();
                }
                catch { }
            }
            if (IsDiscardContext) context.DiscardChanges();
            // The attempt count increases on every recorded error, and Check_CodigoStatus relies
            // on this count to choose the month for rejection 561.
            t008.T008_NumeroTentativas += 1;
            t008.T008_MensagemErro = szMessage.Left(4000);
            context.SaveChanges();
        }
        /// <summary>
        /// Trata a exceção e grava a mensagem de exceção nos logs
        /// </summary>
        /// <param name="requisicao">Identificação do serviço chamado</param>
        /// <param name="generatedxml">XML enviado ao webservice</param>
        /// <param name="retorno">Retorno recebido do webservice</param>
        /// <param name="execao">Inforamão extra sobre do tipo de exceção</param>
        protected void TrataExcecaoRetorno(string requisicao, string generatedxml, string retorno, string execao, string threadExecution = "")
        {
            // Writes up to two log entries. The first is a warning with the service name, the
            // formatted response (when present) and the exception text. The second is an error
            // entry holding only the sent XML, written only when that XML is not empty.
            var exceptionText = new StringBuilder();
            exceptionText.Append($"Erro ao consumir serviço da SEFAZ\n\n");
            exceptionText.Append($"Identificação do Serviço:{requisicao}\n");
            if (retorno != null) exceptionText.Append($"Retorno do Web Service:\n{retorno.ToPrettyXml()}\n");
            exceptionText.Append($"Exceção gerada:\n" + execao);
            Utility_Events.SavePathLogs(exceptionText.ToString(), threadExecution, enum_ServiceOrApp.Service_DFe, enum_Notification.Warning, "TrataExcecaoRetorno");

            if (String.IsNullOrEmpty(generatedxml)) return;
            exceptionText.Clear();
            exceptionText.Append($"Erro ao consumir serviço da SEFAZ\n\n");
            exceptionText.Append($"Identificação do Serviço:{requisicao}\n");
            exceptionText.Append($"XML Enviado para o Web Service:\n{generatedxml.ToPrettyXml()}\n\n");
            Utility_Events.SavePathLogs(exceptionText.ToString(), threadExecution, enum_ServiceOrApp.Service_DFe, enum_Notification.Error, "TrataExcecaoRetorno");
        }
        /// <summary>
        /// Procedimento criado para tratar exeções referente ao CÓDIGO STATUS
        /// </summary>
        /// <param name="ex">Exception resposta</param>
        /// <param name="context">contexto</param>
        /// <param name="idNF">NFe usado</param>
        protected void TrataExcecaoRetornoCodigoStatus(NfRejectionException ex, ContextModel context, long idNF)
        {
            //Código	Motivo	Mensagem
            //865	Rejeição: Total da NF-e difere do somatório dos pagamentos recebidos informados em cobr/dup (NT 2019.001)
            if (ex.cStat == 865)
            {
                // Collects the sale ids behind the note's items. When none of them has a
                // credit-card movement, the more specific "no card payment" message is thrown;
                // otherwise the generic 865 message follows.
                List<int> idsVenda = context.NotasFiscais_Itens.Where(a => a.Codigo_NF == idNF).Select(a => a.Codigo_Venda).ToList();
                if (idsVenda != null && idsVenda.Any())
                {
                    if (!context.Movimentacoes_em_Cartoes_de_Credito.Where(a => a.Código_Venda != null && idsVenda.Contains(a.Código_Venda.Value)).Any())
                    {
                        throw new Exception("TP: Não existe meios de pagamento cartão para compor totalização da nota fiscal.", ex.InnerException);
                    }
                }
                throw new Exception("TP: Não foi possivel tratar a exceção 865 que reflete ao valor total da nf não bate com valor total de pagamentos.", ex.InnerException);
            }
            // Every path throws: codes other than 865 are rethrown as a plain Exception with the
            // same message and inner exception.
            throw new Exception(ex.Message, ex.InnerException);
        }


        /// <summary>
        /// Para gerar a hash referente a Nota Fiscal Eletronica para consumidor (NFCe)
        /// </summary>
        /// <param name="chaveAcesso">chave de acesso</param>
        /// <returns></returns>
        protected string Get_HashCSRT(string chaveAcesso)
        {
            // Builds the hash input from a fixed prefix plus the access key, computes a SHA-1
            // digest, renders it as uppercase hex without dashes, then decodes and returns the
            // result. Any failure becomes a single generic exception without the inner cause.
            try
            {
                string hash = string.Empty;
                hash = "Codigo do CSRT" + chaveAcesso;
                byte[] bytes = Encoding.Default.GetBytes(hash);
                SHA1CryptoServiceProvider cryto = new SHA1CryptoServiceProvider();
                hash = BitConverter.ToString(cryto.ComputeHash(bytes)).Replace("-", "");
                byte[] retBytes = Convert.FromBase64String(hash);
                hash = Encoding.UTF8.GetString(retBytes);
                return hash;
            }
            catch (Exception)
            {
                throw new Exception("Erro ao gerar o Hash do CSRT");
            }
        }
        /// <summary>
        /// Para geração da Chave de Acesso para NFCe com base no formato de posições empregado para 44 posições, dessa forma, deve ser utilizado as 43 posições para composição dos algarismos a ser aplicado a propria rotina do pacote técnico.
        /// As informações das 43 posições estão disponíveis no campo do formulario de Nota Fiscal Consumidor Eletronica do sistema ERP.
        /// </summary>
        /// <param name="dtEmissao">Data da Emissao</param>
        /// <param name="modNF">Modelo da Nota Fiscal</param>
        /// <param name="serieNF">Serie da Nota Fiscal</param>
        /// <param name="NumeroNF">Numero da Nota Fiscal</param>
        /// <param name="codigoNF">Numero Aleatorio 44Posicao[35~8]</param>
        /// <param name="IsContigenciaOff">Indica emissão em contingência off-line</param>
        /// <returns>Chave de Acesso 44Posicao[1-43(Colunm-Index)]</returns>
        protected string GetChaveAcesso(DateTime dtEmissao, string modNF, string serieNF, int NumeroNF, string codigoNF, bool IsContigenciaOff)
        {
            // Field widths add up to 43 digits (2+4+14+2+3+9+1+8) before the check digit. For
            // example, series "1" becomes "001" and number 123 becomes "000000123". int.Parse on
            // the series and on codigoNF throws when either is not numeric.
            StringBuilder chave = new StringBuilder();
            chave.Append(GetUfEmpresa.C005_ID);               //Código da UF [02] 
            chave.Append(dtEmissao.ToString("yyMM"));         //AA-MM [4] 
            chave.Append(GetEmpresa.CNPJ.RemoveIlegalChars());//CNPJ  [14] 
            chave.Append(modNF);                              //Modelo 65 ou 55[2]
            chave.Append(int.Parse(serieNF).ToString("000"));            //Serie NF [3] - Codigo ERP
            chave.Append(NumeroNF.ToString("000000000"));              //Numero da Nota [9]
            // Position 34 is the emission type: "9" in offline contingency, otherwise normal
            // emission ("1"), as the document itself is issued.
            chave.Append(IsContigenciaOff ? "9" : $"{(int)enum_TipoEmissao.Normal}");      //tpEmis [1]
            chave.Append(int.Parse(codigoNF).ToString("00000000"));           //Codigo Aleatorio DE caracteres 8 [35~8]
            // The check digit is computed over the 43 digits built so far and appended as the 44th
            // character.
            chave.Append(base.CalculatingDv(chave.ToString()));
            return chave.ToString();
        }
        /// <summary>
        /// Retorna um objeto contendo informacoes da chave de acesso
        /// </summary>
        /// <param name="chaveAcesso"> Chave acesso da NF-e </param>
        /// <returns></returns>
        protected objChaveAcesso GetChaveAcessoObjeto(string chaveAcesso)
        {
            // Splits a key into its fields by fixed position. It returns null for null, empty or
            // any length other than 44, so callers must check for null before use.
            if (string.IsNullOrEmpty(chaveAcesso)) return null;
            else if (chaveAcesso.Length != 44) return null;

            return new objChaveAcesso()
            {
                CodigoUF = chaveAcesso.Substring(0, 2),
                DataAA = chaveAcesso.Substring(2, 2),
                DataMM = chaveAcesso.Substring(4, 2),
                Cnpj = chaveAcesso.Substring(6, 14),
                Modelo = chaveAcesso.Substring(20, 2),
                Serie = chaveAcesso.Substring(22, 3),
                NumeroNF = chaveAcesso.Substring(25, 9),
                TipoEmissao = chaveAcesso.Substring(34, 1),
                CodigoNF = chaveAcesso.Substring(35, 8),
                CodigoDigitoVerificador = chaveAcesso.Substring(43, 1),
            };
        }

        /// <summary>
        /// Builds an 8-digit code from three parts. The first is 2 digits from month + day + the
        /// last two digits of the CPF/CNPJ; for example, March 15 with "…90" gives 108, kept as
        /// "08". The second is 3 digits from model + series + number; for example, 65 + 1 + 123
        /// gives "189". The third is 3 digits from the current clock fields. The loop repeats while
        /// the code equals the zero-padded note number or matches one of the listed repeated or
        /// sequential patterns.
        /// </summary>
        protected string GetCodigoAleatorioNF(DateTime dtEmissao, string cpfCnpj, int modNF, int serieNF, int NumeroNF)
        {
            string strCodigoAleatorioNF;
            string @strDia; string @strDataHora; string codNf;
            do
            {
                @strDia = (dtEmissao.Month + dtEmissao.Day + int.Parse(cpfCnpj.Right(2))).ToString("00").Right(2);
                strCodigoAleatorioNF = (modNF + serieNF + NumeroNF).ToString("000").Right(3);
                DateTime dtToday = DateTime.Now;
                // Because this part depends on the current time down to the millisecond, each pass
                // of the loop normally produces a different code.
                @strDataHora = ((long.Parse(dtToday.ToString("yy")) + dtToday.Day + dtToday.Month + dtToday.Hour + dtToday.Minute + dtToday.Second + dtToday.Millisecond).ToString("000")).Right(3);
                codNf = strDia + strCodigoAleatorioNF + @strDataHora;
            } while (codNf == NumeroNF.ToString("00000000") ||
                     (new string[]{
                                    "00000000","11111111","22222222","33333333","44444444",
                                    "55555555","66666666","77777777","88888888","99999999",
                                    "12345678","23456789","34567890","45678901","56789012",
                                    "67890123","78901234","89012345","90123456","01234567"
                            }).Contains(codNf));
            return codNf;
        }

        #region Metodos Corrigem
        /// <summary>
        /// Correção dos dados da solicitação antes do envio: CFOP para entrega local, modelo da nota e código aleatório
        /// </summary>
        /// <param name="context"></param>
        /// <param name="t008"></param>
        protected void CorrectData(ContextModel context, T008_Nfe_Solicitacoes t008, bool IsNFeOrNFCe = true)
        {
            // Runs only when the request has a movement. It optionally rewrites CFOPs for local
            // delivery, aligns the request model with the note model, and creates the random code
            // if missing. It then saves and reloads the request, so in-memory changes that were
            // not saved are replaced by database values.
            if (t008.NotasFiscais_Movimentos != null)
            {
                Empresa emp = context.Empresa.First();
                string[] cfopsPermMudar = new string[] { "5.929", "6.929" };

                if (IsNFeOrNFCe && !t008.NotasFiscais_Movimentos.IsNFAvulsa && GetSysConfig<bool>(ConstS084_Field_IsEntregaLocal, "1"))
                {
                    //Aplica se somente for NFe de venda, onde o cliente solicitou e oferece o recurso quando emite NFCe e esta nao e Avulsa [N/D]
                    List<int> IdsCVs = t008.NotasFiscais_Movimentos.NotasFiscais_Itens.Select(a => a.Codigo_Venda).ToList();
                    // Only sale movements whose CFOP starts with "6" are loaded, so items that
                    // already carry an in-state CFOP are never touched.
                    var movsVendas = context.Movimentacoes_em_Vendas.Where(a => IdsCVs.Contains(a.IdVenda.Value) && a.S010_ID.StartsWith("6")).ToList();
                    ///Localiza se tem algum cfop 5929 ou 6929 para efetuar o troca de 6929 para 5929
                    if (cfopsPermMudar.Contains(t008.NotasFiscais_Movimentos.S010_ID))
                    {
                        foreach (var item in movsVendas)
                        {
                            // For the 5.929/6.929 pair the change is a text swap, for example
                            // "6.929" becomes "5.929"; the header CFOP is swapped the same way
                            // when it starts with "6".
                            item.S010_ID = item.S010_ID.Replace("6.", "5.");
                        }
                        if (t008.NotasFiscais_Movimentos.S010_ID.StartsWith("6")) t008.NotasFiscais_Movimentos.S010_ID = t008.NotasFiscais_Movimentos.S010_ID.Replace("6.", "5.");
                    }
                    else
                    {
                        //Mudar CFOP de 6 para para 5 e agrupar a NOta Fiscal por CFOP com maior Qtde, Se a Nota Fiscal estiver iniciada com CFOP de saida
                        foreach (var item in movsVendas)
                        {
                            // Each item takes the in-state CFOP registered for its product and the
                            // request model. Items without such a registration keep their current
                            // CFOP.
                            var cfop = context.R001_ProdutosComercializados_CFOP.FirstOrDefault(a => a.IDProduto == item.IDProduto && a.R001_Modelo == t008.T008_Modelo && a.R001_IsDentroUF);
                            if (cfop != null) item.S010_ID = cfop.S010_ID;
                        }
                        if (t008.NotasFiscais_Movimentos.S010_ID.StartsWith("6"))
                        {
                            // The header CFOP becomes the most frequent CFOP among the loaded
                            // movements. For example, three "5.102" and one "5.405" give "5.102";
                            // on a tie the group met first wins.
                            var mostQtde = movsVendas
                                           .GroupBy(a => new { a.S010_ID })
                                           .Select(a => new { cfop = a.Key.S010_ID, qtde = a.Count() })
                                           .OrderByDescending(a => a.qtde).FirstOrDefault();
                            if (mostQtde != null) t008.NotasFiscais_Movimentos.S010_ID = mostQtde.cfop;
                        }
                    }
                }
                if (t008.T008_Modelo != t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo)
                {
                    t008.T008_Modelo = t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo;
                }
                // A random code is created only once per movement, so a code already used in an
                // issued key is never replaced here.
                if (t008.NotasFiscais_Movimentos.CodigoAleatorio == null)
                {
                    t008.NotasFiscais_Movimentos.CodigoAleatorio = GetCodigoAleatorioNF(t008.NotasFiscais_Movimentos.DataHora_Movimento.Value,
                        emp.CNPJ,
                        int.Parse(t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo),
                        int.Parse(t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Serie),
                        t008.NotasFiscais_Movimentos.Numero_Nota_Fiscal);
                }
                context.SaveChanges();
                context.Entry<T008_Nfe_Solicitacoes>(t008).Reload();
            }
        }
        /// <summary>
        /// After a SAT send, copies the taxes from the returned XML onto each sale movement,
        /// matching by item number. It then stores the ICMS total and the CFe number on the
        /// movement and writes that number onto receivables and sale movements. SaveChanges and the
        /// reload run even when the request has no movement.
        /// </summary>
        protected void CorrectData_Sat(ContextModel context, T008_Nfe_Solicitacoes t008, Sat_Root_Envio xmlSat)
        {
            if (t008.NotasFiscais_Movimentos != null)
            {
                List<int> Cvs = t008.NotasFiscais_Movimentos.NotasFiscais_Itens.Select(a => a.Codigo_Venda).ToList();
                List<Movimentacoes_em_Vendas> MovsVendas = context.Movimentacoes_em_Vendas.Where(a => Cvs.Contains(a.IdVenda.Value)).ToList();
                foreach (var movVendas in MovsVendas)
                {

                    Sat_H satProdXml = xmlSat.Sat.Produtos.FirstOrDefault(a => a.nItem == movVendas.Codigo_Item.Value.ToString());
                    if (satProdXml != null)
                    {
                        // Within COFINS and PIS, the first group present (Aliq, Qtde, NT, SN)
                        // wins. Values are written only when the XML field is non-empty, and NT
                        // groups set base and value to zero while taking the company rate.
                        movVendas.ValorTotalImpostos = satProdXml.Imposto.ValorTributos.ToDecimal();
                        if (satProdXml.Imposto.COFINS?.COFINSAliq != null)
                        {
                            movVendas.CST_COFINS = satProdXml.Imposto.COFINS.COFINSAliq.CST;
                            if (!string.IsNullOrEmpty(satProdXml.Imposto.COFINS.COFINSAliq.pCOFINS)) movVendas.Aliquota_COFINS = satProdXml.Imposto.COFINS.COFINSAliq.pCOFINS.ToDouble();
                            if (!string.IsNullOrEmpty(satProdXml.Imposto.COFINS.COFINSAliq.vBC)) movVendas.BaseDeCalculo_COFINS = satProdXml.Imposto.COFINS.COFINSAliq.vBC.ToDecimal();
                            if (!string.IsNullOrEmpty(satProdXml.Imposto.COFINS.COFINSAliq.vCOFINS)) movVendas.ValorCOFINS = satProdXml.Imposto.COFINS.COFINSAliq.vCOFINS.ToDecimal();
                        }
                        else if (satProdXml.Imposto.COFINS?.COFINSQtde != null)
                        {
                            movVendas.Aliquota_COFINS = satProdXml.Imposto.COFINS.COFINSQtde.vAliqProd.ToDouble();
                            movVendas.CST_COFINS = satProdXml.Imposto.COFINS.COFINSQtde.CST;
                            if (!string.IsNullOrEmpty(satProdXml.Imposto.COFINS.COFINSQtde.qBCProd)) movVendas.BaseDeCalculo_COFINS = satProdXml.Imposto.COFINS.COFINSQtde.qBCProd.ToDecimal();
                            if (!string.IsNullOrEmpty(satProdXml.Imposto.COFINS.COFINSQtde.vCOFINS)) movVendas.ValorCOFINS = satProdXml.Imposto.COFINS.COFINSQtde.vCOFINS.ToDecimal();
                        }
                        else if (satProdXml.Imposto.COFINS?.COFINSNT != null)
                        {
                            movVendas.Aliquota_COFINS = GetEmpresa.AliquotaCOFINS;
                            movVendas.CST_COFINS = satProdXml.Imposto.COFINS.COFINSNT.CST;
                            movVendas.BaseDeCalculo_COFINS = 0;
                            movVendas.ValorCOFINS = 0;
                        }
                        else if (satProdXml.Imposto.COFINS?.COFINSSN != null)
                            movVendas.CST_COFINS = satProdXml.Imposto.COFINS.COFINSSN.CST;

                        if (satProdXml.Imposto.PIS?.PISAliq != null)
                        {
                            movVendas.CST_PISCOFINS = satProdXml.Imposto.PIS.PISAliq.CST;
                            if (!string.IsNullOrEmpty(satProdXml.Imposto.PIS.PISAliq.pPIS)) movVendas.Aliquota_PIS = satProdXml.Imposto.PIS.PISAliq.pPIS.ToDouble();
                            if (!string.IsNullOrEmpty(satProdXml.Imposto.PIS.PISAliq.vBC)) movVendas.BaseDeCalculo_PIS = satProdXml.Imposto.PIS.PISAliq.vBC.ToDecimal();
                            if (!string.IsNullOrEmpty(satProdXml.Imposto.PIS.PISAliq.vPIS)) movVendas.ValorPIS = satProdXml.Imposto.PIS.PISAliq.vPIS.ToDecimal();
                        }
                        else if (satProdXml.Imposto.PIS?.PISQtde != null)
                        {
                            // For PISQtde the stored rate is the company PIS rate, not a rate read
                            // from the XML.
                            movVendas.Aliquota_PIS = GetEmpresa.AliquotaPIS;
                            movVendas.CST_PISCOFINS = satProdXml.Imposto.PIS.PISQtde.CST;
                            if (!string.IsNullOrEmpty(satProdXml.Imposto.PIS.PISQtde.qBCProd)) movVendas.BaseDeCalculo_PIS = satProdXml.Imposto.PIS.PISQtde.qBCProd.ToDecimal();
                            if (!string.IsNullOrEmpty(satProdXml.Imposto.PIS.PISQtde.vPIS)) movVendas.ValorPIS = satProdXml.Imposto.PIS.PISQtde.vPIS.ToDecimal();
                        }
                        else if (satProdXml.Imposto.PIS?.PISNT != null)
                        {
                            movVendas.Aliquota_PIS = GetEmpresa.AliquotaPIS;
                            movVendas.CST_PISCOFINS = satProdXml.Imposto.PIS.PISNT.CST;
                            movVendas.BaseDeCalculo_PIS = 0;
                            movVendas.ValorPIS = 0;
                        }
                        else if (satProdXml.Imposto.PIS?.PISSN != null)
                            movVendas.CST_PISCOFINS = satProdXml.Imposto.PIS.PISSN.CST;

                        //ICMS
                        if (satProdXml.Imposto.ICMS.ICMS00 != null)
                        {
                            movVendas.CST_ICMS = satProdXml.Imposto.ICMS.ICMS00.CST;
                            movVendas.TotalizadorParcial = "TT";
                            movVendas.BaseDeCalculo_ICMS = satProdXml.Produto.vItem.ToDecimal();
                            if (!string.IsNullOrEmpty(satProdXml.Imposto.ICMS.ICMS00.pICMS)) movVendas.Aliquota = satProdXml.Imposto.ICMS.ICMS00.pICMS.ToDouble();
                            if (!string.IsNullOrEmpty(satProdXml.Imposto.ICMS.ICMS00.vICMS)) movVendas.Valor_ICMS = satProdXml.Imposto.ICMS.ICMS00.vICMS.ToDecimal();
                        }
                        else if (satProdXml.Imposto.ICMS.ICMS40 != null)
                        {
                            movVendas.CST_ICMS = satProdXml.Imposto.ICMS.ICMS40.CST;
                            movVendas.TotalizadorParcial = "II";
                            movVendas.Aliquota = 0.0;
                        }
                        else
                        {
                            if (satProdXml.Imposto.ICMS.ICMSSN102 != null)
                            {
                                switch (satProdXml.Imposto.ICMS.ICMSSN102.CSOSN)
                                {
                                    case "103":
                                        movVendas.CST_ICMS = "20";
                                        movVendas.TotalizadorParcial = "TT";
                                        break;
                                    case "300":
                                        movVendas.CST_ICMS = "50";
                                        movVendas.TotalizadorParcial = "NN";
                                        break;
                                    case "400":
                                        movVendas.CST_ICMS = "51";
                                        movVendas.TotalizadorParcial = "NN";
                                        break;
                                    default:
                                        movVendas.CST_ICMS = "10";
                                        movVendas.TotalizadorParcial = "TT";
                                        break;
                                }
                            }
                            else if (satProdXml.Imposto.ICMS.ICMSSN900 != null)
                            {
                                movVendas.CST_ICMS = "90";
                                movVendas.TotalizadorParcial = "FF";
                                movVendas.BaseDeCalculo_ICMS = satProdXml.Produto.vItem.ToDecimal();
                                if (!string.IsNullOrEmpty(satProdXml.Imposto.ICMS.ICMSSN900.pICMS)) movVendas.Aliquota = satProdXml.Imposto.ICMS.ICMSSN900.pICMS.ToDouble();
                                if (!string.IsNullOrEmpty(satProdXml.Imposto.ICMS.ICMSSN900.vICMS)) movVendas.Valor_ICMS = satProdXml.Imposto.ICMS.ICMSSN900.vICMS.ToDecimal();
                            }
                        }
                    }
                }
                t008.NotasFiscais_Movimentos.ValorDoICMS = xmlSat.Sat.Total.ICMSTot.vICMS.ToDecimal();
                // int.Parse throws when the SAT response carries no numeric CFe number, which
                // aborts the method before anything is saved.
                t008.NotasFiscais_Movimentos.Numero_Nota_Fiscal = int.Parse(xmlSat.Sat.Identificacao.NumeroCFe);
                context.Contas_a_Receber.Where(a => Cvs.Contains(a.Código_Venda.Value)).ToList().ForEach(a => { a.Número_NF = t008.NotasFiscais_Movimentos.Numero_Nota_Fiscal; });
                context.Movimentacoes_em_Vendas.Where(a => Cvs.Contains(a.IdVenda.Value)).ToList().ForEach(a => { a.Numero_NF = t008.NotasFiscais_Movimentos.Numero_Nota_Fiscal; });
            }
            context.SaveChanges();
            context.Entry<T008_Nfe_Solicitacoes>(t008).Reload();
        }
        #endregion

        #region Consumo DistribuiçãoIntDFe
        /// <summary>
        /// Upserts endpoint data into S050, keyed by UF, exact model, service and environment. An
        /// existing row has only its URL, version, SOAP and body fields refreshed. All errors are
        /// swallowed because the in-memory cache already holds the endpoint.
        /// </summary>
        private void HandleServiceData(ServicoSefaz? data)
        {
            try
            {
                if (data != null)
                {
                    using (ContextModel context = GetContextModel())
                    {
                        S050_ServicosSefaz serviceSefaz = context.S050_ServicosSefaz.FirstOrDefault(s => s.S050_UF == data.UF && s.S050_Modelo == data.Modelo && s.S050_Servico == data.Servico && s.S050_Ambiente == data.Ambiente);
                        if (serviceSefaz == null)
                        {
                            context.S050_ServicosSefaz.Add(new S050_ServicosSefaz()
                            {
                                S050_Ambiente = data.Ambiente,
                                S050_Modelo = data.Modelo,
                                S050_Servico = data.Servico,
                                S050_UF = data.UF,
                                S050_Url = data.url,
                                S050_UrlChave = data.UrlChave,
                                S050_VersaoLayout = data.Versao,
                                S050_SoapAction = data.SoapAction,
                                S050_TargetNS = data.TargetNS,
                                S050_HasHeader = data.HasHeader,
                                S050_BodyTagName = data.BodyTagName,

                            });
                        }
                        else
                        {
                            serviceSefaz.S050_Url = data.url;
                            serviceSefaz.S050_UrlChave = data.UrlChave;
                            serviceSefaz.S050_VersaoLayout = data.Versao;
                            serviceSefaz.S050_SoapAction = data.SoapAction;
                            serviceSefaz.S050_TargetNS = data.TargetNS;
                            serviceSefaz.S050_HasHeader = data.HasHeader;
                            serviceSefaz.S050_BodyTagName = data.BodyTagName;
                        }
                        context.SaveChanges();
                    }
                }
            }
            catch { }
        }
        #endregion
        #endregion
    }
}
