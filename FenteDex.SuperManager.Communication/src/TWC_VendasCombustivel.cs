/*
 * Runs the fuel sale dialogue on a TWC terminal, one question per call. RunningScript reads the
 * last stored answer, validates it, writes accepted values into the sale object taken from the
 * terminal, and returns the next EnumAnsher prompt. The path is nozzle, optional preset (quantity
 * or value), CPF/CNPJ, mileage, plate, ID card and password. When the password matches, it sends a
 * preset command through the Protocolo_TWC instance, completes the sale fields and marks the reply
 * finished. Success and cancellation both leave by throwing InvalidOperationException, and the
 * catch block shows its message on the terminal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.Security;
using FenteDex.SuperManager.ContextModel;

namespace FenteDex.SuperManager.Communication
{
    /// <summary>
    /// Classe para fazer o script do TWC e guardar as perguntas e respostas que podem ser feitas
    /// </summary>
    public class TWC_VendasCombustivel : TWC
    {
        /// <summary>
        /// Lista de enums, ou seja lista de possiveis perguntas feitas ou possiveis respostas que deveram ser recebidas
        /// </summary>
        public List<Enum> EnumRegisters
        {
            // Builds a new list on every read; the loop bound is the number of declared EnumAnsher
            // members, and each loop index is cast straight to EnumAnsher.
            get
            {
                var enuns = new List<Enum>();

                for (int i = 0; i < Enum.GetValues(typeof(EnumAnsher)).Length; i++)
                {
                    enuns.Add((EnumAnsher)i);
                }
                return enuns;
            }
        }

        /// <summary>
        /// Metodo para Validar e repassar o proximo atendimento
        /// </summary>
        public InPut_And_OutPut RunningScript(Terminais terminal, Model context, Protocolo_TWC ProtocoloTWC)
        {
            // Used only to build the preset command suffix in the password step.
            TwcAtt att = new TwcAtt();
            // Created outside the try block so the catch blocks can still return it with a
            // message.
            var send = new InPut_And_OutPut();
            var cmdPresset = string.Empty;

            try
            {
                /* Ultimo dado recebido */
                var received = terminal.Values.LastOrDefault();

                var funcionario = new Funcionários();
                var modBico = new Bombas();
                // The reply Id follows the last received Id. The terminal's sale object is set on
                // each reply so that values stored in earlier steps travel with it.
                send.Id = received.Id + 1;
                send.objVenda = terminal.objVenda;
                // Default command type. The catch paths keep it, because they only set the display
                // message.
                send.Terminal_TypeCmd = "KN";

                // Every declared question has its own case. Mandatory steps repeat on an empty or
                // invalid reply, while the optional ones (CPF/CNPJ, mileage, plate) move on either
                // way.
                switch (received.IdAnsher)
                {
                    // Choosing 1 opens the preset menu, choosing 2 skips the preset and jumps to
                    // CpfCnpj (6), and any other number repeats the question.
                    case (int)EnumAnsher.PergDefinirPresset1Sim2Nao:
                        if (int.Parse(received.ValueReceived) > 0 && int.Parse(received.ValueReceived) <= 2)
                        {
                            if (int.Parse(received.ValueReceived) == 1)
                            {
                                send.IdAnsher = (int)EnumAnsher.Perg1Quantidade2Valor;
                            }
                            else if (int.Parse(received.ValueReceived) == 2)
                            {
                                send.IdAnsher = (int)EnumAnsher.CpfCnpj;
                            }
                        }
                        else
                        {
                            send.IdAnsher = received.IdAnsher;
                        }
                        break;
                    case (int)EnumAnsher.Perg1Quantidade2Valor:
                        if (int.Parse(received.ValueReceived) > 0 && int.Parse(received.ValueReceived) <= 2)
                        {
                            if (int.Parse(received.ValueReceived) == 1)
                            {
                                send.IdAnsher = (int)EnumAnsher.PressetQtde;
                            }
                            else if (int.Parse(received.ValueReceived) == 2)
                            {
                                send.IdAnsher = (int)EnumAnsher.PressetValor;
                            }
                        }
                        else
                        {
                            send.IdAnsher = received.IdAnsher;
                        }
                        break;
                    // Both preset entries rejoin the main path at CpfCnpj: the quantity goes to
                    // T038_Qtde and the value to T038_ValorVenda. The raw text also stays in the
                    // answer history, which the password step reads again.
                    case (int)EnumAnsher.PressetQtde:
                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            send.objVenda.T038_Qtde = double.Parse(received.ValueReceived);
                            send.IdAnsher = (int)EnumAnsher.CpfCnpj;
                        }
                        else
                        {
                            send.IdAnsher = received.IdAnsher;
                        }
                        break;
                    case (int)EnumAnsher.PressetValor:
                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            send.objVenda.T038_ValorVenda = decimal.Parse(received.ValueReceived);
                            send.IdAnsher = (int)EnumAnsher.CpfCnpj;
                        }
                        else
                        {
                            send.IdAnsher = received.IdAnsher;
                        }
                        break;
                    case (int)EnumAnsher.Bico:
                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            // Pads the nozzle number to three digits, so "3" becomes "003", to
                            // match Bombas.Código.
                            var idBico = int.Parse(received.ValueReceived).ToString("000");

                            modBico = context.Bombas.FirstOrDefault(a => a.Código == idBico);

                            if (modBico != null)
                            {
                                // The padded nozzle code is stored in T038_CodigoProduto, and the
                                // password step reads it back from there to find the pump again.
                                send.objVenda.T038_CodigoProduto = idBico;
                                send.IdAnsher = received.IdAnsher + 1;
                            }
                            else
                            {
                                // An unknown nozzle cancels the dialogue, and the thrown message
                                // reaches the terminal through the catch below.
                                throw new InvalidOperationException("|T1Op. Cancelada!|R|T1Bico nao encontrado");
                            }
                        }
                        else
                        {
                            send.IdAnsher = received.IdAnsher;
                        }
                        break;
                    case (int)EnumAnsher.CpfCnpj:
                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            string forCPF = string.Empty;
                            // If formatting the whole reply gives an empty result and the reply is
                            // longer than three characters, the first three are dropped and the
                            // rest is tried again. For example, a 14-character reply is retried as
                            // its last 11. The field is set even when both attempts give an empty
                            // result.
                            forCPF = received.ValueReceived.ToCpfCnpj();
                            if (string.IsNullOrEmpty(forCPF) && received.ValueReceived.Length > 3)
                            {
                                forCPF = received.ValueReceived.Substring(3, received.ValueReceived.Length - 3).ToCpfCnpj();
                            }
                            send.objVenda.T038_CPFCNPJ = forCPF;
                        }
                        // Optional step: moves to Km whether or not anything was typed.
                        send.IdAnsher = received.IdAnsher + 1;
                        break;
                    case (int)EnumAnsher.Km:
                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            send.objVenda.T038_KM = double.Parse(received.ValueReceived);
                        }
                        send.IdAnsher = received.IdAnsher + 1;
                        break;
                    case (int)EnumAnsher.Placa:
                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            send.objVenda.T038_Placa = received.ValueReceived;
                        }
                        send.IdAnsher = received.IdAnsher + 1;
                        break;
                    case (int)EnumAnsher.CartaoIdentifid:
                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            // The card number must belong to an employee. It is saved for the
                            // password step, which looks the employee up again by that number.
                            funcionario = context.Funcionários.FirstOrDefault(a => a.IDIdentFID == received.ValueReceived);
                            if (funcionario != null)
                            {
                                send.objVenda.T038_IDIdentFID = received.ValueReceived;
                                send.IdAnsher = received.IdAnsher + 1;
                            }
                            else
                            {
                                throw new InvalidOperationException("|T1Op. Cancelada!|R|T1Func. nao encontrado");

                            }
                        }
                        else
                        {
                            send.IdAnsher = received.IdAnsher;
                        }
                        break;
                    case (int)EnumAnsher.Senha:
                        // Reloads the employee and the pump from the identifiers saved on the sale
                        // in earlier steps, and takes the latest nozzle, card and password answers
                        // from the history.
                        funcionario = context.Funcionários.FirstOrDefault(a => a.IDIdentFID == send.objVenda.T038_IDIdentFID);
                        modBico = context.Bombas.FirstOrDefault(a => a.Código == send.objVenda.T038_CodigoProduto);

                        var rcvCartaoIdentifid = terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.CartaoIdentifid);
                        var rcvBico = terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Bico);
                        var rcvSenha = terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Senha);

                        // The stored password is decrypted with TsCripto and compared as plain
                        // text with the last password reply; a mismatch cancels the sale.
                        if (TsCripto.Desencriptar(funcionario.Senha) == rcvSenha.ValueReceived)
                        {
                            long valor = 0;
                            // Builds the preset as six digits followed by PrintCmd for volume or
                            // value. Commas and dots are removed before parsing, so "12,50"
                            // becomes 1250 and then "001250". When no preset was chosen, "000000"
                            // is sent with the volume command.
                            if (terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Perg1Quantidade2Valor) != null)
                            {
                                if (terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Perg1Quantidade2Valor).ValueReceived == "1")
                                {
                                    valor = long.Parse(terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.PressetQtde).ValueReceived.Replace(",", "").Replace(".", ""));

                                    cmdPresset = valor.ToString("000000") + att.PrintCmd(TwcAtt.Enum_Ansher.PresetVol);
                                }
                                else if (terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Perg1Quantidade2Valor).ValueReceived == "2")
                                {
                                    valor = long.Parse(terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.PressetValor).ValueReceived.Replace(",", "").Replace(".", ""));

                                    cmdPresset = valor.ToString("000000") + att.PrintCmd(TwcAtt.Enum_Ansher.PresetVal);
                                }
                                else
                                {
                                    cmdPresset = "000000" + att.PrintCmd(TwcAtt.Enum_Ansher.PresetVol);
                                }
                            }
                            else
                            {
                                cmdPresset = "000000" + att.PrintCmd(TwcAtt.Enum_Ansher.PresetVol);
                            }

                            // The nozzle and card are sent as the user typed them, not in padded
                            // form, together with the preset, using the command template and
                            // timeout held by SendPresset.
                            ProtocoloTWC.SendCommand(string.Format(ProtocoloTWC.SendPresset.Cmd, rcvBico.ValueReceived, rcvCartaoIdentifid.ValueReceived, cmdPresset), ProtocoloTWC.SendPresset.Timeout);

                            /* ID BICO */
                            send.objVenda.T038_Tipo = "C";
                            // The pump, tank and fuel identifiers come from the Bombas row, and
                            // the starting meter reading and unit price are copied from it when
                            // the nozzle is released.
                            send.objVenda.T038_IDBico = modBico.Código;
                            send.objVenda.T038_IDBomba = modBico.IDBomba;
                            send.objVenda.T038_IDTanque = modBico.Tanque;
                            send.objVenda.T038_IDProduto = modBico.Tanques.IDCombustivel;

                            send.objVenda.T038_EncerranteInicial = modBico.Último_Encerrante;
                            send.objVenda.T038_ValorUnitario = Convert.ToDecimal(modBico.Valor);

                            // Both the movement date and the movement time are taken from the
                            // clock at release.
                            send.objVenda.T038_DataMovimento = DateTime.Now;
                            send.objVenda.T038_HoraMovimento = DateTime.Now;
                            send.objVenda.T038_IDFuncionario = funcionario.Código;
                            send.objVenda.T038_TipoDeUso = "T";
                            send.objVenda.T038_IDIdentFID = funcionario.IDIdentFID;

                            // When only a value preset was given, the quantity is derived as value
                            // divided by unit price, rounded to two places: 50.00 at 5.00 gives
                            // 10.
                            if (send.objVenda.T038_Qtde == null)
                            {
                                if (send.objVenda.T038_ValorVenda > 0)
                                {
                                    send.objVenda.T038_Qtde = Convert.ToDouble(Math.Round(send.objVenda.T038_ValorVenda / send.objVenda.T038_ValorUnitario, 2));
                                }
                            }

                            // With a known quantity, the expected closing meter is the starting
                            // reading plus that quantity; for example, 1000 plus 10 gives 1010.
                            if (send.objVenda.T038_Qtde > 0)
                            {
                                send.objVenda.T038_Encerrante = send.objVenda.T038_EncerranteInicial + send.objVenda.T038_Qtde;
                            }

                            // The finished flag is set before the throw, so the success reply
                            // returned by the catch still carries it. IdAnsher is not assigned on
                            // this path.
                            send.isFinish = true;
                            throw new InvalidOperationException("|T1Sucesso!|R|T1Bico Liberado");
                        }
                        else
                        {
                            throw new InvalidOperationException("|T1Op. Cancelada!|R|T1Senha Incorreta");
                        }
                    // Any IdAnsher outside the declared questions advances by one, so an unknown 0
                    // would lead to the Bico prompt.
                    default:
                        send.IdAnsher = received.IdAnsher + 1;
                        break;
                }

                // The next prompt's text and command come from Display() and Command() on the
                // chosen member. The "|" is added here, while thrown messages carry their own.
                send.Terminal_DisplayMsg = "|" + ((EnumAnsher)send.IdAnsher).Display();
                send.Terminal_TypeCmd = ((EnumAnsher)send.IdAnsher).Command();

                return send;
            }
            catch (InvalidOperationException ex)
            {
                // Cancellations and the success notice both arrive here, and their message is
                // shown as it is.
                send.Terminal_DisplayMsg = ex.Message;
                return send;
            }
            catch (Exception)
            {
                // Any other failure, such as an unparsable number or a missing employee or answer
                // record, ends with a generic message on the reply as built so far.
                send.Terminal_DisplayMsg = "|Falha efetuar venda!";
                return send;
            }
        }

        /// <summary>
        /// Lista de rotas e perguntas possiveis
        /// </summary>
        private enum EnumAnsher
        {
            /// <summary>
            /// Pergunta para ler o numero da posição do bico
            /// </summary>
            [TwcAtt(Display = "T1Bico: ", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.QtdNumSensivel)]
            Bico = 1,

            /// <summary>
            /// Pergunta se deseja definir presset na venda
            /// </summary>
            [TwcAtt(Display = "T1Definir Presset?|R|T1(1-Sim/2-Nao) ", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.MenuOption)]
            PergDefinirPresset1Sim2Nao = 2,

            /// <summary>
            /// Pergunta se deseja definir presset em 1 - Quantidade, 2 - Valor 
            /// </summary>
            [TwcAtt(Display = "T11-Qtde|R|T12-Valor", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.MenuOption)]
            Perg1Quantidade2Valor = 3,

            /// <summary>
            /// Quantidade do Presset
            /// </summary>
            [TwcAtt(Display = "T1Qtde: ", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.QtdSensivel)]
            PressetQtde = 4,

            /// <summary>
            /// Valor do Presset
            /// </summary>
            [TwcAtt(Display = "T1Valor: ", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.QtdSensivel)]
            PressetValor = 5,

            /// <summary>
            /// Pergunta para ler o cpf ou cnpj da compra
            /// </summary>
            [TwcAtt(Display = "T1Cpf/Cnpj: |R", TypeAnsher = TwcAtt.Enum_Ansher.NumSensivel)]
            CpfCnpj = 6,

            /// <summary>
            /// Pergunta para ler a Quilometragem da compra
            /// </summary>
            [TwcAtt(Display = "T1Quilometragem: |R", TypeAnsher = TwcAtt.Enum_Ansher.Qtd)]
            Km = 7,

            /// <summary>
            /// Pergunta para ler a placa
            /// </summary>
            [TwcAtt(Display = "T1Placa: |R", TypeAnsher = TwcAtt.Enum_Ansher.Alfa)]
            Placa = 8,

            /// <summary>
            /// Pergunta do checkin e do tipo de uso do bico
            /// </summary>
            [TwcAtt(Display = "T1Cartao Identifid: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Mag_Reader)]
            CartaoIdentifid = 9,

            /// <summary>
            /// Pergunta da senha
            /// </summary>
            [TwcAtt(Display = "T1Senha: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.IntSen_N)]
            Senha = 10,
        }
    }
}
