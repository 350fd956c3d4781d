/*
 * Runs a background worker for fiscal-document requests stored in T008_Nfe_Solicitacoes, and
 * defines the exception types and data holders used around it. The constructor records whether the
 * instance serves SAT only, validates the client certificate and resets shared static state.
 * StartTask then fires DoWork every 100 ms. Each tick first runs WorkGeneral, which uses
 * timestamps in MaintenceDateControl to space out database cleanup and the per-model Outros
 * routines. It then takes the single newest eligible request and routes it by model to a handler's
 * Autorizacao or Eventos method, recording failures on the request row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.DataContract;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Model;
using FenteDex.Framework.Model.Functions;

namespace FenteDex.Services.Dfe.Communication
{
    /// <summary>
    /// The prop_IsSat flag chosen at construction splits the work: a SAT instance handles only the
    /// SAT model, and any other instance handles the remaining models.
    /// </summary>
    public class Manager : ServiceController
    {
        /// <summary>
        /// Integer keys for MaintenceDateControl. DoWorkGeneral_Initialize has no starting entry;
        /// SetMaintenanceBD adds it after its first run.
        /// </summary>
        private enum DateTimeMaintenance
        {
            DoWorkAuth = 0,
            DoWorkEvent = 1,
            DoWorkState = 2,
            DoWorkGeneral_SrvDate = 3,
            DoWorkGeneral_Initialize = 4,
            DoWorkGeneral_ReprocessRequest = 5,
            DoWorkGeneral_UploadData = 6,
        }

        private const int CONST_TimeAuth                      = 1;
        private const int CONST_TimeEvent                     = 1;
        private const int CONST_TimeState                     = 1;
        private const int CONST_TimeGeneral                   = 1;
        /// <summary>
        /// Minutes between database cleanups done by SetMaintenanceBD.
        /// </summary>
        private const int CONST_TimeGeneralReprocessRequests  = 90;
        private const int CONST_TimeGeneralUlpoadData         = 180;

        private Dictionary<int, DateTime> _MaintenceDateControl;
        /// <summary>
        /// Lazily built, so the getter never returns null. The starting times are chosen relative
        /// to the thresholds. The ReprocessRequest entry is AddMinutes(-90+5), which is 85 minutes
        /// before first access and 5 short of CONST_TimeGeneralReprocessRequests. SrvDate is set 1
        /// minute back, meeting the 1-minute CONST_TimeGeneral threshold at once.
        /// </summary>
        private Dictionary<int, DateTime> MaintenceDateControl
        {
            get
            {
                if (_MaintenceDateControl == null)
                {
                    _MaintenceDateControl = new Dictionary<int, DateTime>
                    {
                        { (int)DateTimeMaintenance.DoWorkAuth, DateTime.Now.AddSeconds(1) },
                        { (int)DateTimeMaintenance.DoWorkEvent, DateTime.Now.AddSeconds(1) },
                        { (int)DateTimeMaintenance.DoWorkState, DateTime.Now.AddSeconds(1) },
                        { (int)DateTimeMaintenance.DoWorkGeneral_SrvDate, DateTime.Now.AddMinutes(-1) },
                        { (int)DateTimeMaintenance.DoWorkGeneral_ReprocessRequest, DateTime.Now.AddMinutes(-CONST_TimeGeneralReprocessRequests+5) },
                        { (int)DateTimeMaintenance.DoWorkGeneral_UploadData, DateTime.Now.AddMinutes(CONST_TimeGeneralUlpoadData) }
                    };
                }
                return _MaintenceDateControl;
            }
            set { _MaintenceDateControl = value; }
        }

        /// <summary>
        /// Set once in the constructor before Initialize. It selects the model list and the
        /// error-retry filter in DoWork.
        /// </summary>
        private bool prop_IsSat { get; set; }

        /// <summary>
        /// Request types that DoWork sends to the handler's Autorizacao method. Each of these
        /// category properties builds a new array on every read.
        /// </summary>
        private int[] Autorizacao_Enums
        {
            get { return new int[] { (int)ServiceWork.Enum_Services.Autorizacao, (int)ServiceWork.Enum_Services.Sat_Autorizacao }; }
        }
        /// <summary>
        /// Request types that DoWork sends to Eventos. SetMaintenanceBD clears their error messages
        /// so they become eligible again.
        /// </summary>
        private int[] EventosDoc_Enums
        {
            get { return new int[] {
                                    (int)ServiceWork.Enum_Services.Eventos,
                                    (int)ServiceWork.Enum_Services.Cce,
                                    (int)ServiceWork.Enum_Services.EventoMdfe,
                                    (int)ServiceWork.Enum_Services.ManifestacaoDest,
                                    (int)ServiceWork.Enum_Services.EventosMdfe_EncerramentoOffLine,
                                    (int)ServiceWork.Enum_Services.Evento_ComprovanteEntrega,
                                    (int)ServiceWork.Enum_Services.CancelarComprovanteDeEntrega,
                                    (int)ServiceWork.Enum_Services.EPEC,
                                    (int)ServiceWork.Enum_Services.VistoriaSuframa
            }; }
        }
        /// <summary>
        /// Also routed to Eventos by DoWork, but SetMaintenanceBD deletes these rows once they are
        /// 30 minutes old instead of clearing their errors.
        /// </summary>
        private int[] EventosDirecionament_Enums {
            get { return new int[] {
                                    (int)ServiceWork.Enum_Services.Inutilizacao,
                                    (int)ServiceWork.Enum_Services.ConsReciDoc,
                                    (int)ServiceWork.Enum_Services.ConsultaProtocolo,
                                    (int)ServiceWork.Enum_Services.ConsultaCancelamento,
                                    (int)ServiceWork.Enum_Services.Sat_Cancelar,
                                    (int)ServiceWork.Enum_Services.StatusPDV
            }; }
        }
        /// <summary>
        /// DoWork never selects these types. Their rows are only deleted by SetMaintenanceBD after
        /// 30 minutes.
        /// </summary>
        private int[] EventosGerenciadosPorApps_Enums {
            get { return new int[] {
                                    (int)ServiceWork.Enum_Services.ConsultaCadastro,
                                    (int)ServiceWork.Enum_Services.ConsultaDestinadas,
                                    (int)ServiceWork.Enum_Services.ConsultaCsc
            }; }
        }
        /// <summary>
        /// Listed only so the 6-hour catch-all deletion in SetMaintenanceBD skips StatusServico. A
        /// separate rule deletes it after 24 hours.
        /// </summary>
        private int[] EventosGerenciadosPorAppOuServico_Enums {
            get { return new int[] { (int)ServiceWork.Enum_Services.StatusServico }; }
        }
        
        /// <summary>
        /// A new list is built on each read. It is used both as the DoWork query filter and to
        /// decide which Outros routines run.
        /// </summary>
        public List<string> ModelosExecutadoPeloManager
        {
            get
            {
                if (prop_IsSat)
                    return new List<string>
                        {
                            Documento.Sat.GetAtt_Modelo()
                        };

                return new List<string>
                        {
                            Documento.Cte.GetAtt_Modelo(),
                            Documento.CteOS.GetAtt_Modelo(),
                            Documento.Nfe.GetAtt_Modelo(),
                            Documento.Nfce.GetAtt_Modelo(),
                            Documento.Mdfe.GetAtt_Modelo()
                        };
            }
        }

        private List<int> _IdsSortReprocessT008;
        /// <summary>
        /// A setter given null is undone by the next get, which creates a fresh empty list.
        /// </summary>
        public  List<int> IdsSortReprocessT008
        {
            get
            {
                if (_IdsSortReprocessT008 == null)
                {
                    _IdsSortReprocessT008 = new List<int>();
                }
                return _IdsSortReprocessT008; 
            }
            set
            {
                _IdsSortReprocessT008 = value;
            }
        }


        public string EnderecoWS
        {
            get
            {
                // The split runs in debug as well, so the setting is read even when the fixed
                // debug address is used.
                string[] enderecos = SettingFileStatic.Config_Dfe_UrlServices.Split(';');
                string endereco;
                if (IsDebug)
                {
                    endereco = @"http://debughost.example/identfidrest/Service.svc";
                }
                else
                {
                    endereco = enderecos[0].Replace(@"tsusrest/Service.svc/", string.Empty) + @"identfidrest/Service.svc";
                }
                return endereco;
            }
        }

        private System.Threading.Timer _timer;
        

        /// <summary>
        /// Any failure is logged, then rethrown as a plain Exception that carries only the message,
        /// so the caller never sees the CertificateException type.
        /// </summary>
        public Manager(bool IsSat)
        {
            // Must come before Initialize and anything else that reads
            // ModelosExecutadoPeloManager.
            prop_IsSat = IsSat;
            Initialize(enum_ServiceOrApp.Service);
            try
            {
                StatusPdvServiceDFe();

                Utility_Events.SavePathLogs("Validando o certificado do cliente...", eServicoOuApp: enum_ServiceOrApp.Service);
                StringBuilder Erro;
                // Erro is filled by ValidateCertificate; its text becomes the exception message.
                if (!Certificates.ValidateCertificate(this.Certificado, SettingFileStatic.Config_Dfe_PinCertificadoA3, out Erro))
                    throw new CertificateException(Erro.ToString());
                Utility_Events.SavePathLogs("Certificado validado com sucesso!", eServicoOuApp: enum_ServiceOrApp.Service);

                // These are static members, so every instance sharing the process sees this reset
                // of the offline rejection list.
                BaseController.mailCertificateExpiration = true;
                Helpers.SefazHelper.RejeicoesOffLine = new List<int>();
            }
            catch (CertificateException ex)
            {
                Utility_Events.SavePathLogs(ex.FullMessage(), eServicoOuApp: enum_ServiceOrApp.Service, eNotification: enum_Notification.Error);
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(ex.FullMessage(), eServicoOuApp: enum_ServiceOrApp.Service, eNotification: enum_Notification.Error);
                throw new Exception(ex.Message);
            }
        }

        public void StartTask()
        {
            // Zero due time makes the first callback run immediately. Ticks then fire every 100 ms
            // whether or not the previous one has finished, and DoWork's lock absorbs the overlap.
            this._timer = new Timer(DoWork, null, TimeSpan.FromSeconds(0), TimeSpan.FromMilliseconds(100));
        }

        public void StopTask()
        {
            if (this._timer != null)
            {
                this._timer.Dispose();
                this._timer = null;
            }
        }
        
        private readonly object _locker = new object();
        /// <summary>
        /// Runs on timer threads and handles at most one request per tick. Every exception is
        /// swallowed so the timer keeps firing.
        /// </summary>
        private void DoWork(object stateObj)
        {
            // A non-blocking lock: a tick that arrives while another is running returns at once
            // instead of queuing behind it.
            if (!Monitor.TryEnter(_locker))
                return;

            try
            {
                Service_SetServiceInfoDB(enum_ServiceOrApp.Service);

                // Maintenance and Outros run before the pick, so a request whose error was just
                // cleared can be taken in this same tick.
                WorkGeneral();

                using (ContextModel context = GetContextModel())
                {
                    // Loads every request of the handled models and of the routed types, newest
                    // first. The narrowing to one row happens in memory below.
                    List<Framework.InfraStandard.Model.T008_Nfe_Solicitacoes> listT8 = context.T008_Nfe_Solicitacoes
                                                                                                        .Where(s => ModelosExecutadoPeloManager.Contains(s.T008_Modelo) &&
                                                                                                                (Autorizacao_Enums.Union(EventosDoc_Enums).Union(EventosDirecionament_Enums)).Contains(s.T008_Tipo))
                                                                                                        .OrderByDescending(a => a.T008_DataHora)
                                                                                                        .ToList();
                    // Rows with an error message are skipped. A SAT instance also retries an
                    // errored row while its attempt count is 1 or less, e.g. 1 is kept and 2 is
                    // skipped. Take(1) leaves only the newest candidate.
                    if (prop_IsSat)
                        listT8 = listT8.Where(s => string.IsNullOrEmpty(s.T008_MensagemErro) ||
                                                    !(s.T008_NumeroTentativas > 1))
                                       .OrderByDescending(a => a.T008_DataHora)
                                       .Take(1)
                                       .ToList();
                    else
                        listT8 = listT8.Where(s => string.IsNullOrEmpty(s.T008_MensagemErro))
                                       .OrderByDescending(a => a.T008_DataHora)
                                       .Take(1)
                                       .ToList();

                    foreach (var item in listT8)
                    {
                        //Se o item puxado do t008 foi reprocessado em outra thread, recarregar o mesmo
                        context.Entry<Framework.InfraStandard.Model.T008_Nfe_Solicitacoes>(item).Reload();
                        // The service info is refreshed again here, after the reload and before
                        // the handler starts.
                        Service_SetServiceInfoDB(enum_ServiceOrApp.Service);

                        // An unrecognised model yields null, and the row gets an error message.
                        // That makes it ineligible for DoWork until SetMaintenanceBD clears it.
                        var DocAuxiliar = GetDocumentoAuxiliar(context, item.T008_Modelo);

                        if (DocAuxiliar != null)
                        {
                            try
                            {
                                if (Autorizacao_Enums.Contains(item.T008_Tipo))
                                    DocAuxiliar.Autorizacao(context, item);

                                // Event types from both sets go to the same Eventos method.
                                if ((EventosDoc_Enums.Union(EventosDirecionament_Enums)).Contains(item.T008_Tipo))
                                    DocAuxiliar.Eventos(context, item);
                            }
                            catch (Exception ex)
                            {
                                BaseController.EventLog_Write_DFe(ex.FullMessage() + "\n\nStack:\n" + ex.StackTrace, "MANAGER", enum_Notification.Error, null);
                                // Storing the message excludes the row from later picks, which
                                // only take rows without an error. It becomes retryable again
                                // after the cleanup in SetMaintenanceBD.
                                T008_SaveError(context, item, ex.Message);
                            }
                        }
                        else
                            T008_SaveError(context, item, "Documento Não Identificado!");
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Runs only when TryEnter succeeded, because the early return sits outside the
                // try.
                Monitor.Exit(_locker);
            }
        }

        /// <summary>
        /// Returns null for an unknown model or when the handler cannot be built, and DoWork then
        /// stores an error message on the request.
        /// </summary>
        private IService GetDocumentoAuxiliar(ContextModel context, string sModelo)
        {
            try
            {
                // Maps model codes to handlers: 55 NF-e and 65 NFC-e share one handler class with
                // a different Documento, 57 goes to the CT-e handler, 58 to the MDF-e handler and
                // 59 to the SAT handler.
                switch (sModelo)
                {
                    case"55":
                        return new INfe_Nfce(context, Documento.Nfe, INfe_Nfce.Version.v400);
                    case "57":
                        return new ICte(context, Documento.Cte, ICte.Version.v400);
                    case "58":
                        return new IMdfe(context);
                    case "59":
                        return new ISat(context);
                    case "65":
                        return new INfe_Nfce(context, Documento.Nfce, INfe_Nfce.Version.v400);
                    default:
                        // Thrown only to reach the catch below, which turns it into a null result.
                        throw new InvalidCastException("Documento Não Identificado!");
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Runs the handler's Outros routine for one model. Both a missing handler and any
        /// exception are ignored silently.
        /// </summary>
        private void DoWork_ExecuteOthersFunctions(Documento documento, ContextModel context)
        {
            try
            {
                var DocAuxiliar = GetDocumentoAuxiliar(context, documento.GetAtt_Modelo());
                if (DocAuxiliar != null) { DocAuxiliar.Outros(context); }
            }
            catch { }
        }
        
        /// <summary>
        /// Two independent timed jobs. Database maintenance is gated by the 90-minute threshold and
        /// the Outros routines by the 1-minute one. Exceptions are written to the console only.
        /// </summary>
        private void WorkGeneral()
        {
            try
            {
                // SetMaintenanceBD also resets this same timestamp itself; the reset that follows
                // repeats it.
                if (BaseController.GetDateControl((int)DateTimeMaintenance.DoWorkGeneral_ReprocessRequest, DateIntervalEnum.Minute, MaintenceDateControl) >= CONST_TimeGeneralReprocessRequests)
                {
                    SetMaintenanceBD(GetContextModel());
                    BaseController.SetDateControl((int)DateTimeMaintenance.DoWorkGeneral_ReprocessRequest, MaintenceDateControl);
                }

                // For a non-SAT instance, each Outros routine runs only if its model appears in
                // Modelo_Notas_Fiscais.
                if (BaseController.GetDateControl((int)DateTimeMaintenance.DoWorkGeneral_SrvDate, DateIntervalEnum.Minute, MaintenceDateControl) >= CONST_TimeGeneral)
                {
                    using (var context = GetContextModel())
                    {
                        if (prop_IsSat)
                            DoWork_ExecuteOthersFunctions(Documento.Sat, context);
                        else
                        {
                            if (context.Modelo_Notas_Fiscais.Any(a => a.Modelo == Documento.Cte.GetAtt_Modelo()))
                                DoWork_ExecuteOthersFunctions(Documento.Cte, context);

                            if (context.Modelo_Notas_Fiscais.Any(a => a.Modelo == Documento.Mdfe.GetAtt_Modelo()))
                                DoWork_ExecuteOthersFunctions(Documento.Mdfe, context);

                            // Either NF-e or NFC-e being configured triggers a single run through
                            // the Nfe document, which resolves to the model-55 handler.
                            if (context.Modelo_Notas_Fiscais.Any(a => a.Modelo == Documento.Nfe.GetAtt_Modelo() || a.Modelo == Documento.Nfce.GetAtt_Modelo()))
                                DoWork_ExecuteOthersFunctions(Documento.Nfe, context);
                        }
                    }
                    BaseController.SetDateControl((int)DateTimeMaintenance.DoWorkGeneral_SrvDate, MaintenceDateControl);
                }
            }
            catch (Exception ex)
            {
                Console.Write(ex);
            }
        }

        #region Métodos
        
        /// <summary>
        /// Cleans up T008 and T039 requests by age and type, saves once, and on its first run per
        /// instance clears every stored error. Any exception is written to the console and the
        /// remaining steps are skipped.
        /// </summary>
        private void SetMaintenanceBD(ContextModel context)
        {
            try
            {
                // Ages are measured against the database clock so that they do not depend on this
                // machine's time. The EPEC/VistoriaSuframa/StatusServico step below is the one
                // that uses DateTime.Now instead.
                DateTime dateClear = context.GetDateTimeDataBase();

                //Retira Msg de Erro se tiver menos de 30 dias
                context.T008_Nfe_Solicitacoes
                            .Where(s => !string.IsNullOrEmpty(s.T008_MensagemErro) &&
                                        EFCoreFunctions.SqlDateDiff("HOUR", s.T008_DataHora, dateClear) <= 720 &&
                                        (Autorizacao_Enums.Union(EventosDoc_Enums)).Contains(s.T008_Tipo))
                            .ToList()
                            .ForEach(f =>
                            {
                                // Clearing the message makes the row eligible for DoWork again.
                                // Rows older than 720 hours (30 days) keep their error.
                                f.T008_MensagemErro = null;
                            });

                // Direction and app-managed requests are deleted 30 minutes after their timestamp.
                context.T008_Nfe_Solicitacoes
                            .Where(s =>
                                        EFCoreFunctions.SqlDateDiff("MINUTE", s.T008_DataHora, dateClear) >= 30 &&
                                        (EventosDirecionament_Enums.Union(EventosGerenciadosPorApps_Enums)).Contains(s.T008_Tipo))
                            .ToList()
                            .ForEach(f =>
                            {
                                context.T008_Nfe_Solicitacoes.Remove(f);
                            });


                // EPEC and VistoriaSuframa also belong to EventosDoc_Enums, so once they are over
                // 24 hours old they are deleted rather than retried.
                context.T008_Nfe_Solicitacoes
                            .Where(s =>
                                        EFCoreFunctions.SqlDateDiff("HOUR", s.T008_DataHora, DateTime.Now) > 24 &&
                                        (new List<int>
                                            {
                                                (int)ServiceWork.Enum_Services.EPEC,
                                                (int)ServiceWork.Enum_Services.VistoriaSuframa,
                                                (int)ServiceWork.Enum_Services.StatusServico
                                            }).Contains(s.T008_Tipo)
                                   )
                            .ToList()
                            .ForEach(f =>
                            {
                                context.T008_Nfe_Solicitacoes.Remove(f);
                            });

                // A catch-all that deletes, after 6 hours, any request whose type is in none of
                // the five category sets.
                context.T008_Nfe_Solicitacoes
                            .Where(s =>
                                        EFCoreFunctions.SqlDateDiff("HOUR", s.T008_DataHora, dateClear) >= 6 &&
                                        !(Autorizacao_Enums.Union(EventosDoc_Enums)
                                            .Union(EventosDirecionament_Enums)
                                            .Union(EventosGerenciadosPorApps_Enums)
                                            .Union(EventosGerenciadosPorAppOuServico_Enums)).Contains(s.T008_Tipo)
                                   )
                            .ToList()
                            .ForEach(f =>
                            {
                                context.T008_Nfe_Solicitacoes.Remove(f);
                            });

                // T039 general requests: Inutilizacao and ManifestacaoDest are dropped after 2
                // hours.
                context.T039_SolicitacoesGerais
                            .Where(s =>
                                        EFCoreFunctions.SqlDateDiff("HOUR", s.T039_DataHora, dateClear) >= 2 &&
                                        (new List<int>
                                            {
                                                (int)ServiceWork.Enum_Services.Inutilizacao,
                                                (int)ServiceWork.Enum_Services.ManifestacaoDest
                                            }).Contains(s.T039_Tipo)
                                   )
                            .ToList()
                            .ForEach(f =>
                            {
                                context.T039_SolicitacoesGerais.Remove(f);
                            });

                // These T039 types are dropped after 24 hours.
                context.T039_SolicitacoesGerais
                            .Where(s =>
                                        EFCoreFunctions.SqlDateDiff("HOUR", s.T039_DataHora, dateClear) >= 24 &&
                                        (new List<int>
                                            {
                                                (int)ServiceWork.Enum_Services.Cce,
                                                (int)ServiceWork.Enum_Services.EventoMdfe,
                                                (int)ServiceWork.Enum_Services.ConsultaCadastro,
                                                (int)ServiceWork.Enum_Services.VistoriaSuframa,
                                                (int)ServiceWork.Enum_Services.Sat_Cancelar
                                            }).Contains(s.T039_Tipo)
                                       )
                            .ToList()
                            .ForEach(f =>
                            {
                                context.T039_SolicitacoesGerais.Remove(f);
                            });


                // Sets the ReprocessRequest timestamp before saving, so the timer is also advanced
                // by a run that throws during SaveChanges.
                BaseController.SetDateControl((int)DateTimeMaintenance.DoWorkGeneral_ReprocessRequest, MaintenceDateControl);
                // All removals and cleared messages above are written in this single save.
                context.SaveChanges();

                // The Initialize key is absent until the first successful pass reaches this point.
                // Errors on authorisation and event requests are then cleared regardless of age,
                // and the key is added so this runs once per dictionary lifetime.
                if (!MaintenceDateControl.Any(a => a.Key == (int)DateTimeMaintenance.DoWorkGeneral_Initialize))
                {
                    context.T008_Nfe_Solicitacoes
                            .Where(s => !string.IsNullOrEmpty(s.T008_MensagemErro) &&
                                        (Autorizacao_Enums.Union(EventosDoc_Enums)).Contains(s.T008_Tipo))
                            .ToList()
                            .ForEach(f =>
                            {
                                f.T008_MensagemErro = null;
                            });

                    // The guard above keeps Add from throwing on a duplicate key.
                    MaintenceDateControl.Add((int)DateTimeMaintenance.DoWorkGeneral_Initialize, DateTime.Now);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Console.Write(ex);
            }
        }
        #endregion
    }

    #region Exceptions
    /// <summary>
    /// Carries the returned XML in XmlRetorno; the exception message is left at its default. The
    /// serialization constructor restores no state.
    /// </summary>
    public class UsoDenegadoException : Exception
    {
        public string XmlRetorno { get; set; }

        public UsoDenegadoException(string xmlreturn)
        {
            XmlRetorno = xmlreturn;
        }

        /// <summary>
        /// Calls the base parameterless constructor, so XmlRetorno stays null on this path.
        /// </summary>
        protected UsoDenegadoException(SerializationInfo info, StreamingContext context)
        {

        }
    }

    /// <summary>
    /// Has no members of its own and is told apart by type only.
    /// </summary>
    public class DfeEmptyReturnMessage : Exception
    {

    }

    /// <summary>
    /// Has no message or data of its own; catchers react to its type.
    /// </summary>
    public class TryAgainException : Exception
    {
        public TryAgainException()
        {

        }

        protected TryAgainException(SerializationInfo info, StreamingContext context)
        {

        }
    }

    /// <summary>
    /// The message is built from the token id given.
    /// </summary>
    public class InvalideNFCe_TokenID : Exception
    {
        /// <summary>
        /// {0} receives the token id passed to the constructor.
        /// </summary>
        const string ErrorMessage = "O número identificador do CSC({0}) informado nos parâmetros do TSNS é inválido. Contate o Suporte!";
        public InvalideNFCe_TokenID(string tokenid) : base(string.Format(ErrorMessage, tokenid))
        {

        }

        protected InvalideNFCe_TokenID(SerializationInfo info, StreamingContext context)
        {

        }
    }

    /// <summary>
    /// Passes its message to the base; the serialization constructor does not restore it.
    /// </summary>
    public class InvalidDataCanRemoveException : Exception
    {
        public InvalidDataCanRemoveException(string message) : base(message)
        {

        }

        protected InvalidDataCanRemoveException(SerializationInfo info, StreamingContext context)
        {

        }
    }

    #endregion

    /// <summary>
    /// Holds the parts of a fiscal document access key as separate strings. Nothing here parses,
    /// pads or validates them.
    /// </summary>
    public class objChaveAcesso
    {
        public string CodigoUF { get; set; }
        public string DataAA { get; set; }
        public string DataMM { get; set; }
        public string Cnpj { get; set; }
        public string Modelo { get; set; }
        public string Serie { get; set; }
        public string NumeroNF { get; set; }
        public string TipoEmissao { get; set; }
        public string CodigoNF { get; set; }
        public string CodigoDigitoVerificador { get; set; }
    }

    /// <summary>
    /// Groups the request row, service data and one slot for each XML kind. Nothing here fills
    /// them, so any of them can be null.
    /// </summary>
    public class ParametersMakeXml
    {
        public Framework.InfraStandard.Model.T008_Nfe_Solicitacoes T008 { get; set; }
        public ServicoSefaz ServiceData { get; set; }
        public DadosCsc DadosCscNFce { get; set; }
        public NFeNFCe_AutorizacaoXml NFeNFCe_Fiscal { get; set; }
        public Sat_AutorizacaoXml Sat_Fiscal { get; set; }
        public CTe_AutorizacaoXml CTe_Fiscal { get; set; }
        public MDFe_AutorizacaoXml MDFe_Fiscal { get; set; }
        public EventosXml Evento { get; set; }
        public NFeNFCe_ConsCadXml Consulta_Cadastro { get; set; }
        public NFeNFCe_ConsDestXml Consulta_Destinadas { get; set; }
        public NFeNFCe_ConsCsc Consulta_Csc { get; set; }
    }

    #region EventosXmlMethod
    /// <summary>
    /// Event XML inputs: target state, schema and version, plus the related T009 return row and
    /// T027 event row.
    /// </summary>
    public class EventosXml
    {
        public string Uf { get; set; }
        public string Schema { get; set; }
        public string Versao { get; set; }
        public Framework.InfraStandard.Model.T009_Nfe_Retornos T009 { get; set; }
        public Framework.InfraStandard.Model.T027_EventosNFe T027 { get; set; }
    }
    #endregion
}
