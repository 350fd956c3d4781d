/*
 * Runs the pump automation side of the system: it registers device controllers from the
 * C027_Automacoes table, applies buffered sales to each pump's last totalizer reading, and works
 * through pending command rows in Configurações_do_PDV___Automação for totalizer reads and price
 * changes. InitializeBaseAutomation must run first, because command handling looks up controllers
 * in the shared AutomacaoCtrl list by the pump's C027_ID. The device-specific read and
 * price-change steps are virtual hooks that subclasses override, and the base command loops call
 * them. A command row is pending while MsgRetorno is empty and QtdeDeTentativas is between 0 and
 * 10, so writing any message takes it out of the queue.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.UpdateService;
using FenteDex.SuperManager.Automacao;
using FenteDex.SuperManager.ContextModel;

namespace FenteDex.SuperManager.Communication
{
    /// <summary>
    /// Subclasses supply the device protocol through the virtual hooks; this class owns the retry
    /// loops, the database updates and the logging around them.
    /// </summary>
    public abstract class ServiceController : BaseController
    {
        public Protocolo_TWC ProtocoloTWC { get; set; }
        /// <summary>
        /// Pairs each controller with its configuration row, and lookups match on Tabela.C027_ID.
        /// Adding the same automation ID twice creates a second entry, and FirstOrDefault then
        /// returns the earlier one.
        /// </summary>
        public List<ObjAutomation> AutomacaoCtrl { get; set; }
        /// <summary>
        /// Copied into each controller's AbastecimentoLog when InitializeBaseAutomation runs, so
        /// controllers created before a later change keep the old path.
        /// </summary>
        public string LogPath { get; set; }

        /// <summary>
        /// Fixed at false; no configuration is read.
        /// </summary>
        public bool IsPermitePaf
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the HomologacaoPAF value's string form is exactly "1". A DWORD 1
        /// gives "1" and returns true, a string "01" returns false, and a missing key or value also
        /// returns false.
        /// </summary>
        public bool IsHomologacaoPaf
        {
            get
            {
                RegistryKey regSystem = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\FenteDex\PAF-ECF");

                // The Wow6432Node path is tried first; the plain path is used only when that key
                // is absent.
                if (regSystem == null)
                {
                    regSystem = Registry.LocalMachine.OpenSubKey(@"Software\FenteDex\PAF-ECF");
                }

                if (regSystem != null)
                {
                    var homologacaoPAF = regSystem.GetValue("HomologacaoPAF");

                    if (homologacaoPAF != null)
                    {
                        if (homologacaoPAF.ToString() != "1")
                        {
                            return false;
                        }

                        return true;
                    }
                }

                return false;

            }
        }

        /// <summary>
        /// Matches setting.Bomba against Bombas.Código and always passes the found pump, or null,
        /// back through the ref parameter. The result is null when there is no pump, when the pump
        /// has no C027_ID, or when no controller with that ID has been registered.
        /// </summary>
        public ObjAutomation GetAutomationExecute_ByIDBomba(Model dbModel, Configurações_do_PDV___Automação setting, ref Bombas bomba)
        {
            ObjAutomation objAutomation = null;

            bomba = dbModel.Bombas.FirstOrDefault(b => b.Código == setting.Bomba);

            int? IdAutomacao = bomba?.C027_ID;

            if (bomba != null && IdAutomacao != null)
            {
                objAutomation = AutomacaoCtrl.FirstOrDefault(a => a.Tabela.C027_ID == IdAutomacao);
            }

            return objAutomation;
        }

        /// <summary>
        /// Applies every buffered sale movement to its pump and saves once at the end. Any
        /// exception is logged and swallowed, so nothing from that pass is saved.
        /// </summary>
        public void ReleasesBuffer()
        {
            try
            {
                using (Model dbModel = new Model())
                {
                    var movimentacoesEmVendasAutomacaos = dbModel.Movimentações_em_Vendas___Automação.Where(m => m.IsBuffer.Value == true);

                    if (movimentacoesEmVendasAutomacaos.Any())
                    {
                        foreach (var movimentacaoEmVendasAutomacao in movimentacoesEmVendasAutomacaos)
                        {
                            // A movement whose pump is null or blocked keeps IsBuffer set and is
                            // picked up again on a later call.
                            if (movimentacaoEmVendasAutomacao.Bombas != null && !movimentacaoEmVendasAutomacao.Bombas.IsBloqueado)
                            {
                                // A positive reading only moves the total forward: with a last
                                // reading of 1025, a movement reading 1020 leaves 1025. A movement
                                // without a reading adds its quantity instead, so 1000 plus a
                                // quantity of 25 becomes 1025.
                                if (movimentacaoEmVendasAutomacao.Encerrante > 0)
                                {
                                    if (movimentacaoEmVendasAutomacao.Bombas.Último_Encerrante < movimentacaoEmVendasAutomacao.Encerrante)
                                    {
                                        movimentacaoEmVendasAutomacao.Bombas.Último_Encerrante = movimentacaoEmVendasAutomacao.Encerrante;
                                    }
                                }
                                else
                                {
                                    movimentacaoEmVendasAutomacao.Bombas.Último_Encerrante = movimentacaoEmVendasAutomacao.Bombas.Último_Encerrante + movimentacaoEmVendasAutomacao.Qtde;
                                }

                                movimentacaoEmVendasAutomacao.IsBuffer = false;
                            }
                        }

                        dbModel.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                LogGeral.WriteEntry(string.Format("{0} - {1}", nameof(ReleasesBuffer), ex.FullMessage()), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Throws when the configuration row is missing. If building the controller, loading its
        /// channels or testing communication throws, nothing is added to AutomacaoCtrl.
        /// </summary>
        public void InitializeBaseAutomation(Model dbModel, int IDAutomacao, string nameLogSource)
        {
            C027_Automacoes tabelaAutomacao = dbModel.C027_Automacoes.FirstOrDefault(a => a.C027_ID == IDAutomacao);

            if (tabelaAutomacao == null)
            {
                throw new Exception("Parametros de configuração do sistema não encontrados!\nEntre em contato com o suporte.");
            }

            // C027_IdModeloAutomacao is cast straight to the model enum, together with the port
            // and host address stored in the same row.
            Automacao_Svc auto = new Automacao_Svc((enum_Automacao_SmModelo)tabelaAutomacao.C027_IdModeloAutomacao, nameLogSource, tabelaAutomacao.C027_Porta, tabelaAutomacao.C027_HostAddress);
            GetNozzleAutomation(auto);
            auto.Protocolo.TestCommunication(auto.LogInfo);

            auto.AbastecimentoLog = this.LogPath;

            if (AutomacaoCtrl == null)
            {
                AutomacaoCtrl = new List<ObjAutomation>();
            }

            AutomacaoCtrl.Add(new ObjAutomation
            {
                Controlador = auto,
                Tabela = tabelaAutomacao
            });

        }

        /// <summary>
        /// Handles at most one pending ENCERRANTE row per call and makes up to three reads. On
        /// success it stores the reading, sets the message to "Sucesso!!!" and sets
        /// QtdeDeTentativas to -1. After three failed reads it sets QtdeDeTentativas to 3 and the
        /// message to "FALHA!!!". Both outcomes fill MsgRetorno, so the row is not selected again.
        /// </summary>
        public void GetEncerrante()
        {
            using (Model dbModel = new Model())
            {
                Configurações_do_PDV___Automação setting = dbModel.Configurações_do_PDV___Automação
                    .FirstOrDefault(c => c.Comando.Equals("ENCERRANTE") &&
                                         !(string.IsNullOrEmpty(c.Bomba)) &&
                                         c.QtdeDeTentativas >= 0 && c.QtdeDeTentativas <= 10 &&
                                         string.IsNullOrEmpty(c.MsgRetorno));

                if (setting != null)
                {
                    Bombas bomba = null;
                    var objAutomation = GetAutomationExecute_ByIDBomba(dbModel, setting, ref bomba);

                    if (objAutomation != null && bomba != null)
                    {
                        try
                        {
                            int count = 0;

                            while (count < 3)
                            {
                                decimal leituraEncerrante = 0;

                                // If the hook throws, including the base NotImplementedException,
                                // the catch logs the error and skips SaveChanges, so the row stays
                                // pending for the next call.
                                if (GetEncerrante(objAutomation.Controlador, bomba.Código_Automação, out leituraEncerrante))
                                {
                                    setting.Valor = leituraEncerrante;
                                    setting.MsgRetorno = "Sucesso!!!";
                                    setting.QtdeDeTentativas = -1;
                                    // Setting count to 3 ends the loop after a successful read.
                                    count = 3;
                                }
                                else
                                {
                                    count++;

                                    if (count == 3)
                                    {
                                        setting.QtdeDeTentativas = count;
                                        setting.MsgRetorno = "FALHA!!!";
                                    }
                                }
                            }

                            dbModel.SaveChanges();
                        }
                        catch (Exception ex)
                        {
                            LogGeral.WriteEntry(string.Format("{0} - {1}", nameof(GetEncerrante), ex.FullMessage()), System.Diagnostics.EventLogEntryType.Error);
                        }
                    }
                    else
                    {
                        // A row with no matching pump or controller gets a message, so it leaves
                        // the pending queue.
                        setting.MsgRetorno = "Bomba a ser configurada não encontrada.";
                        dbModel.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Processes every pending row whose command starts with REAJUSTE or is
        /// CHANGE_PRICE_MOBILE, and saves after each row. A missing pump or controller saves the
        /// message and then throws to the outer catch, so later rows wait for the next call while
        /// earlier rows stay saved.
        /// </summary>
        public void SetAlteraPreco()
        {
            try
            {
                using (Model dbModel = new Model())
                {
                    List<Configurações_do_PDV___Automação> settingArray = dbModel.Configurações_do_PDV___Automação
                        .Where(c => (c.Comando.StartsWith("REAJUSTE") || c.Comando.Equals("CHANGE_PRICE_MOBILE")) &&
                                    !(string.IsNullOrEmpty(c.Bomba)) &&
                                    c.QtdeDeTentativas >= 0 && c.QtdeDeTentativas <= 10 &&
                                    string.IsNullOrEmpty(c.MsgRetorno)).ToList();

                    if (settingArray.Any())
                    {
                        foreach (var setting in settingArray)
                        {
                            Bombas bomba = null;
                            var objAutomation = GetAutomationExecute_ByIDBomba(dbModel, setting, ref bomba);

                            if (objAutomation != null && bomba != null)
                            {
                                int count = 0;

                                while (count < 3)
                                {
                                    try
                                    {
                                        // This throw is caught inside the loop, so all three
                                        // passes fail the same way: QtdeDeTentativas goes from 0
                                        // to 3 and the message is set.
                                        if (string.IsNullOrEmpty(bomba.Código_Automação))
                                        {
                                            throw new ExcecaoAutomacao("Bomba sem codigo de Automação.");
                                        }

                                        if (bomba.IsAbastecendo)
                                        {
                                            // A pump that is dispensing ends the loop without
                                            // touching the row, so MsgRetorno stays empty and the
                                            // row is retried on the next call.
                                            count = 3;
                                        }
                                        else if (this.SetAlteraPreco(objAutomation.Controlador, bomba.Código_Automação, setting.Valor, bomba.QtdeCasasVpl))
                                        {
                                            // Only REAJUSTE_COMBUSTIVEL updates the price display,
                                            // and only REAJUSTE_BICO_VP writes a history row from
                                            // the custom price back to the pump's Valor. Other
                                            // commands skip both steps.
                                            if (setting.Comando == "REAJUSTE_COMBUSTIVEL")
                                            {
                                                this.AlterPrice_Placar(bomba.Código);
                                            }
                                            else if (setting.Comando == "REAJUSTE_BICO_VP")
                                            {
                                                dbModel.L035_PersonalizacaoDePrecoNoBico.Add(new L035_PersonalizacaoDePrecoNoBico
                                                {
                                                    L035_IDBico = bomba.Código,
                                                    L035_IDProduto = bomba.Tanques.Produtos.Código,
                                                    L035_Valor_Antigo = Convert.ToDecimal(bomba.ValorPersonalizado),
                                                    L035_Valor_Novo = Convert.ToDecimal(bomba.Valor.Value),
                                                    L035_Historico = "Retorno ao valor original da bomba!!!"
                                                });
                                            }

                                            // After any successful change, the pump's custom
                                            // price, sensor link and customer identifier are
                                            // cleared.
                                            bomba.ValorPersonalizado = 0;
                                            bomba.BicosAtreladoSensor = null;
                                            bomba.IDIdentFID_Cliente = string.Empty;
                                            objAutomation.Controlador.LogInfo.WriteEntry(string.Format("Preço de venda para o bico {0} [{1}] alterado com sucesso!\nNovo preço de venda {2}.", bomba.Código, bomba.Código_Automação, setting.Valor.ToString("#,##0.000")), System.Diagnostics.EventLogEntryType.Information);
                                            setting.MsgRetorno = "Sucesso!!!";
                                            setting.QtdeDeTentativas = -1;
                                            count = 3;
                                        }
                                        else
                                        {
                                            // When the hook returns false, the row is left
                                            // unchanged. After three false returns it is still
                                            // pending and is selected again on the next call.
                                            count++;
                                        }
                                    }
                                    catch (ExcecaoAutomacao exAut)
                                    {
                                        // Storing the message takes the row out of the pending
                                        // queue after this call, even though the loop keeps
                                        // retrying.
                                        setting.MsgRetorno = exAut.Message;
                                        setting.QtdeDeTentativas = setting.QtdeDeTentativas + 1;
                                        objAutomation.Controlador.LogInfo.WriteEntry(string.Format("Não foi possível obter o preço de venda para o bico {0}!\n{1}", setting.Bomba, exAut.Message), System.Diagnostics.EventLogEntryType.Error);
                                        count++;
                                    }
                                }
                            }
                            else
                            {
                                setting.MsgRetorno = "Bomba a ser configurada não encontrada.";
                                dbModel.SaveChanges();
                                // The outer catch receives this exception and logs it.
                                throw new ExcecaoAutomacao("Bomba a ser configurada não encontrada.");
                            }

                            dbModel.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogGeral.WriteEntry(string.Format("{0} - {1}", nameof(SetAlteraPreco), ex.FullMessage()), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Rebuilds the controller's channel list in protocol order, so the first channel gets
        /// idCanal 1. A channel is marked "D" when its string contains any active pump's
        /// Código_Automação; otherwise it gets the protocol's error character.
        /// </summary>
        private void GetNozzleAutomation(Automacao_Svc automacao)
        {
            using (Model dbModel = new Model())
            {
                var bombas = dbModel.Bombas.Where(b => b.Desativado == false);
                var cmd = automacao.Protocolo?.GetCanais();
                automacao.LstCanaisBicos.Clear();

                for (int i = 0; i < cmd.Length; i++)
                {
                    var canal = cmd[i];
                    automacao.LstCanaisBicos.Add(new CanaisBicos
                    {
                        idCanal = i + 1,
                        status = bombas.Any(b => canal.Contains(b.Código_Automação)) == true ? "D" : automacao.Protocolo.CaracterErro,
                        idBicos = canal
                    });
                }
            }
        }

        /// <summary>
        /// Does nothing when there is no ControllerPlacar. Otherwise it pads the nozzle code to
        /// three digits, so "7" becomes "007", and pushes every product with a positive display
        /// code that has a pump with that code in one of its tanks.
        /// </summary>
        private void AlterPrice_Placar(string bico)
        {
            if (this.ControllerPlacar != null)
            {
                using (Model contexto = new Model())
                {
                    // A non-numeric code throws FormatException here. That exception is not an
                    // ExcecaoAutomacao, so it leaves the retry loop and reaches the outer catch in
                    // SetAlteraPreco.
                    bico = int.Parse(bico).ToString("000");
                    var produtos = contexto.Produtos.Where(a => a.Codigo_PlacarEletronico > 0 && a.Tanques.FirstOrDefault(b => b.Bombas.FirstOrDefault(c => c.Código == bico) != null) != null);

                    foreach (var produto in produtos)
                    {
                        this.ControllerPlacar.Alter_ValuesDisplay(produto);
                    }
                }
            }
        }

        #region[Methods Virtual]

        /// <summary>
        /// The default does nothing; subclasses override it to set themselves up.
        /// </summary>
        public virtual void Initialize(int IDAutomacao) { }

        /// <summary>
        /// The default throws; subclasses that remove supplies must override it.
        /// </summary>
        public virtual void RemoveSupplie(Automacao_Svc automacao)
        {
            throw new NotImplementedException("Método para remover abastecimentos não implementado na classe filha.");
        }

        /// <summary>
        /// Return true when the price is applied and false to retry. Throwing ExcecaoAutomacao
        /// records its message on the command row. The caller passes the pump's QtdeCasasVpl as the
        /// decimal places.
        /// </summary>
        protected virtual bool SetAlteraPreco(Automacao_Svc aut, string bico, decimal value, int QtdeCasasDecimaisVpl = 3)
        {
            throw new NotImplementedException("Método para alterar o preço do bico [" + bico + "] não implementado na classe filha.");
        }

        /// <summary>
        /// Return true with leitura set on success; a false return counts as a failed attempt in
        /// the three-try loop.
        /// </summary>
        protected virtual bool GetEncerrante(Automacao_Svc aut, string bico, out decimal leitura)
        {
            throw new NotImplementedException("Método para obter o encerrante do bico [" + bico + "] não implementado na classe filha.");
        }

        #endregion
    }
}
