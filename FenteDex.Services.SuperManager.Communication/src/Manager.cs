/*
 * Runs the SuperManager automation polling for this service. The constructor sets up the service
 * base and registers every active SuperManager automation row with ControllerAut. StartTask then
 * starts a timer whose callback, DoStepRequest, makes one pass every 100 ms over pump states,
 * fuelings, price changes, card sync, scoreboard commands and encerrante reads. Scoreboard
 * commands are read from pending "PE_" rows in Configuracoes_do_PDV_Automacao, and each row is
 * stamped with a result so it leaves the pending set. The TWC methods poll terminals: they list
 * the terminals, check versions until one passes, then forward requests and stored messages.
 */
using System.Diagnostics;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using System.Threading;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.Model;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Automacao;

namespace FenteDex.Services.SuperManager.Communication;

public class Manager : BaseControllerSvc
{
    public ServiceControllerAut ControllerAut;
    private ServiceControllerTwc ControllerTwc;
    private Timer TimerRequestAut;
    private Timer TimerRequestTWC;
    /// <summary>
    /// Each polling loop has its own lock object, so a slow automation pass never blocks the TWC
    /// loop and the reverse.
    /// </summary>
    private readonly object LockerRequestAut = new object();
    private readonly object LockerRequestTWC = new object();

    public Manager(string logpath = "")
    {
        // Runs before anything else because GetContextModel and the later database work depend on
        // the base being set up for this service.
        Initialize(enum_ServiceOrApp.Service_SuperManager);

        try
        {
            ControllerAut = new ServiceControllerAut { LogPath = logpath };

            using (FenteDex.Framework.Model.ContextModel pdvcontext = base.GetContextModel())
            {
                // Only rows that are not deactivated and whose type is SuperManager are passed in,
                // so disabled automations are never initialized.
                foreach (var objautomacao in pdvcontext.C027_Automacoes.Where(a => !a.C027_Desativado && a.C027_IdTipoAutomacao == (int)enum_Automacao_Tipo.SuperManager).ToList())
                    ControllerAut.Initialize(objautomacao.C027_ID);

                pdvcontext.SaveChanges();
            }
        }
        catch (Exception ex)
        {
            #region Logs
            Utility_Events.SavePathLogs(ex.FullMessage(), "");
            #endregion Logs

            // The caller receives only the message text; the full exception detail goes to the log
            // on the line above.
            throw new Exception(ex.Message);
        }
    }

    /// <summary>
    /// The first tick fires immediately, because the due time is zero, and later ticks follow every
    /// 100 ms on thread-pool threads. Call this before StopTask, which disposes TimerRequestAut
    /// without checking it for null.
    /// </summary>
    public void StartTask()
    {
        #region StartRequest

        //Verifica se esta recebendo alguma solicitação a cada 100(ms) por segundo.
        TimerRequestAut = new Timer(DoStepRequest, null, TimeSpan.FromMinutes(0), TimeSpan.FromMilliseconds(100));

        #endregion StartRequest
    }

    public void StopTask()
    {
        #region StopRequest

        // Disposing stops any further callbacks, but a DoStepRequest pass that is already running
        // can still finish.
        TimerRequestAut.Dispose();
        TimerRequestAut = null;

        #endregion StopRequest

        #region
        if (TimerRequestTWC != null)
        {
            TimerRequestTWC.Dispose();
            TimerRequestTWC = null;
        }

        #endregion

    }

    private void DoStepRequest(object stateobj)
    {
        // TryEnter does not block. If the previous pass still holds the lock, this tick is dropped
        // rather than queued, so passes never overlap or pile up.
        if (Monitor.TryEnter(LockerRequestAut))
        {
            // Any exception is logged and ends the pass; the remaining steps wait for the next tick,
            // and the lock is still released in finally.
            try
            {
                base.Service_SetServiceInfoDB(enum_ServiceOrApp.Service_SuperManager);

                // Pump states are read first, so the steps that follow in the same pass work from
                // the current state.
                ControllerAut.GetPumpStates();

                //Verificando se o sistema pode ou não enviar os dados de encerrante.
                if (this.GetEmpresa.AtualizandoVersao_NomeComputador == null)
                {
                    // Runs only when AtualizandoVersao_NomeComputador is null. Any non-null value
                    // skips it, and that includes an empty string.
                    ControllerAut.ReadFueling();

                }

                ControllerAut.AlterPrice_IdentFIDClient_CustomPrice_VistaPrazo();
                ControllerAut.AlterPrice_IdentFIDClient_CustomStandard();
                ControllerAut.ReleasesBuffer();
                ControllerAut.SetAlteraPreco();
                ControllerAut.SynchCard();
                ControllerAut.AlterPrice_IdentFIDClient_WaitTimeout();
                this.DoStep_ElectronicScoreboard();
                ControllerAut.GetEncerrante();
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(ex.FullMessage(), "");
            }
            finally
            {
                Monitor.Exit(LockerRequestAut);
            }
        }
    }

    private void DoStep_ElectronicScoreboard()
    {
        // With no scoreboard controller set, this step does nothing and leaves the "PE_" rows
        // pending.
        if (ControllerPlacar != null)
        {

            using (FenteDex.Framework.Model.ContextModel pdvcontext = base.GetContextModel())
            {
                // A row is pending while its attempt count is between 0 and 10 and MsgRetorno is
                // empty. Rows run in ascending Codigo order.
                foreach (var objautomacoes in pdvcontext.Configuracoes_do_PDV_Automacao.Where(c => c.QtdeDeTentativas >= 0 && c.QtdeDeTentativas <= 10 && String.IsNullOrEmpty(c.MsgRetorno) && c.Comando.StartsWith("PE_")).OrderBy(c => c.Codigo).ToList().OrderBy(c => c.Codigo))
                {
                    try
                    {
                        // Valor must parse as an integer. For example, "5" sets brightness 5,
                        // while a non-numeric value throws inside the try and the row is marked as
                        // an error.
                        if (objautomacoes.Comando == "PE_BRILHO") ControllerPlacar.Alter_Brightness(Convert.ToInt32(objautomacoes.Valor));
                        if (objautomacoes.Comando == "PE_PISCANTE") ControllerPlacar.Alter_EffectBlinking(Convert.ToInt32(objautomacoes.Valor));
                        if (objautomacoes.Comando == "PE_DISPLAY")
                        {
                            // Sends every fuel product that has a positive scoreboard code, lowest
                            // code first.
                            foreach (var objprodutos in pdvcontext.Produtos.Where(a => a.IsCombustivel && a.Codigo_PlacarEletronico > 0).OrderBy(a => a.Codigo_PlacarEletronico).ToList().OrderBy(a => a.Codigo_PlacarEletronico))
                                ControllerPlacar.Alter_ValuesDisplay(objprodutos);
                        }

                        // MsgRetorno is set on both success and failure, so a handled row no
                        // longer matches the pending filter on later passes.
                        objautomacoes.MsgRetorno = "Sucesso!!!";
                        objautomacoes.QtdeDeTentativas++;
                    }
                    catch (Exception ex)
                    {
                        objautomacoes.QtdeDeTentativas++;
                        objautomacoes.MsgRetorno = "Erro ao executar comando do placar.";
                        Utility_Events.SavePathLogs(ex.FullMessage(), "");
                    }
                }

                // A single save commits every row changed in this pass. If it throws, the
                // exception reaches DoStepRequest's handler and the rows stay pending.
                pdvcontext.SaveChanges();
            }
        }
    }

    #region TWC

    /// <summary>
    /// Blocks the calling thread forever. notFirstStart covers the whole call, not each terminal:
    /// with terminals A and B, if A passes its version check, B gets a request and a message in
    /// that same pass.
    /// </summary>
    public void testeTWC()
    {
        var notFirstStart = false;

        while (true)
        {
            foreach (var idTerminal in DoStepTwcGetRequests())
            {
                if (!notFirstStart)
                {
                    notFirstStart = DoStepTwcCheckVersion(idTerminal);
                    continue;
                }

                DoStepTwcGetRequest(idTerminal);
                DoStepTwcSetMessage(idTerminal);
            }
        }
    }

    /// <summary>
    /// ControllerTwc.IsUpdated carries over between passes, so after one terminal passes its
    /// version check, the check is skipped for every terminal after it.
    /// </summary>
    private void DoStepRequestTwc(object stateobj)
    {
        if (Monitor.TryEnter(LockerRequestTWC))
        {
            foreach (var idTerminal in DoStepTwcGetRequests())
            {
                if (!ControllerTwc.IsUpdated)
                    ControllerTwc.IsUpdated = DoStepTwcCheckVersion(idTerminal);

                if (ControllerTwc.IsUpdated)
                {
                    DoStepTwcGetRequest(idTerminal);
                    DoStepTwcSetMessage(idTerminal);
                }
            }

            Monitor.Exit(LockerRequestTWC);
        }
    }

    /// <summary>
    /// Returns an empty list on failure, so the caller does nothing for that pass instead of
    /// failing.
    /// </summary>
    private IEnumerable<string> DoStepTwcGetRequests()
    {
        try
        {
            return ControllerTwc.TWC_GetTerminals();
        }
        catch (Exception ex)
        {
            // Frame 0 is the method that creates the StackTrace, so the log entry starts with this
            // method's name.
            Utility_Events.SavePathLogs($"{new StackTrace().GetFrame(0).GetMethod().Name} - {ex.FullMessage()}", "");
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
            Utility_Events.SavePathLogs($"{new StackTrace().GetFrame(0).GetMethod().Name} - {ex.FullMessage()}", "");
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
            Utility_Events.SavePathLogs($"{new StackTrace().GetFrame(0).GetMethod().Name} - {ex.FullMessage()}", "");
            // A failed check counts as not updated, so the version check is retried on the next
            // pass.
            return false;
        }
    }

    private void DoStepTwcSetMessage(string idTerminal)
    {
        try
        {
            // Matches rows whose Comando is "TWC_Msg_" plus the terminal id, for example
            // "TWC_Msg_3". Nothing here changes the rows or saves the context, so matching rows
            // are sent again on every pass.
            using (FenteDex.Framework.Model.ContextModel pdvcontext = base.GetContextModel())
                foreach (var objautomacoes in pdvcontext.Configuracoes_do_PDV_Automacao.Where(c => c.QtdeDeTentativas >= 0 && c.QtdeDeTentativas <= 10 && c.Comando == $"TWC_Msg_{idTerminal}").ToList())
                    ControllerTwc.TWC_SetMessage(idTerminal, objautomacoes.MsgRetorno, false);
        }
        catch (Exception ex)
        {
            Utility_Events.SavePathLogs($"{new StackTrace().GetFrame(0).GetMethod().Name} - {ex.FullMessage()}", "");
        }
    }

    #endregion
}
