/*
 * Guards fuel pump nozzles against encerrante readings that drift from the value stored for each
 * pump. Paf_GetCheckEncerrante reads the current encerrante of active pumps and sets a block flag
 * in the database on a mismatch. Paf_BlockNozzle sends a shut-down mode to the automation
 * controller of each flagged pump. Paf_UnlockNozzle works through queued unlock requests. LstBicos
 * is the in-memory state the last two share: blocking adds a pump so its shut-down is sent once,
 * and unlocking removes it. Initialize sets AutomacaoCtrl to null when the feature is disabled,
 * and the first two methods iterate AutomacaoCtrl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.Automacao;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;

namespace FenteDex.Services.SuperManager.Communication
{
	public class ServiceControllerPaf : ServiceController
	{
        #region Properties
        private List<Bicos> _bicos;
        private List<StatusBicos> _statusBicosErro;


        /// <summary>
        /// Responsavel por pegar a lista de bicos que ja foram bloqueados
        /// Ao ser desboqueado, o bico tem que ser removido da lista.
        /// </summary>
        public List<Bicos> LstBicos
        {
            get
            {
                // The setter accepts null, and the next read replaces it with a fresh empty list,
                // so readers never see null; replacing it forgets every recorded block.
                if (_bicos == null)
                {
                    _bicos = new List<Bicos>();
                }
                return _bicos;
            }
            set { _bicos = value; }
        }

        public List<StatusBicos> LstStatusBicosErro
        {
            get
            {
                if (_statusBicosErro == null)
                {
                    _statusBicosErro = new List<StatusBicos>();
                }
                return _statusBicosErro;
            }
            set { _statusBicosErro = value; }
        }

        public bool IsConected { get; set; }

        public bool IsPermitePaf
        {
            get
            {
                bool saida = false;

                return saida;
            }
        }

        public bool IsHomologacaoPaf
        {
            get
            {
                // The Wow6432Node key is tried first and the native path only when it is missing,
                // so if both keys exist the Wow6432Node value wins.
                Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\FenteDex\PAF-ECF");

                if (reg == null)
                    reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\FenteDex\PAF-ECF");

                if (reg != null)
                {
                    object homologacaoPaf = reg.GetValue("HomologacaoPAF");
                    // Only the exact string "1" turns homologation on; a missing key, a missing
                    // value or any other value yields false.
                    if (homologacaoPaf != null)
                        return homologacaoPaf.ToString() == "1" ? true : false;
                }

                return false;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Executa o comando para pegar o leitura atual do encerrente em
        /// todos os bicos. Caso tenha achado algum bico com o encerrante diferente,
        /// bloqueia aquele bico para nao fazer o abastecimento
        /// </summary>
        public void Paf_GetCheckEncerrante()
        {
            // Both buffers are declared outside the loops and reused for every pump and controller
            // reading.
            double valueLeitura = 0;
            string valueLeituraTmp = string.Empty;

            using (var context = GetContextModel())
            {
                // Only active pumps with an automation code are checked, in Codigo order.
                var lstBombas = context.Bombas.Where(a => a.Desativado == false && !string.IsNullOrEmpty(a.Código_Automação))
                                              .OrderBy(a => a.Codigo).ToList();
                foreach (var itemBomba in lstBombas)
                {
                    // Every controller is asked for every pump's reading, with no filter on the
                    // pump's C027_ID as in Paf_BlockNozzle.
                    foreach (var item in AutomacaoCtrl)
                    {
                        // Any exception, such as reading .Value on a null Último_Encerrante or a
                        // controller error, is swallowed so the remaining pump and controller
                        // pairs are still checked.
                        try
                        {
                            //Faço essa validação para evitar de pegar o encerrante de um bico que esta abastecendo
                            if (!itemBomba.IsAbastecendo)
                            {
                                item.Controlador.ReadEncerrante(itemBomba.Código_Automação, ref valueLeituraTmp);
                                // A reply that does not parse, or that parses to 0, leaves the
                                // block flag unchanged.
                                if (double.TryParse(valueLeituraTmp, out valueLeitura))
                                {
                                    if (valueLeitura != 0 && !itemBomba.IsAbastecendo)
                                    {
                                        double encerranteAn = itemBomba.Último_Encerrante.Value;
                                        // Truncated integer parts catch crossings of a whole unit:
                                        // stored 1234.97 and read 1235.01 differ by only 0.04 but
                                        // give 1234 and 1235, so the pump is blocked; with equal
                                        // integer parts a gap above 0.05 also blocks, e.g. 1234.50
                                        // against 1234.60.
                                        if ((int)encerranteAn != (int)valueLeitura)
                                        {
                                            itemBomba.IsBloquearAutomacao = true;
                                        }
                                        else if (Math.Abs(valueLeitura - encerranteAn) > 0.05)
                                            itemBomba.IsBloquearAutomacao = true;

                                        // Saved after each nonzero reading, so flags set before a
                                        // later exception are already persisted; this method only
                                        // ever sets the flag and never clears it.
                                        context.SaveChanges();
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Bloqueia os bicos ativos marcados para bloqueio na automação que ainda não estão na lista de bloqueados
        /// </summary>
        public void Paf_BlockNozzle()
        {
            // One exception ends the whole pass and is logged; pumps handled before it keep their
            // state.
            try
            {
                using (var context = GetContextModel())
                {
                    // Flagged pumps are selected afresh on each call, and the flag is not reset
                    // here, so LstBicos is what stops the same pump being shut down on every pass.
                    var bicos = context.Bombas.Where(b => b.IsBloquearAutomacao && !b.Desativado.Value).ToList();

                    foreach (var item in bicos)
                    {
                        // Only controllers whose configuration ID equals the pump's C027_ID
                        // receive the command.
                        foreach (var itemAutomation in AutomacaoCtrl.Where(a => a.Tabela.C027_ID == item.C027_ID))
                        {
                            if (!LstBicos.Any(a => a.idBico == item.Codigo))
                            {
                                // The pump is addressed on the controller by its automation code,
                                // not by its Codigo.
                                itemAutomation.Controlador.DefineMode(item.Código_Automação, Framework.InfraStandard.Commons.Enumerators.enum_Automacao_SmModoOperacao.DesligaBomba);
                            }
                        }

                        // The pump is recorded only after its own controller has received DefineMode.
                        if (!LstBicos.Any(a => a.idBico == item.Codigo))
                            LstBicos.Add(new Bicos() { idBico = item.Codigo, idAutomacao = item.Código_Automação, isBloqueado = true });
                    }
                }
            }
            catch (Exception ex)
            {
                Framework.InfraStandard.Commons.Utility_Events.SavePathLogs(String.Format("Paf_BlockNozzle(): {0}", ex.FullMessage()), string.Empty, enum_ServiceOrApp.Service, Framework.InfraStandard.Commons.Enumerators.enum_Notification.Error, "Paf_BlockNozzle");
            }
        }

        /// <summary>
        /// Responsável por desbloquear a bomba seguindo os comandos de desbloqueio pendentes.
        /// </summary>
        public void Paf_UnlockNozzle()
        {
            using (var context = GetContextModel())
            {
                // Pending requests are UNLOCKPUMP rows with a non-negative attempt count and no
                // reply message; every branch below sets MsgRetorno and QtdeDeTentativas to -1, so
                // each row is handled once and is excluded from later queries.
                var lst = context.Configuracoes_do_PDV_Automacao
                    .Where(c => c.Comando == "UNLOCKPUMP" && c.QtdeDeTentativas >= 0 && string.IsNullOrEmpty(c.MsgRetorno)).ToList();

                foreach (var item in lst)
                {
                    Bombas objBomba = null;
                    // Resolves from the request row both the pump, returned through the ref
                    // argument, and the controller used to reach it.
                    ObjAutomation objAutomacao = GetAutomationExecute_ByIDBomba(context, item, ref objBomba);

                    if (objAutomacao != null && objBomba != null)
                    {
                        try
                        {
                            objAutomacao.Controlador.DefineMode(objBomba.Código_Automação, enum_Automacao_SmModoOperacao.LiberaBomba);

                            // Removing the entry lets Paf_BlockNozzle send the shut-down again for
                            // this pump; the match compares the request's Bomba with idBico, which
                            // Paf_BlockNozzle fills from the pump's Codigo.
                            var bico = LstBicos.FirstOrDefault(a => a.idBico == item.Bomba);
                            if (bico != null) LstBicos.Remove(bico);

                            item.MsgRetorno = "Sucesso!!!";
                            item.QtdeDeTentativas = -1;
                        }
                        catch (Exception ex)
                        {
                            Framework.InfraStandard.Commons.Utility_Events.SavePathLogs(ex.FullMessage(), string.Empty, enum_ServiceOrApp.Service, Framework.InfraStandard.Commons.Enumerators.enum_Notification.Error, "Paf_UnlockNozzle");
                            // A controller failure is stored as Falha!!! with the same -1 count,
                            // so it is not picked up again.
                            item.MsgRetorno = "Falha!!!";
                            item.QtdeDeTentativas = -1;
                        }
                    }
                    else
                    {
                        Framework.InfraStandard.Commons.Utility_Events.SavePathLogs(string.Format("Bico não encontrado a partir de seu código: {0}", item.Bomba), string.Empty, enum_ServiceOrApp.Service, Framework.InfraStandard.Commons.Enumerators.enum_Notification.Error, "Paf_UnlockNozzle");
                        item.MsgRetorno = "Falha!!!";
                        item.QtdeDeTentativas = -1;
                    }

                    // Saving per request keeps the results of earlier requests if a later one
                    // throws out of the loop.
                    context.SaveChanges();
                }
            }
        }
        #endregion

        #region Methods - Base
        public override void Initialize(int IDAutomacao)
        {
            try
            {
                using (var context = GetContextModel())
                {
                    // Either check throwing NotSupportedException disables the controller: the
                    // handler below clears AutomacaoCtrl and logs a warning instead of an error.
                    if (!IsPermitePaf)
                        throw new NotSupportedException(String.Format("Estado não é obrigatorio o uso do PAF-ECF."));

                    if (IsHomologacaoPaf)
                        throw new NotSupportedException(String.Format("Ambiente de homologação, alternado THREAD de execucao de recursos PAF-ECF."));

                    // The base automation setup runs before base.Initialize and only when both
                    // checks pass.
                    InitializeBaseAutomation(context, IDAutomacao);
                    base.Initialize(IDAutomacao);
                }
            }
            catch (NotSupportedException ex)
            {
                AutomacaoCtrl = null;
                Framework.InfraStandard.Commons.Utility_Events.SavePathLogs(ex.Message + "\nEssa função foi desabilitada!", string.Empty, enum_ServiceOrApp.Service, Framework.InfraStandard.Commons.Enumerators.enum_Notification.Warning, "Initialize");
            }
            catch (Exception ex)
            {
                // Other failures are logged as errors and leave AutomacaoCtrl as it was.
                Framework.InfraStandard.Commons.Utility_Events.SavePathLogs(ex.FullMessage(), string.Empty, enum_ServiceOrApp.Service, Framework.InfraStandard.Commons.Enumerators.enum_Notification.Error, "Initialize");
            }
        }
        #endregion
    }
}
