/*
 * Drives TWC terminals through the protocol in ProtocoloTWC: it lists the connected terminals,
 * checks each one's version and rewrites its screens and menus when the version differs, reads
 * what the user chose and stores a finished pre-sale, and shows text messages. Every exchange goes
 * through the private SendCommand, which logs any protocol exception and returns an empty string.
 * Callers therefore treat an empty reply as failure instead of catching errors. Initialize must
 * run first; it checks the automation row and clears AutomacaoCtrl when TWC is not allowed.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.SuperManager.ContextModel;
using FenteDex.SuperManager.Automacao;
using System.Diagnostics;
using FenteDex.Framework.Infra.Extensions;
using System.Data.Entity;

#endregion

namespace FenteDex.SuperManager.Communication
{
    public class ServiceControllerTwc : ServiceController
    {
        /// <summary>
        /// Not read or written in this class; Gerencia stores the result of TWC_CheckVersion here
        /// and, once it is true, stops checking versions for every terminal.
        /// </summary>
        public bool IsUpdated { get; set; }
        #region gets/sets
        #region Twc
        /// <summary>
        /// Retorna lista de terminais
        /// </summary>
        /// <returns></returns>
        public List<string> TWC_GetTerminals()
        {
            // The reply is a run of two-character terminal ids; an empty reply, such as one from a
            // failed send, yields an empty list.
            string response = SendCommand(ProtocoloTWC.GetTerminals.Cmd, ProtocoloTWC.GetTerminals.Timeout);

            List<string> retorno = new List<string>();

            // For example, "0102" becomes ["01", "02"].
            for (int i = 0; i < response.Length; i += 2)
            {
                retorno.Add(response.Substring(i, 2));
            }

            return retorno;
        }

        /// <summary>
        /// Three sends in this order: ask for the version screen, read it, then clear the pending
        /// state so the terminal accepts the next command.
        /// </summary>
        private string TWC_GetVersion(string idTerminal)
        {
            //Envia mensagem para terminal 
            SendCommand(string.Format(ProtocoloTWC.RequestVesionMenu.Cmd, idTerminal), ProtocoloTWC.RequestVesionMenu.Timeout);
            //Solicita nova tela
            string strVersion = SendCommand(string.Format(ProtocoloTWC.GetVesionMenu.Cmd, idTerminal), ProtocoloTWC.GetVesionMenu.Timeout);
            //Limpa pendencia
            SendCommand(string.Format(ProtocoloTWC.ClearPendency.Cmd, idTerminal), ProtocoloTWC.ClearPendency.Timeout);
            // Only the middle reply is returned, and it is empty if that send failed.
            return strVersion;
        }

        public bool TWC_SetMenu(TWC Menu, string nameMenu, string idTerminal, string idPositionMenu)
        {
            // The menu name goes through LenghtSpace(18, " ") and is joined with "|" to the
            // Display and Command of the menu's EnumRegisters entry at index 1.
            string strCommand = string.Format(ProtocoloTWC.SaveMenu.Cmd,
                                              idTerminal,
                                              idPositionMenu,
                                              nameMenu.LenghtSpace(18, " ") + "|" + Menu.EnumRegisters[1].Display() + "|" +
                                              Menu.EnumRegisters[1].Command());

            // Counts as success only when the terminal answers "00"; an empty reply from a failed
            // send counts as failure.
            return SendCommand(strCommand,  ProtocoloTWC.SaveMenu.Timeout) == "00";
        }

        public bool TWC_CheckVersion(string idTerminal)
        {
            string strVersion = TWC_GetVersion(idTerminal);            
            // An empty version means the terminal did not answer, so the method returns false
            // without touching its configuration.
            if (!string.IsNullOrEmpty(strVersion))
            {
                if (ProtocoloTWC.Version != strVersion)
                {
                    // On a mismatch the whole terminal is reconfigured and the expected version is
                    // written. The version is then read again, so true comes back only if the
                    // write took effect.
                    TWC_ConfigureTerminal(idTerminal);
                    string strCommand = string.Format(ProtocoloTWC.SetVesionMenu.Cmd, idTerminal, ProtocoloTWC.Version);
                    SendCommand(strCommand,  ProtocoloTWC.SetVesionMenu.Timeout);
                    strVersion = TWC_GetVersion(idTerminal);
                    return ProtocoloTWC.Version == strVersion;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Responsavel por pegar as opções que o cliente escolheu na TWC
        /// </summary>
        /// <param name="idTerminal"></param>
        public void TWC_Request(string idTerminal)
        {
            // The context is opened before the send so that ValidaEntradaIndex can query it and
            // the finished pre-sale can be saved through it.
            using (var context = new Model())
            {
                //Pega a ultima resposta do terminal para validar o index recebido                      
                string retorno = SendCommand(string.Format(ProtocoloTWC.RequestResponse.Cmd, idTerminal), ProtocoloTWC.RequestResponse.Timeout);

                //Operacao cancelada pelo usuario
                if (retorno.Length == 4 && retorno.EndsWith("G"))
                {
                    //Remove os registros pendentes do terminal
                    if (ProtocoloTWC.List != null && ProtocoloTWC.List.Count > 0)
                    {
                        // A four-character reply ending in "G" is handled as a cancel. This
                        // terminal's entries are dropped from the shared ProtocoloTWC.List so the
                        // next request starts fresh.
                        ProtocoloTWC.List.RemoveAll(a => a.IdTerminal == idTerminal);
                    } 
                    
                    TWC_SetMessage(idTerminal, "Op. Cancelada", true);
                    
                    return;
                }

                // Any other reply of four characters or fewer, including an empty one, is ignored.
                if (!string.IsNullOrEmpty(retorno) && retorno.Length > 4)
                {
                    InPut_And_OutPut response = new InPut_And_OutPut();
                    // ValidaEntradaIndex fills response through ref and returns the next command
                    // for the terminal, which is sent with the SendFirstAnsher timeout.
                    string cmd = ProtocoloTWC.ValidaEntradaIndex(ref response, idTerminal, retorno, context);

                    SendCommand(cmd, ProtocoloTWC.SendFirstAnsher.Timeout);

                    // Nothing is written to the database until isFinish is set; only then is
                    // objVenda added and saved.
                    if (response.isFinish)
                    {
                        context.T038_PreVenda.Add(response.objVenda);
                        context.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Metodo Responsavel por setar Mensagem na TWC
        /// </summary>
        /// <param name="idTerminal"></param>
        /// <param name="message"></param>
        /// <param name="isLarge"></param>
        public void TWC_SetMessage(string idTerminal, string message, bool isLarge)
        {
            // Large messages use the T2 prefix and font-2 command, and small ones use T1 and font
            // 1. comando.Retorno holds the chunk length as a numeric string.
            string cmdAdd = isLarge ? "|R|T2{0}" : "|R|T1{0}";
            Comando comando = isLarge ? ProtocoloTWC.SendMessageFont2 : ProtocoloTWC.SendMessageFont1;

            string strMessage = string.Empty;
            // The message is cut into chunks of that length, and each chunk is wrapped in cmdAdd.
            // With a length of 20, a 45-character message gives chunks of 20, 20 and 5. An empty
            // message adds no chunks but is still sent.
            for (int i = 0; i < message.Length; i += int.Parse(comando.Retorno))
            {
                if (i + int.Parse(comando.Retorno) <= message.Length)
                {
                    strMessage += string.Format(cmdAdd, message.Substring(i, int.Parse(comando.Retorno)));
                }
                else
                {
                    strMessage += string.Format(cmdAdd, message.Substring(i, message.Length - i));
                }
            }

            // The screen id is 99 and the title is "BELTADEX".
            SendCommand(string.Format(comando.Cmd, idTerminal, 99, "BELTADEX", strMessage),  comando.Timeout);
        }
        #endregion
        /// <summary>
        /// Timeouts and protocol errors are logged with their message only, and an empty string is
        /// returned, so they look the same as an empty reply.
        /// </summary>
        private string SendCommand(string command, int timeout)
        {
            try
            {
                return ProtocoloTWC.SendCommand(command, timeout);
            }
            catch (Exception ex)
            {
                LogGeral.WriteEntry(ex.Message, EventLogEntryType.Error);
            }
            return string.Empty;
        }

        private void TWC_ConfigureTerminal(string idTerminal)
        {
            // Steps in order: the home screen with Fantasia and CNPJ centred in 26 columns, the
            // waiting message, three query menus, three menu slots cleared with empty content, two
            // sale menus, then a large success message. No send result is checked here;
            // TWC_CheckVersion judges success only by reading the version again afterwards.
            string strCommand = string.Empty;

            //Monta a tela Home
            strCommand = string.Format(ProtocoloTWC.SaveHome.Cmd, idTerminal, "BELTADEX",
                                       Strings.Centralize(Empresas.Fantasia, 26),
                                       Strings.Centralize(Empresas.CNPJ, 26));
            SendCommand(strCommand, ProtocoloTWC.SaveHome.Timeout);
            //Setar a tela de espera
            strCommand = string.Format(ProtocoloTWC.SaveMensagemEspera.Cmd, idTerminal, "    Aguarda TSSM");
            SendCommand(strCommand, ProtocoloTWC.SaveMensagemEspera.Timeout);

            //Consulta - Preco 
            TWC_SetMenu(new TWC_ConsultaProduto(),  Protocolo_TWC.TwcMenu.ConsultaProduto.GetStringValueSM(), idTerminal, "20");
            //Consulta - Placa 
            TWC_SetMenu(new TWC_ConsultaCliente(),  Protocolo_TWC.TwcMenu.ConsultaCliente.GetStringValueSM(), idTerminal, "21");
            //Consulta - Funcionario 
            TWC_SetMenu(new TWC_ConsultaFuncionario(),  Protocolo_TWC.TwcMenu.ConsultaFuncionario.GetStringValueSM(), idTerminal, "22");

            //Limpa Valor de Recarga TIM
            strCommand = string.Format(ProtocoloTWC.SaveMenu.Cmd, idTerminal, "23", string.Empty);
            SendCommand(strCommand, ProtocoloTWC.SaveMenu.Timeout);
            //Limpa Valor de Tag Sem Parar
            strCommand = string.Format(ProtocoloTWC.SaveMenu.Cmd, idTerminal, "24", string.Empty);
            SendCommand(strCommand, ProtocoloTWC.SaveMenu.Timeout);
            //Limpa Valor de DDD DDD
            strCommand = string.Format(ProtocoloTWC.SaveMenu.Cmd, idTerminal, "25", string.Empty);
            SendCommand(strCommand, ProtocoloTWC.SaveMenu.Timeout);

            //Venda de Produto - Dinheiro/Cheque/Ticket/card
            TWC_SetMenu(new TWC_VendasProduto(),  Protocolo_TWC.TwcMenu.VendaProduto.GetStringValueSM(), idTerminal, "2A");
            //Venda de Combustivel - Dinheiro/Cheque/Ticket/Card
            TWC_SetMenu(new TWC_VendasCombustivel(),  Protocolo_TWC.TwcMenu.VendaCombustivel.GetStringValueSM(), idTerminal, "2B");

            TWC_SetMessage(idTerminal, "Atualizado Com Sucesso!!!", true);
        }

        #endregion

        #region Initializes & Finalizes

        /// <summary>
        /// Método responsável por inicializar as propriedades necessárias para a Comunicação
        /// </summary>
        public override void Initialize(int IDAutomacao)
        {
            try
            {
                using (Model context = new Model())
                {
                    // Checks run in order: the row must exist, C027_SM_Twc must be set, and the
                    // automation model must be in EnumsAutomation.AutomacaoProdutoTwc. The base
                    // automation and serial port are set up only after all three pass.
                    C027_Automacoes automacoes = context.C027_Automacoes.FirstOrDefault(a => a.C027_ID == IDAutomacao);
                    if (automacoes == null)
                    {
                        throw new Exception("Parametros de configuração do sistema não encontrados!\nEntre em contato com o suporte.");
                    }

                    if (automacoes.C027_SM_Twc == false)
                    {
                        throw new NotSupportedException("Não esta marcado para utilizar o TWC.");
                    }

                    if (!EnumsAutomation.AutomacaoProdutoTwc.Contains(automacoes.C027_IdModeloAutomacao))
                    {
                        throw new NotSupportedException("Somente produtos COMPANY com Identifid permite o uso desse produto.");
                    }

                    InitializeBaseAutomation(context, IDAutomacao, "TSSM_TWC");

                    //Inicializacao da porta serial
                    base.Initialize(IDAutomacao);
                }
            }
            catch (NotSupportedException ex)
            {
                // A failed flag or model check disables TWC. AutomacaoCtrl is cleared and a
                // warning is logged, and the exception is not rethrown.
                AutomacaoCtrl = null;
                LogGeral.WriteEntry(ex.Message + "\nEssa função foi desabilitada!", EventLogEntryType.Warning);
            }
            catch (Exception ex)
            {
                // Other failures, including a missing row, are logged as errors and swallowed, so
                // the caller continues without an exception.
                LogGeral.WriteEntry(ex.FullMessage(), EventLogEntryType.Error);
            }
        }
        #endregion
    }
}
