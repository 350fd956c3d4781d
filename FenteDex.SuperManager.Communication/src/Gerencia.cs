using System;
using System.Diagnostics;
using System.Linq;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.ServicesInfo;
using FenteDex.Framework.UpdateService;
using FenteDex.SuperManager.Automacao;
using FenteDex.SuperManager.ContextModel;
using FenteDex.SuperManager.Communication.Properties;
using System.Collections.Generic;

namespace FenteDex.SuperManager.Communication
{
    /// <summary>
    /// Classe responsavel por gerenciar o controle de comunicacao das TWCs
    /// </summary>
    public class Gerencia : BaseController
    {
        /// <summary>
        /// Controlador da Automação
        /// </summary>
        public ServiceControllerAut ControllerAut;
        /// <summary>
        /// Controlador da Automação TWC
        /// </summary>
        protected ServiceControllerTwc ControllerTwc;
        /// <summary>
        /// Variavel locker para controlar a thread
        /// </summary>
        protected static object LockerRequestAut = new object();
        /// <summary>
        /// Variavel locker para controlar a thread
        /// </summary>
        protected static object LockerRequestTWC = new object();
       /// <summary>
        /// Timer da Aplicação Automacao
       /// </summary>
        protected static System.Threading.Timer TimerRequestAut;
        /// <summary>
        /// Timer da Aplicação TWC
        /// </summary>
        protected static System.Threading.Timer TimerRequestTWC;
        /// <summary>
        /// Objeto para controlar o service info
        /// </summary>
        protected ServiceInfo serviceInfo;
        /// <summary>
        /// Uptade
        /// </summary>
        protected SelftUpdate SelfUpdate;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        protected ServiceInfo ServiceInfo
        {
            get
            {
                if (serviceInfo == null)
                {
                    serviceInfo = new ServiceInfo(Settings.Default.UrlWs, "SM", "SM - FenteDex", new List<string> { ConnectionString }, "");
                }

                return serviceInfo;
            }
        }
        /// <summary>
        /// Construtor
        /// </summary>
        public Gerencia(string logpath = "")
        {
            // Only an outdated system version escapes the constructor, rethrown as a plain
            // Exception. Any other startup failure is logged and the object is still constructed.
            try
            {
                //Classes base
                ControllerAut = new ServiceControllerAut();
                // This calls the base version directly, skipping the override below, so
                // ServiceInfo, self-update and the automation controllers are not set up here.
                base.InitializeDataBase();

                //Verifica o acesso ao banco de dados
                new Model().Database.Exists();

                //Verifica se a versão do BeltaDex permitida para rodar o supermanager
                if (Empresas.LastUpdate_ID < ConstLastUpdateId)
                {
                    // The database must be reachable and up to date before the log path is
                    // assigned.
                    throw new WrongSGVersionException("Versão do sistema BeltaDex encontra-se desatualizada para esta versão do Super Gerente.");
                }

                //Define o caminho do log
                ControllerAut.LogPath = logpath;
            }
            catch (WrongSGVersionException ex)
            {
                LogGeral.WriteEntry(ex.FullMessage(), EventLogEntryType.Error);
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                LogGeral.WriteEntry(ex.FullMessage(), EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Evento ao acessar o banco de dados
        /// </summary>
        public override void InitializeDataBase()
        {
            try
            {
                base.InitializeDataBase();

                #region Busca configuracao das automacoes
                using (var context = new Model())
                {

                    #region ServiceInfoTS
                    ServiceInfo.AtualizaInformacoesServico();

                    #endregion

                    #region Inicialização do serviço de atualização

                    // Self-update is created only when an update connection is configured.
                    // StartTask and StopTask check for null before using it.
                    if (!string.IsNullOrEmpty(Empresas.tsus_connection))
                    {
                        SelfUpdate = new SelftUpdate("SM",
                                                                "SM - FenteDex",
                                                                Empresas.tsus_connection, 2);
                    }

                    #endregion

                    // Termina de configurar parâmetros do sistema
                    foreach (C027_Automacoes ItAt in context.C027_Automacoes.Where(a => !a.C027_Desativado && a.C027_IdTipoAutomacao == 0))
                    {
                        // Only enabled automations of type 0 are initialized.
                        ControllerAut.Initialize(ItAt.C027_ID);
                    }
                }
                #endregion
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Valida quanto a informações da serviceinfo
        /// </summary>
        private void ServiceInfoTs()
        {
            try
            {
                if (ServiceInfo != null)
                {
                    #region Verifica se esta desativado
                    if (ServiceInfo.IsDesativado)
                    {
                        LogGeral.WriteEntry("Este aplicativo/serviço foi desativado para esta estação!", EventLogEntryType.Error);
                        // Checked on every timer tick, so a remote deactivation stops the service
                        // within one cycle.
                        Common.ParaServico("FenteDex.SuperManager");
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                LogGeral.WriteEntry(string.Format("{0} - {1}", new StackTrace().GetFrame(0).GetMethod().Name, ex.FullMessage()), EventLogEntryType.Error);
            }
        }

        #region RequestAutomacao

        /// <summary>
        /// Método responsável por iniciar a task para os passos.
        /// </summary>
        public void StartTask()
        {
            // Runs immediately and then every 100 ms. Overlapping ticks are skipped by the
            // TryEnter in DoStepRequest.
            TimerRequestAut = new System.Threading.Timer(DoStepRequest, null, TimeSpan.FromMinutes(0), TimeSpan.FromMilliseconds(100));

            if (SelfUpdate != null)
            {
                // Inicia a verificação de atualização
                SelfUpdate.StartTask();
            }
        }

        /// <summary>
        /// Método responsável por parar a task dos passos ou seja teoricamente o serviço.
        /// </summary>
        public void StopTask()
        {
            // Throws if StartTask was never called, because TimerRequestAut is still null.
            TimerRequestAut.Dispose();
            TimerRequestAut = null;

            if (TimerRequestTWC != null)
            {
                TimerRequestTWC.Dispose();
                TimerRequestTWC = null;
            }

            if (SelfUpdate != null)
            {
                SelfUpdate.StopTask();
            }
        }
      

        /// <summary>
        /// Non-blocking lock: a tick that finds the previous one still running returns at once.
        /// Steps run in the order listed, and any exception skips the remaining steps for this tick
        /// without being logged.
        /// </summary>
        private void DoStepRequest(object stateobj)
        {
            if (!System.Threading.Monitor.TryEnter(LockerRequestAut))
            {
                return;
            }
            try
            {
                //Verifica se existe desativação
                ServiceInfoTs();

                //Verifica a situação dos bicos
                ControllerAut.GetPumpStates();

                /*
                 * Verifica se o cliente esta atualizando o microterminal.
                 * Isso deve acontecer somente ao finalizar o processo.
                */
                if (Empresas.AtualizandoVersao_NomeComputador == null)
                {
                    //Verifica se terminalizou alguma venda de algum bico
                    ControllerAut.ReadFueling();
                }

                //Seta Preço FIDELIDADE/PRICE_TABLE/CUSTOM
                ControllerAut.AlterPrice_IdentFIDClient_CustomPrice_VistaPrazo();

                //Seta Preço FIDELIDADE/PRICE_TABLE/CUSTOM
                ControllerAut.AlterPrice_IdentFIDClient_CustomStandard();

                //Verifica se existe algum bico com preset e libera
                ControllerAut.ReleasesBuffer();

                //Registra o preço necessário a fazer na automação
                ControllerAut.SetAlteraPreco();

                //Verifica se tem algum cartão aguardando leitura
                ControllerAut.SynchCard();

                //Verifica se tem alguma aguardando do timeout para ir pra tela do 1 a preço fidelidade
                ControllerAut.AlterPrice_IdentFIDClient_WaitTimeout();

                //Acoes de comunicação do placar eletronico
                DoStep_ElectronicScoreboard();

                //Ler os totais dos encerrantes
                ControllerAut.GetEncerrante();
            }
            catch
            {
              
            }
            finally
            {
                // Always releases the lock, so one failed tick does not block every later one.
                System.Threading.Monitor.Exit(LockerRequestAut);
            }
        }
        /// <summary>
        /// Runs pending commands that start with "PE_", have no reply yet and have at most 10
        /// attempts. Each command gets a reply and one more attempt whether it succeeds or fails,
        /// and a reply removes it from the next query. All changes are saved together once the loop
        /// ends.
        /// </summary>
        private void DoStep_ElectronicScoreboard()
        {
            // Executa somente se o placar eletrônico estiver configurado
            if (ControllerPlacar != null)
            {
                using (var contextBeltaDex = new Model())
                {                    
                    //Busca comandos a realizar no placar
                    foreach (var p in contextBeltaDex.Configurações_do_PDV___Automação.Where(c => c.QtdeDeTentativas >= 0 && c.QtdeDeTentativas <= 10 && string.IsNullOrEmpty(c.MsgRetorno) && c.Comando.StartsWith("PE_")).OrderBy(d => d.Codigo).ToList())
                    {
                        //Executa comando 
                        try
                        {
                            #region Brilho
                            if (p.Comando == "PE_BRILHO")
                            {
                                ControllerPlacar.Alter_Brightness(Convert.ToInt32(p.Valor));
                            }
                            #endregion

                            #region Piscante
                            if (p.Comando == "PE_PISCANTE")
                            {
                                ControllerPlacar.Alter_EffectBlinking(Convert.ToInt32(p.Valor));
                            }
                            #endregion

                            #region Display
                            if (p.Comando == "PE_DISPLAY")
                            {
                                foreach (var produtos in contextBeltaDex.Produtos.Where(a => a.IsCombustivel && a.Codigo_PlacarEletronico > 0).OrderBy(a => a.Codigo_PlacarEletronico).ToList())
                                {
                                    ControllerPlacar.Alter_ValuesDisplay(produtos);
                                }
                            }
                            #endregion
                           
                            //Monta Msg de Retorno
                            p.MsgRetorno = "Sucesso!!!";
                            // Setting MsgRetorno excludes the command from later queries;
                            // unrecognised "PE_" commands are also marked as successful.
                            p.QtdeDeTentativas++;
                          
                        }
                        catch (Exception ex)
                        {
                            p.QtdeDeTentativas++;
                            p.MsgRetorno = "Erro ao executar comando do placar.";

                            ControllerAut.LogGeral.WriteEntry(ex.FullMessage(), EventLogEntryType.Error);
                        }
                    }
                   
                    contextBeltaDex.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Método Responsavel por executar alguns tarefas perigosas
        /// Caso ocorra algo em uma thread a outra não é executada
        /// </summary>
        /// <param name="stateobj"></param>
        private void DoStepRequestTwc(object stateobj)
        {
            // Unlike DoStepRequest, there is no try/finally here; the helpers below catch their
            // own errors, so the lock is always released.
            if (!System.Threading.Monitor.TryEnter(LockerRequestTWC))
            {
                return;
            }

            // A terminal is served only after IsUpdated is true; because the flag is shared, once
            // one terminal passes the check, the rest skip it.
            foreach(string idTerminal in DoStepTwcGetRequests())
            {
                if(!ControllerTwc.IsUpdated)
                {
                    ControllerTwc.IsUpdated = DoStepTwcCheckVersion(idTerminal);
                }

                if (ControllerTwc.IsUpdated)
                {
                    DoStepTwcGetRequest(idTerminal);
                    DoStepTwcSetMessage(idTerminal);
                }
            }

            System.Threading.Monitor.Exit(LockerRequestTWC);
        }

        /// <summary>
        /// A failure is logged and returns an empty list, so the cycle simply does nothing.
        /// </summary>
        private IEnumerable<string> DoStepTwcGetRequests()
        {
            try
            {
                return ControllerTwc.TWC_GetTerminals();
            }
            catch (Exception ex)
            {
                ControllerTwc.LogGeral.WriteEntry(string.Format("{0} - {1}", new StackTrace().GetFrame(0).GetMethod().Name, ex.FullMessage()), EventLogEntryType.Error);
                return new List<string>();
            }
        }

        private void DoStepTwcGetRequest(string idTerminal)
        {
            try
            {
                ControllerTwc.TWC_Request(idTerminal);
            }
            catch (Exception ex)
            {
                ControllerTwc.LogGeral.WriteEntry(string.Format("{0} - {1}", new StackTrace().GetFrame(0).GetMethod().Name, ex.FullMessage()), EventLogEntryType.Error);
            }
        }

        private bool DoStepTwcCheckVersion(string idTerminal)
        {
            try
            {
                return ControllerTwc.TWC_CheckVersion(idTerminal);
            }
            catch (Exception ex)
            {
                ControllerTwc.LogGeral.WriteEntry(string.Format("{0} - {1}", new StackTrace().GetFrame(0).GetMethod().Name, ex.FullMessage()), EventLogEntryType.Error);
                return false;
            }                         
        }

        private void DoStepTwcSetMessage(string idTerminal)
        {
            try
            {
                using (Model context = new Model())
                {
                    // The message text is read from MsgRetorno for rows whose command is
                    // "TWC_Msg_" plus the terminal id. The rows are never modified here, so the
                    // same message is resent on every cycle.
                    foreach (var p in context.Configurações_do_PDV___Automação.Where(c => c.QtdeDeTentativas >= 0 && c.QtdeDeTentativas <= 10 && c.Comando == "TWC_Msg_" + idTerminal))
                    {
                        ControllerTwc.TWC_SetMessage(idTerminal, p.MsgRetorno, false);
                    }
                }
            }
            catch (Exception ex)
            {
                ControllerTwc.LogGeral.WriteEntry(string.Format("{0} - {1}", new StackTrace().GetFrame(0).GetMethod().Name, ex.FullMessage()), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Método Responsavel por executar o controle das informações
        /// Caso ocorra algo em uma thread a outra não é executada
        /// </summary>
        public void testeTWC()
        {
            bool isupdated = false;

            while (true)
            {
                foreach (string idTerminal in DoStepTwcGetRequests())
                {
                    if (!isupdated)
                    {
                        isupdated = DoStepTwcCheckVersion(idTerminal);
                    }
                    else
                    {
                        DoStepTwcGetRequest(idTerminal);
                        DoStepTwcSetMessage(idTerminal);
                    }
                }
            }
        }
        #endregion
    }
}
