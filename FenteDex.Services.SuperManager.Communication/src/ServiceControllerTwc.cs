/*
 * Drives TWC terminals through ProtocoloTWC: it lists terminal IDs, keeps each terminal's menu
 * configuration in step with ProtocoloTWC.Version, and turns terminal input into pre-sale records.
 * TWC_CheckVersion reads the stored version and, when it differs, rewrites the home screen, menus
 * and version, then reads the version back. TWC_Request polls one terminal: it handles a cancel
 * reply, or passes longer input to ProtocoloTWC.ValidaEntradaIndex and saves a finished sale. All
 * traffic goes through the private SendCommand, which turns any exception into a logged error and
 * an empty reply, so callers treat an empty string as failure. Initialize clears AutomacaoCtrl
 * when TWC use is not configured.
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
	public class ServiceControllerTwc : ServiceController
	{
        public bool IsUpdated { get; set; }
        #region MÉTODOS

        /// <summary>
        /// Splits the reply into two-character terminal IDs, e.g. "0102" gives "01" and "02"; an
        /// empty reply, including a failed send, gives an empty list, and the loop expects a reply
        /// of even length.
        /// </summary>
        public List<string> TWC_GetTerminals()
        {
            string stringTerminals = SendCommand(ProtocoloTWC.GetTerminals.Cmd, ProtocoloTWC.GetTerminals.Timeout);
            List<string> result = new List<string>();
            for (int i = 0; i < stringTerminals.Length; i += 2)
            {
                result.Add(stringTerminals.Substring(i, 2));
            }
            return result;
        }

        /// <summary>
        /// Recupera a versão gravada no terminal
        /// </summary>
        private string TWC_GetVersion(string idTerminal)
        {
            // The version request goes through the local wrapper, so a failure here is logged
            // instead of thrown.
            SendCommand(string.Format(ProtocoloTWC.RequestVesionMenu.Cmd, idTerminal), ProtocoloTWC.RequestVesionMenu.Timeout);
            // The read sits between a request and a clear-pendency command, so the pendency is
            // cleared even when the read returns an empty string.
            string versionTerminal = SendCommand(string.Format(ProtocoloTWC.GetVesionMenu.Cmd, idTerminal), ProtocoloTWC.GetVesionMenu.Timeout);
            //Limpa a pendencia que deixou no terminal
            SendCommand(string.Format(ProtocoloTWC.ClearPendency.Cmd, idTerminal), ProtocoloTWC.ClearPendency.Timeout);
            return versionTerminal;
        }

        public bool TWC_SetMenu(TWC Menu, string nameMenu, string idTerminal, string idPositionMenu)
        {
            // The payload is the name passed through LenghtSpace(18), followed by the display and
            // the command of the menu's EnumRegisters[1], joined by "|".
            string idCmd = string.Format(ProtocoloTWC.SaveMenu.Cmd, idTerminal, idPositionMenu, nameMenu.LenghtSpace(18) + "|" + Menu.EnumRegisters[1].Display() + "|" + Menu.EnumRegisters[1].Command());
            // Only the exact reply "00" counts as success, so an empty reply from a failed send
            // returns false.
            return SendCommand(idCmd, ProtocoloTWC.SaveMenu.Timeout) == "00";
        }

        /// <summary>
        /// Returns false when the version can't be read (empty reply) and true when it already
        /// matches; otherwise it reconfigures the terminal, writes ProtocoloTWC.Version and returns
        /// whether a second read now matches.
        /// </summary>
        public bool TWC_CheckVersion(string idTerminal)
        {
            //Recupera a versão no terminal
            string versionTerminal = TWC_GetVersion(idTerminal);

            //Verifica se nao é nulo para prosseguir
            if (!string.IsNullOrEmpty(versionTerminal))
            {
                //Verifica se a versão gravada no terminal difere da quardada na classe ProtocoloTWC
                if (ProtocoloTWC.Version != versionTerminal)
                {
                    //Configura o terminal
                    TWC_ConfigureTerminal(idTerminal);

                    //Configura a nova versão
                    string cmdVersion = string.Format(ProtocoloTWC.SetVesionMenu.Cmd, idTerminal, ProtocoloTWC.Version);
                    // The reply to the write is ignored; success is judged only by the re-read
                    // below.
                    SendCommand(cmdVersion, ProtocoloTWC.SetVesionMenu.Timeout);

                    versionTerminal = TWC_GetVersion(idTerminal);
                    return ProtocoloTWC.Version == versionTerminal;
                }
                return true;
            }
            return false;
        }

        public void TWC_Request(string idTerminal)
        {
            using (var context = GetContextModel())
            {
                // The context is opened before polling so that ValidaEntradaIndex can query it and
                // a finished sale is saved through the same context.
                string buffer = SendCommand(string.Format(ProtocoloTWC.RequestResponse.Cmd, idTerminal), ProtocoloTWC.RequestResponse.Timeout);

                // A four-character reply ending in G counts as a cancellation: entries for this
                // terminal are dropped from the shared ProtocoloTWC.List and Op. Cancelada is
                // shown. Empty replies, and replies of up to four characters not ending in G, do
                // nothing.
                if (buffer.Length == 4 && buffer.EndsWith("G"))
                {
                    if (ProtocoloTWC.List != null && ProtocoloTWC.List.Count > 0)
                    {
                        ProtocoloTWC.List.RemoveAll(a => a.IdTerminal == idTerminal);
                    }

                    TWC_SetMessage(idTerminal, "Op. Cancelada", true);
                }
                else if (!string.IsNullOrEmpty(buffer) && buffer.Length > 4)
                {
                    InPut_And_OutPut objInPut = new InPut_And_OutPut();

                    // ValidaEntradaIndex fills objInPut through the ref argument and returns the
                    // next command to send, or an empty string when there is none.
                    string cmd = ProtocoloTWC.ValidaEntradaIndex(ref objInPut, idTerminal, buffer, context);
                    if (!string.IsNullOrEmpty(cmd))
                        SendCommand(cmd, ProtocoloTWC.SendFirstAnsher.Timeout);

                    // Only a finished input adds its pre-sale to T038_PreVenda and saves;
                    // unfinished steps persist nothing here.
                    if (objInPut.isFinish)
                    {
                        context.T038_PreVenda.Add(objInPut.objVenda);
                        context.SaveChanges();
                    }
                }
            }
        }

        public void TWC_SetMessage(string idTerminal, string message, bool isLarge)
        {
            // Each piece is wrapped in this template, T2 for the large font and T1 otherwise.
            string cmdStringFontCenter = isLarge ? "|R|T2{0}" : "|R|T1{0}";
            Comando cmdMessage = isLarge ? ProtocoloTWC.SendMessageFont2 : ProtocoloTWC.SendMessageFont1;
            string stringFontCenter = string.Empty;
            // Cuts the message into pieces of cmdMessage.Retorno characters, with a shorter last
            // piece: at a size of 10, a 25-character message yields 10, 10 and 5. Retorno must
            // parse as a positive integer, and an empty message yields no pieces.
            for (int i = 0; i < message.Length; i += int.Parse(cmdMessage.Retorno))
            {
                if ((i + int.Parse(cmdMessage.Retorno)) <= message.Length)
                    stringFontCenter += string.Format(cmdStringFontCenter, message.Substring(i, int.Parse(cmdMessage.Retorno)));
                else
                    stringFontCenter += string.Format(cmdStringFontCenter, message.Substring(i, message.Length - i));
            }

            string idCmd = string.Format(cmdMessage.Cmd, idTerminal, 99, "BELTADEX", stringFontCenter);
            // All pieces go out in a single command, and its reply is ignored.
            SendCommand(idCmd, cmdMessage.Timeout);
        }

        private string SendCommand(string command, int timeout)
        {
            try
            {
                return ProtocoloTWC.SendCommand(command, timeout);
            }
            catch (Exception ex)
            {
                Framework.InfraStandard.Commons.Utility_Events.SavePathLogs(ex.FullMessage(), string.Empty, enum_ServiceOrApp.Service, Framework.InfraStandard.Commons.Enumerators.enum_Notification.Error, "SendCommand");
            }
            // Reached only after an exception, so on failure every caller gets an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Método que carrega as configurações dos menus.
        /// </summary>
        private void TWC_ConfigureTerminal(string idTerminal)
        {
            // The configuration is sent as separate commands in a fixed order; a failed send is
            // logged by SendCommand and the remaining steps still run, and the results of
            // TWC_SetMenu are ignored.
            string cmd = string.Empty;

            //Titulo do Terminal
            cmd = string.Format(ProtocoloTWC.SaveHome.Cmd, idTerminal, "BELTADEX", (base.GetEmpresa.Fantasia.Centralize(26)), (base.GetEmpresa.CNPJ.Centralize(26)));
            // The home screen carries the company's Fantasia name and CNPJ, each passed through
            // Centralize(26).
            SendCommand(cmd, ProtocoloTWC.SaveHome.Timeout);

            //Aguarda TSSM
            cmd = string.Format(ProtocoloTWC.SaveMensagemEspera.Cmd, idTerminal, "    Aguarda TSSM");
            SendCommand(cmd, ProtocoloTWC.SaveMensagemEspera.Timeout);

            //Produtos
            TWC_SetMenu(new TWC_ConsultaProduto(), Protocolo_TWC.TwcMenu.ConsultaProduto.GetEnumDescription(), idTerminal, "20");
            TWC_SetMenu(new TWC_ConsultaCliente(), Protocolo_TWC.TwcMenu.ConsultaCliente.GetEnumDescription(), idTerminal, "21");
            TWC_SetMenu(new TWC_ConsultaFuncionario(), Protocolo_TWC.TwcMenu.ConsultaFuncionario.GetEnumDescription(), idTerminal, "22");

            // Positions 23, 24 and 25 are saved with an empty payload, unlike the positions
            // written by TWC_SetMenu.
            cmd = string.Format(ProtocoloTWC.SaveMenu.Cmd, idTerminal, "23", string.Empty);
            SendCommand(cmd, ProtocoloTWC.SaveMenu.Timeout);

            cmd = string.Format(ProtocoloTWC.SaveMenu.Cmd, idTerminal, "24", string.Empty);
            SendCommand(cmd, ProtocoloTWC.SaveMenu.Timeout);

            cmd = string.Format(ProtocoloTWC.SaveMenu.Cmd, idTerminal, "25", string.Empty);
            SendCommand(cmd, ProtocoloTWC.SaveMenu.Timeout);

            TWC_SetMenu(new TWC_VendasProduto(), Protocolo_TWC.TwcMenu.VendaProduto.GetEnumDescription(), idTerminal, "2A");
            TWC_SetMenu(new TWC_VendasCombustivel(), Protocolo_TWC.TwcMenu.VendaCombustivel.GetEnumDescription(), idTerminal, "2B");

            // The final message is sent whether or not the earlier steps succeeded.
            TWC_SetMessage(idTerminal, "Atualizado Com Sucesso!!!", true);
        }
        #endregion

        #region MÉTODOS - BASE

        public override void Initialize(int IDAutomacao)
        {
            try
            {
                using (var context = GetContextModel())
                {
                    // A missing configuration row raises a plain Exception, which is logged as an
                    // error and leaves AutomacaoCtrl unchanged.
                    var config = context.C027_Automacoes.FirstOrDefault(a => a.C027_ID == IDAutomacao);

                    if (config == null)
                    {
                        throw new Exception("Parametros de configuração do sistema não encontrados!\nEntre em contato com o suporte.");
                    }
                    else
                    {
                        // TWC not enabled, or a model absent from
                        // EnumsAutomation.AutomacaoProdutoTwc, raises NotSupportedException, which
                        // clears AutomacaoCtrl and logs a warning.
                        if (!config.C027_SM_Twc)
                        {
                            throw new NotSupportedException("Não esta marcado para utilizar o TWC.");
                        }

                        if (!EnumsAutomation.AutomacaoProdutoTwc.Contains(config.C027_IdModeloAutomacao))
                        {
                            throw new NotSupportedException("Somente produtos COMPANY com Identifid permite o uso desse produto.");
                        }
                    }

                    // The base automation setup runs only after all checks pass, and before
                    // base.Initialize.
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
                Framework.InfraStandard.Commons.Utility_Events.SavePathLogs(ex.FullMessage(), string.Empty, enum_ServiceOrApp.Service, Framework.InfraStandard.Commons.Enumerators.enum_Notification.Error, "Initialize");
            }
        }

        #endregion
    }
}
