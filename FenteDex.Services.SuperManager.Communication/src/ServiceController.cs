/*
 * Drives fuel-pump automation controllers from database command rows, and keeps pump totalizer
 * readings and prices in step with them. InitializeBaseAutomation builds one controller per
 * automation configuration row and registers it in AutomacaoCtrl. GetEncerrante and SetAlteraPreco
 * read pending command rows, find each row's pump and its controller through
 * GetAutomationExecute_ByIDBomba, and write the outcome back to the same row. The protected
 * virtual hooks do the hardware work and throw unless a subclass overrides them, so the public
 * methods only work on a subclass. Every method opens its own database context and saves it
 * itself.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.Automacao;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using Commons = FenteDex.Framework.InfraStandard.Commons;

namespace FenteDex.Services.SuperManager.Communication
{
    /// <summary>
    /// Subclasses supply the protocol-specific reads and writes; this class holds the controller
    /// registry and the command-row bookkeeping around those calls.
    /// </summary>
    public abstract class ServiceController : BaseControllerSvc
    {
        public Protocolo_TWC ProtocoloTWC { get; set; }
        /// <summary>
        /// Registry of initialized controllers, each paired with its configuration row; created on
        /// first use by InitializeBaseAutomation and searched by C027_ID.
        /// </summary>
        public List<ObjAutomation> AutomacaoCtrl { get; set; }
        /// <summary>
        /// Copied onto each controller when it is initialized, so a later change does not reach
        /// controllers already built.
        /// </summary>
        public string LogPath { get; set; }

        /// <summary>
        /// Reliza a busca pela automação correspondente aquela bomba.
        /// </summary>
        /// <param name="dbModel"></param>
        /// <param name="setting"></param>
        /// <param name="bomba"></param>
        /// <returns></returns>
        public ObjAutomation GetAutomationExecute_ByIDBomba(ContextModel dbModel, Configuracoes_do_PDV_Automacao setting, ref Bombas bomba)
        {
            // Returns null when the pump is missing, when the pump has no automation id, or when
            // no registered controller carries that id; the ref pump is assigned in every case,
            // null included.
            ObjAutomation objReturn = null;
            bomba = dbModel.Bombas.FirstOrDefault(b => b.Codigo == setting.Bomba);
            int? IdAutomacao = bomba?.C027_ID;
            if (bomba != null && IdAutomacao.HasValue)
                objReturn = AutomacaoCtrl.FirstOrDefault(a => a.Tabela.C027_ID == IdAutomacao);

            return objReturn;
        }

        /// <summary>
        /// Libera os abastecimentos em buffer caso não haja abastecimento em andamento.
        /// </summary>
        public void ReleasesBuffer()
        {
            try
            {
                using (var dbModel = GetContextModel())
                {
                    // Loads every movement still flagged as buffered, whatever its pump, so one
                    // call settles the whole backlog.
                    var lstMv = dbModel.Movimentacoes_em_Vendas_Automacao.Where(m => m.IsBuffer.Value == true).ToList();

                    if (lstMv.Any())
                    {
                        foreach (var mv in lstMv)
                        {
                            // Movements on a blocked pump, or with no pump, keep their buffer flag
                            // and are tried again on the next call.
                            if (mv.Bombas != null && !mv.Bombas.IsBloqueado)
                            {
                                // With a reading, the pump total only moves upward: last 1000 and
                                // reading 1050 gives 1050, while reading 990 leaves 1000. With no
                                // reading, the quantity is added instead: last 1000 and Qtde 20
                                // gives 1020.
                                if (mv.Encerrante > 0)
                                {
                                    if (mv.Bombas.Último_Encerrante < mv.Encerrante)
                                    {
                                        mv.Bombas.Último_Encerrante = mv.Encerrante;
                                    }
                                }
                                else mv.Bombas.Último_Encerrante += mv.Qtde;

                                mv.IsBuffer = false;
                            }
                        }

                        // One save covers the whole batch, so a failure here leaves every flag and
                        // total unchanged; the error is only logged.
                        dbModel.SaveChanges();
                    }
                }
            }
            catch (Exception exc)
            {
                Utility_Events.SavePathLogs($"{nameof(ReleasesBuffer)} - {exc.FullMessage()}", "", Commons.Enumerators.enum_ServiceOrApp.Service, Commons.Enumerators.enum_Notification.Erro, nameof(ReleasesBuffer));
            }
        }

        /// <summary>
        /// Inicializa a automação base.
        /// </summary>
        /// <param name="IDAutomacao"></param>
        public void InitializeBaseAutomation(ContextModel dbModel, int IDAutomacao)
        {
            // A missing configuration row aborts before anything is built or registered.
            var setting = dbModel.C027_Automacoes.FirstOrDefault(a => a.C027_ID == IDAutomacao);
            if (setting == null)
                throw new Exception("Parametros de configuração do sistema não encontrados!\nEntre em contato com o suporte.");

            var automacao = new Automacao_Svc((Commons.Enumerators.enum_Automacao_SmModelo)setting.C027_IdModeloAutomacao, setting.C027_Porta, setting.C027_HostAddress);

            // Channels are mapped before the communication test; if either step throws, the
            // controller is never added to the registry.
            GetNozzleAutomation(automacao);
            automacao.Protocolo.TestCommunication();

            automacao.AbastecimentoLog = LogPath;
            
            if (AutomacaoCtrl == null)
            {
                AutomacaoCtrl = new List<ObjAutomation>();
            }
            // Nothing checks for an existing entry, so initializing the same id twice adds a
            // second entry, and the lookup by id then returns the first one.
            AutomacaoCtrl.Add(new ObjAutomation
            {
                Controlador = automacao,
                Tabela = setting
            });
        }

        /// <summary>
        /// Obtém o encerrante da bomba caso o comando seja
        /// adicionado na table de controle de comunicação.
        /// </summary>
        public void GetEncerrante()
        {
            using (var dbModel = GetContextModel())
            {
                // Only one pending row is handled per call. A row is pending while it has a pump,
                // an empty return message and a try count from 0 to 10; setting -1 or filling the
                // message takes it out of this filter.
                var setting = dbModel.Configuracoes_do_PDV_Automacao
                    .FirstOrDefault(c => c.Comando.Equals("ENCERRANTE") &&
                    !string.IsNullOrEmpty(c.Bomba) && c.QtdeDeTentativas >= 0 &&
                    c.QtdeDeTentativas <= 10 && string.IsNullOrEmpty(c.MsgRetorno));

                if (setting != null)
                {
                    Bombas bomba = null; ///< Bomba selecionada.
                    var objAut = GetAutomationExecute_ByIDBomba(dbModel, setting, ref bomba);

                    if (objAut != null && bomba != null)
                    {
                        try
                        {
                            // Up to three reads in a row; on success, i set to 3 ends the loop at
                            // once.
                            for (int i = 0; i < 3;)
                            {
                                decimal leitura = default;
                                if (GetEncerrante(objAut.Controlador, bomba.Código_Automação, out leitura))
                                {
                                    setting.Valor = leitura;
                                    setting.MsgRetorno = "Sucesso!!!";
                                    // The -1 marks the row as finished; it also drops out of the
                                    // pending filter.
                                    setting.QtdeDeTentativas = -1;
                                    i = 3;
                                }
                                else
                                {
                                    i++;
                                    // After the third failed read the row gets a try count of 3
                                    // and a failure message, which keeps it from being picked
                                    // again.
                                    if (i == 3)
                                    {
                                        setting.QtdeDeTentativas = i;
                                        setting.MsgRetorno = "FALHA!!!";
                                    }
                                }
                            }

                            dbModel.SaveChanges();
                        }
                        catch (Exception exc)
                        {
                            // An exception skips the save, so the row stays pending and is read
                            // again on the next call; this includes the exception thrown by the
                            // base hook when no subclass overrides it.
                            Utility_Events.SavePathLogs($"{nameof(GetEncerrante)} - {exc.FullMessage()}",
                                objAut.Controlador.NameThread, Commons.Enumerators.enum_ServiceOrApp.Service,
                                Commons.Enumerators.enum_Notification.Erro, nameof(GetEncerrante));
                        }
                    }
                    else
                    {
                        // Saving the message closes the row even though no reading was taken.
                        setting.MsgRetorno = "Bomba a ser configurada não encontrada.";
                        dbModel.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Faz a comunicação necessária com a automação para setar
        /// o preço da bomba que está abastecendo.
        /// </summary>
        public void SetAlteraPreco()
        {
            try
            {
                using (var dbModel = GetContextModel())
                {
                    // Handles every pending price row in one pass, under the same pending rules as
                    // the totalizer read; this covers any command starting with REAJUSTE and the
                    // mobile price command.
                    var settings = dbModel.Configuracoes_do_PDV_Automacao
                        .Where(c => (c.Comando.StartsWith("REAJUSTE") || c.Comando.Equals("CHANGE_PRICE_MOBILE")) && !string.IsNullOrEmpty(c.Bomba) && c.QtdeDeTentativas >= 0
                        && c.QtdeDeTentativas <= 10 && string.IsNullOrEmpty(c.MsgRetorno))
                        .ToList();

                    if (settings.Any())
                    {
                        foreach (var setting in settings)
                        {
                            Bombas bomba = null; ///< Bomba selecionada.
                            var objAut = GetAutomationExecute_ByIDBomba(dbModel, setting, ref bomba);

                            if (objAut != null && bomba != null)
                            {
                                for (int i = 0; i < 3;)
                                {
                                    try
                                    {
                                        string strComandoExec = string.Empty;
                                        int levelPrice = -1;

                                        // A price level is set only for REAJUSTE_BICO_ followed by
                                        // exactly one digit: REAJUSTE_BICO_2 gives level 2.
                                        // REAJUSTE_BICO_VP has two trailing characters, so the
                                        // level stays -1.
                                        if (setting.Comando.StartsWith("REAJUSTE_BICO_") && setting.Comando.Replace("REAJUSTE_BICO_", string.Empty).Length == 1 &&
                                            setting.Comando.Right(1).IsNumeric())
                                        {
                                            levelPrice = int.Parse(setting.Comando.Right(1));
                                        }

                                        // This exception is caught below on each of the three
                                        // passes, so the try count rises by 3 and the row keeps
                                        // the exception text as its message.
                                        if (string.IsNullOrEmpty(bomba.Código_Automação))
                                            throw new ExcecaoAutomacao("Bomba sem codigo de Automação.");
                                        else if (bomba.IsAbastecendo) // Caso a bomba esteja realizando um abastecimento.
                                            i = 3;                    // Sai da interação para tentar novamente na próxima chamada.
                                        else if (SetAlteraPreco(objAut.Controlador, bomba.Código_Automação, setting.Valor, ref strComandoExec,
                                            bomba.QtdeCasasVpl, levelPrice)) ///< Seta o preço
                                        {
                                            // After the hook succeeds, the full fuel price change
                                            // also updates the price display board. The VP command
                                            // records a history row pairing the custom price being
                                            // dropped with the pump's own price.
                                            if (setting.Comando == "REAJUSTE_COMBUSTIVEL")
                                                AlterPrice_Placar(bomba.Codigo);
                                            else if (setting.Comando == "REAJUSTE_BICO_VP")
                                                dbModel.L035_PersonalizacaoDePrecoNoBico.Add(new L035_PersonalizacaoDePrecoNoBico
                                                {
                                                    L035_IDBico = bomba.Codigo,
                                                    L035_IDProduto = bomba.Tanques.Produtos.Codigo,
                                                    L035_Valor_Antigo = (decimal)bomba.ValorPersonalizado,
                                                    L035_Valor_Novo = (decimal)bomba.Valor.Value,
                                                    L035_Historico = "Retorno ao valor original da bomba!!!"
                                                });

                                            // Any successful change also clears the custom price,
                                            // the sensor link and the client id on the pump.
                                            bomba.ValorPersonalizado = 0;
                                            bomba.BicosAtreladoSensor = null;
                                            bomba.IDIdentFID_Cliente = string.Empty;

                                            Utility_Events.SavePathLogs($"Preço de venda para o bico {bomba.Codigo} [{bomba.Código_Automação}] alterado com sucesso!\nNovo preço de venda {setting.Valor.ToString("#,##0.000")}"
                                                + (levelPrice < 0 ? "." : $" no nível: {levelPrice}.") + $"\n{strComandoExec}",
                                                objAut.Controlador.NameThread, Commons.Enumerators.enum_ServiceOrApp.Service, Commons.Enumerators.enum_Notification.Sucesso, nameof(SetAlteraPreco));

                                            setting.MsgRetorno = "Sucesso!!!";
                                            setting.QtdeDeTentativas = -1;
                                            i = 3;
                                        }
                                        else i++; // Incremento de tentativas dentro do próprio processo de setar o preço.
                                    }
                                    catch (ExcecaoAutomacao exc)
                                    {
                                        // Once the message is filled the row is no longer pending,
                                        // although the loop still finishes its remaining passes.
                                        setting.MsgRetorno = exc.Message;
                                        setting.QtdeDeTentativas += 1;
                                        Utility_Events.SavePathLogs($"Não foi possível obter o preço de venda para o bico {setting.Bomba}!\n{exc.Message}",
                                            objAut.Controlador.NameThread, Commons.Enumerators.enum_ServiceOrApp.Service, 
                                            Commons.Enumerators.enum_Notification.Erro, nameof(SetAlteraPreco));
                                        i++;
                                    }
                                }
                            }
                            else setting.MsgRetorno = "Bomba a ser configurada não encontrada.";

                            // Saving after each row keeps earlier rows committed if a later row
                            // fails. Any exception other than ExcecaoAutomacao leaves the loop and
                            // reaches the outer catch, which skips all remaining rows.
                            dbModel.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Utility_Events.SavePathLogs($"{nameof(SetAlteraPreco)} - {exc.FullMessage()}", "", Commons.Enumerators.enum_ServiceOrApp.Service,
                    Commons.Enumerators.enum_Notification.Erro, nameof(SetAlteraPreco));
            }
        }

        /// <summary>
        /// Consulta os bicos do PDV para obter o status e as respectivas informações
        /// trocadas com o protocolo.
        /// </summary>
        private void GetNozzleAutomation(Automacao_Svc automacao)
        {
            using (var db = GetContextModel())
            {
                // Only active pumps can mark a channel as in use.
                var lstBombas = db.Bombas.Where(b => b.Desativado == false).ToList();
                var canais = automacao.Protocolo?.GetCanais();
                
                // The list is cleared first so a second call rebuilds it instead of adding to it.
                automacao.LstCanaisBicos.Clear();
                for (int i = 0; i < canais.Length; i++)
                {
                    string canal = canais[i];
                    // Channel ids are 1-based positions in the array the protocol returns. A
                    // channel is marked "D" when any active pump's automation code occurs within
                    // its text; matching is by containment, not equality. Any other channel gets
                    // the protocol's error character.
                    automacao.LstCanaisBicos.Add(new CanaisBicos
                    {
                        idCanal = i + 1,
                        status = lstBombas.Any(b => !string.IsNullOrEmpty(b.Código_Automação) && canal.Contains(b.Código_Automação)) ? "D" : automacao.Protocolo.CaracterErro,
                        idBicos = canal
                    });
                }
            }
        }

        /// <summary>
        /// Altera o preço do displays no placar eletrônico.
        /// </summary>
        private void AlterPrice_Placar(string bico)
        {
            // Does nothing unless a display board controller is present.
            if (ControllerPlacar != null)
            {
                using (var dbModel = GetContextModel())
                {
                    // The pump code is padded to three digits, so "7" becomes "007", and only
                    // pumps stored under that padded form match; a non-numeric code throws here.
                    bico = int.Parse(bico).ToString("000");
                    // Picks each product that has a display board code and a tank feeding the
                    // given pump, then sends it to the board.
                    foreach (var produto in dbModel.Produtos
                        .Where(a => a.Codigo_PlacarEletronico > 0 && a.Tanques
                        .FirstOrDefault(b => b.Bombas.FirstOrDefault(c => c.Codigo == bico) != null) != null).ToList())
                    {
                        ControllerPlacar.Alter_ValuesDisplay(produto);                        
                    }
                }
            }
        }

        /// <summary>
        /// Inicializa o componente conforme parâmetros de configuração da automação.
        /// </summary>
        /// <param name="IDAutomacao"></param>
        public virtual void Initialize(int IDAutomacao)
        {

        }

        /// <summary>
        /// Remove o abastecimento do Buffer que está atualmente na sequência de rotação do bico.
        /// </summary>
        /// <param name="automacao"></param>
        public virtual void RemoveSupplie(Automacao_Svc automacao)
        {
            // Throws unless a subclass overrides it.
            throw new NotImplementedException("Método para remover abastecimentos não implementado na classe filha.");
        }

        /// <summary>
        /// Altera o preço o bico informado na automação informada.
        /// </summary>
        /// <param name="aut"></param>
        /// <returns></returns>
        protected virtual bool SetAlteraPreco(Automacao_Svc aut, string bico, decimal value, ref string strComandoExec, int QtdeCasasDecimaisVpl = 3, int NivelPreco = -1)
        {
            // Both public price and totalizer routines call this hook. The base version throws, so
            // a subclass must override it: return true once the price is applied and false to let
            // the caller retry, building the executed command text into the ref argument.
            throw new NotImplementedException("Método para alterar o preço do bico [" + bico + "] não implementado na classe filha.");
        }

        /// <summary>
        /// Obtém o encerrante do bico informado
        /// </summary>
        /// <param name="aut"></param>
        /// <param name="bico"></param>
        /// <returns></returns>
        protected virtual bool GetEncerrante(Automacao_Svc aut, string bico, out decimal leitura)
        {
            // Should return true with the reading in the out argument. A false result counts as a
            // failed try in the caller's three-try loop.
            throw new NotImplementedException("Método para obter o encerrante do bico [" + bico + "] não implementado na classe filha.");
        }
    }
}
