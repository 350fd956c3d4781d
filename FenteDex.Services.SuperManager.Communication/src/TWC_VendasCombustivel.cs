/*
 * Runs a terminal dialog that authorizes a fuel sale on a nozzle: it asks for the nozzle, an
 * optional preset by quantity or amount, customer document, mileage, plate, employee card and
 * password. Each RunningScript call reads the newest answer from terminal.Values, writes accepted
 * data into the sale object taken from terminal.objVenda and returns the next prompt. Invalid menu
 * choices or empty required entries repeat the step. At the password step it checks the card
 * holder's password, sends the preset command through ProtocoloTWC, fills the remaining sale
 * fields from the nozzle record and marks the exchange finished. Both outcomes and errors reach
 * the terminal as display text through exceptions caught at the end.
 */
using Microsoft.EntityFrameworkCore;
using FenteDex.Framework.Automacao;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Security;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenteDex.Services.SuperManager.Communication
{
    public class TWC_VendasCombustivel : TWC
    {
        /// <summary>
        /// Step ids kept in IdAnsher. Several steps advance with IdAnsher + 1 (Bico to the preset
        /// question, then CpfCnpj to Km to Placa to CartaoIdentifid to Senha), so these values must
        /// stay consecutive in this order. CpfCnpj, Km and Placa advance even on an empty reply.
        /// </summary>
        private enum EnumAnsher
        {
            [TwcAtt(Display = "T1Bico: ", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Numeric)]
            Bico = 1,

            [TwcAtt(Display = "T1Definir Presset?|R|T1(1-Sim/2-Nao) ", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Menu)]
            PergDefinirPresset1Sim2Nao = 2,

            [TwcAtt(Display = "T11-Qtde|R|T12-Valor", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Menu)]
            Perg1Quantidade2Valor = 3,

            [TwcAtt(Display = "T1Qtde: ", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Valor)]
            PressetQtde = 4,

            [TwcAtt(Display = "T1Valor: ", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Valor)]
            PressetValor = 5,

            [TwcAtt(Display = "T1Cpf/Cnpj: |R", TypeAnsher = TwcAtt.Enum_Ansher.CpfCnpj)]
            CpfCnpj = 6,

            [TwcAtt(Display = "T1Quilometragem: |R", TypeAnsher = TwcAtt.Enum_Ansher.Km)]
            Km = 7,

            [TwcAtt(Display = "T1Placa: |R", TypeAnsher = TwcAtt.Enum_Ansher.Placa)]
            Placa = 8,

            [TwcAtt(Display = "T1Cartao Identifid: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Funcionario)]
            CartaoIdentifid = 9,

            [TwcAtt(Display = "T1Senha: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Senha)]
            Senha = 10,
        }

        /// <summary>
        /// Casts each integer from 0 up to the member count minus one (0 to 9 here) to EnumAnsher.
        /// </summary>
        public List<Enum> EnumRegisters
        {
            get
            {
                List<Enum> result = new List<Enum>();
                for (int i = 0; i < Enum.GetValues(typeof(EnumAnsher)).Length; i++)
                {
                    result.Add((EnumAnsher)i);
                }

                return result;
            }
        }

        /// <summary>
        /// Hides the base RunningScript. Paths: Bico(1) goes to 2. Answer 1 there leads to
        /// Perg1Quantidade2Valor(3), then PressetQtde(4) or PressetValor(5), then CpfCnpj(6);
        /// answer 2 goes straight to CpfCnpj(6). After that come Km(7), Placa(8),
        /// CartaoIdentifid(9) and Senha(10), which ends the dialog.
        /// </summary>
        public new InPut_And_OutPut RunningScript(Terminais terminal, ContextModel context, Protocolo_TWC ProtocoloTWC)
        {
            // Used only for PrintCmd, which supplies the preset type suffix.
            TwcAtt twcAtt = new TwcAtt();
            InPut_And_OutPut send = new InPut_And_OutPut();
            string defPresset = string.Empty;
            try
            {
                InPut_And_OutPut received = terminal.Values.LastOrDefault();
                Funcionarios operador = new Funcionarios();
                FenteDex.Framework.InfraStandard.Model.Bombas objBico = new FenteDex.Framework.InfraStandard.Model.Bombas();

                // Id, sale and the "KN" command are set before the switch, so they are also
                // present in error replies returned by the catch blocks.
                send.Id = received.Id + 1;
                send.objVenda = terminal.objVenda;
                send.Terminal_TypeCmd = "KN";

                switch (received.IdAnsher)
                {
                    case (int)EnumAnsher.PergDefinirPresset1Sim2Nao:
                        // int.Parse throws FormatException on a non-numeric reply, which the
                        // general handler turns into "|Falha efetuar venda!"; numbers outside 1–2
                        // repeat the question.
                        if (int.Parse(received.ValueReceived) > 0 && int.Parse(received.ValueReceived) <= 2)
                        {
                            if (int.Parse(received.ValueReceived) == 1)
                                send.IdAnsher = (int)EnumAnsher.Perg1Quantidade2Valor;
                            else if (int.Parse(received.ValueReceived) == 2)
                                send.IdAnsher = (int)EnumAnsher.CpfCnpj;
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
                                send.IdAnsher = (int)EnumAnsher.PressetQtde;
                            else if (int.Parse(received.ValueReceived) == 2)
                                send.IdAnsher = (int)EnumAnsher.PressetValor;
                        }
                        else
                        {
                            send.IdAnsher = received.IdAnsher;
                        }
                        break;

                    case (int)EnumAnsher.PressetQtde:
                        // An empty reply keeps the same prompt; a non-numeric one fails in
                        // double.Parse and reaches the general handler.
                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            // Setting T038_Qtde here means the Senha step will not derive the
                            // quantity from the amount.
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
                            // Amount preset; at the Senha step the quantity is derived from it
                            // while T038_Qtde is still null.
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
                            // Zero-pads the typed number to match Bombas.Codigo, e.g. "7" becomes
                            // "007". The padded code is stored in T038_CodigoProduto and read back
                            // at the Senha step to find the nozzle again.
                            string idBico = int.Parse(received.ValueReceived).ToString("000");
                            objBico = context.Bombas.FirstOrDefault(a => a.Codigo == idBico);

                            if (objBico != null)
                            {
                                send.objVenda.T038_CodigoProduto = idBico;
                                send.IdAnsher = received.IdAnsher + 1;
                            }
                            else
                                throw new InvalidOperationException($"|T1Op. Cancelada!|R|T1Bico nao encontrado");
                        }
                        else
                        {
                            send.IdAnsher = received.IdAnsher;
                        }

                        break;
                    case (int)EnumAnsher.CpfCnpj:
                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            string CnpjCpfAux = string.Empty;
                            // When the conversion gives null or empty and the reply is longer than
                            // three characters, it is retried without its first three characters,
                            // e.g. a 14-character reply is retried on its last 11.
                            CnpjCpfAux = received.ValueReceived.ToCPFCNPJ();
                            if (string.IsNullOrEmpty(CnpjCpfAux) && received.ValueReceived.Length > 3)
                                CnpjCpfAux = received.ValueReceived.Substring(3, received.ValueReceived.Length - 3).ToCPFCNPJ();

                            send.objVenda.T038_CPFCNPJ = CnpjCpfAux;
                        }

                        // Optional step: it advances even on an empty reply, leaving the sale
                        // field unset.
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
                            // The card reply must match a registered employee's IDIdentFID; an
                            // unknown card cancels the operation instead of asking again.
                            operador = context.Funcionários.FirstOrDefault(a => a.IDIdentFID == received.ValueReceived);
                            if (operador != null)
                            {
                                send.objVenda.T038_IDIdentFID = received.ValueReceived;
                                send.IdAnsher = received.IdAnsher + 1;
                            }
                            else
                                throw new InvalidOperationException($"|T1Op. Cancelada!|R|T1Func. nao encontrado");
                        }
                        else
                        {
                            send.IdAnsher = received.IdAnsher;
                        }

                        break;

                    case (int)EnumAnsher.Senha:
                        // Employee and nozzle are resolved again from the ids saved on the sale at
                        // earlier steps.
                        operador = context.Funcionários.FirstOrDefault(a => a.IDIdentFID == send.objVenda.T038_IDIdentFID);
                        objBico = context.Bombas.FirstOrDefault(a => a.Codigo == send.objVenda.T038_CodigoProduto);

                        InPut_And_OutPut cartaoInformado = terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.CartaoIdentifid);
                        InPut_And_OutPut bicoInformado = terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Bico);
                        InPut_And_OutPut senhaInformada = terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Senha);

                        // The stored password is decrypted and compared exactly with the latest
                        // password reply; a mismatch cancels the sale.
                        if (TsCripto.Desencriptar(operador.Senha) == senhaInformada.ValueReceived)
                        {
                            // With no entry for the quantity/amount menu (the user declined a
                            // preset), the zero preset with the Float suffix is used.
                            if (terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Perg1Quantidade2Valor) != null)
                            {
                                // The preset is six zero-padded digits plus a type suffix, with
                                // separators stripped: quantity "12,50" becomes 1250, giving
                                // "001250" plus the Float suffix; amount "50.00" becomes 5000,
                                // giving "005000" plus the Decimal suffix.
                                if (terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Perg1Quantidade2Valor).ValueReceived == "1")
                                {
                                    long valorQtde = long.Parse(terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.PressetQtde).ValueReceived.Replace(",", "").Replace(".", ""));
                                    defPresset = $"{valorQtde.ToString("000000")}{twcAtt.PrintCmd(TwcAtt.Enum_Ansher.Float)}";
                                }
                                else if (terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Perg1Quantidade2Valor).ValueReceived == "2")
                                {
                                    long valorAux = long.Parse(terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.PressetValor).ValueReceived.Replace(",", "").Replace(".", ""));
                                    defPresset = $"{valorAux.ToString("000000")}{twcAtt.PrintCmd(TwcAtt.Enum_Ansher.Decimal)}";

                                }
                                else
                                {
                                    defPresset = "000000" + twcAtt.PrintCmd(TwcAtt.Enum_Ansher.Float);
                                }
                            }
                            else
                            {
                                defPresset = "000000" + twcAtt.PrintCmd(TwcAtt.Enum_Ansher.Float);
                            }

                            // Fills the protocol's preset command template with the nozzle number
                            // as typed (not zero-padded), the card value and the preset string,
                            // then sends it with the template's timeout.
                            ProtocoloTWC.SendCommand(string.Format(ProtocoloTWC.SendPresset.Cmd, bicoInformado.ValueReceived, cartaoInformado.ValueReceived, defPresset), ProtocoloTWC.SendPresset.Timeout);

                            #region Setar Valores para efetuar Venda    
                            // Worked example for the derived values below: amount 50.00 at unit
                            // price 5.99 gives quantity 8.35 after rounding, and an initial
                            // totalizer of 1000 then gives a final one of 1008.35.
                            send.objVenda.T038_Tipo = "C";                                              // Indica que vendas foi de combustivel
                            send.objVenda.T038_IDBico = objBico.Codigo;                                 // Indica codigo do bico
                            send.objVenda.T038_IDBomba = objBico.IDBomba;                               // Indica codigo da bomba
                            send.objVenda.T038_IDTanque = objBico.Tanque;                               // Indica codigo do tanque
                            send.objVenda.T038_IDProduto = objBico.Tanques.IDCombustivel;               // Indica codigo do produto
                            send.objVenda.T038_EncerranteInicial = objBico.Último_Encerrante;           // Indica encerrante inicial da venda
                            send.objVenda.T038_ValorUnitario = Convert.ToDecimal(objBico.Valor);        // Indica Valor Unitario
                            send.objVenda.T038_DataMovimento = DateTime.Now;                            // Indica Data Inicio Venda
                            send.objVenda.T038_HoraMovimento = DateTime.Now;                            // Indica Hora Inicio Venda
                            send.objVenda.T038_IDFuncionario = operador.Codigo;                         // Indica Codigo Operador - Codigo q vem do cartao
                            send.objVenda.T038_TipoDeUso = "T";                                         // Indica tipo de venda, "T" - Terminal
                            send.objVenda.T038_IDIdentFID = operador.IDIdentFID;                        // Indica cartao que identificou no terminal

                            /// Se no numero de series enviado no terminal é identificado que operador somente setou o valor:
                            /// - Calcular a quantidade de acordo com Valor Unitario do Combustivel 
                            /// 
                            if (send.objVenda.T038_Qtde == null && send.objVenda.T038_ValorVenda > 0)
                                send.objVenda.T038_Qtde = Convert.ToDouble(Math.Round(send.objVenda.T038_ValorVenda / send.objVenda.T038_ValorUnitario, 2));

                            /// Se houver quantidade definida:
                            /// - Calcular o encerrante final a partir do encerrante inicial
                            /// 
                            if (send.objVenda.T038_Qtde != null)
                                if (send.objVenda.T038_Qtde > 0)
                                    send.objVenda.T038_Encerrante = (send.objVenda.T038_EncerranteInicial + send.objVenda.T038_Qtde);
                            #endregion

                            // isFinish is set before the throw so the reply returned by the catch
                            // block carries it; success is reported through the same exception
                            // path as cancellations.
                            send.isFinish = true;
                            throw new InvalidOperationException($"|T1Sucesso!|R|T1Bico Liberado");
                        }
                        else
                            throw new InvalidOperationException($"|T1Op. Cancelada!|R|T1Senha Incorreta");

                    // Only ids outside 1–10 land here; they advance by one.
                    default:
                        send.IdAnsher = received.IdAnsher + 1;
                        break;
                }

                // Builds the next prompt from the new step's TwcAtt, with a leading '|'.
                send.Terminal_DisplayMsg = $"|{((EnumAnsher)send.IdAnsher).Display()}";
                send.Terminal_TypeCmd = ((EnumAnsher)send.IdAnsher).Command();
                return send;
            }
            catch (InvalidOperationException ex)
            {
                // Messages thrown in this method already hold terminal formatting (|T1…|R), so
                // they are shown as they are.
                send.Terminal_DisplayMsg = ex.Message;
                return send;
            }
            catch (Exception ex)
            {
                // Any other error, such as a parse failure, gets a fixed message and leaves
                // isFinish unset.
                send.Terminal_DisplayMsg = "|Falha efetuar venda!";
                return send;
            }
        }
    }
}
