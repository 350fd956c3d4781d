/*
 * Runs a step-by-step terminal dialog for an administrative product sale. Each call reads the
 * terminal's latest answer, checks it against the question it answers, fills the shared sale
 * object and returns the next question id, with its prompt and command taken from the enum member.
 * A menu at step 1 leads either to the product code (2) or to a barcode menu (3) with reading (4)
 * or typing (5), and the dialog then asks for quantity (6), CPF/CNPJ (7), card (8) and password
 * (9). Cancellations and the final success message travel as InvalidOperationException text, which
 * becomes the terminal display.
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
    public class TWC_VendasProduto : TWC
    {
        #region Enumerador

        /// <summary>
        /// Each member's number is the IdAnsher question id used by RunningScript, and its
        /// attribute supplies the prompt and input type.
        /// </summary>
        private enum EnumAnsher
        {
            [TwcAtt(Display = "T11-Cod. Produto|R|T12-Cod. Barra", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Menu)]
            Perg1CodProduto2CodBarra = 1,

            [TwcAtt(Display = "T1Cod. Produto: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.StringLimitada)]
            CodigoProduto = 2,

            [TwcAtt(Display = "T11-Ler Cod. Barra|R|T12-Digitar Cod. Barra", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Menu)]
            Perg1CodBarras2DigitarCod = 3,

            [TwcAtt(Display = "T1Ler Cod. Barra: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Numerico)]
            CodigoBarra = 4,

            [TwcAtt(Display = "T1Digitar Cod. Barra: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.StringLimitada)]
            CodigoBarraDigitado = 5,

            [TwcAtt(Display = "T1Quantidade: ", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Decimal)]
            QuantidadeProduto = 6,

            /// <summary>
            /// This is the only question without IsObg, and step 7 moves on even when the answer is
            /// empty.
            /// </summary>
            [TwcAtt(Display = "T1Cpf/Cnpj: |R", TypeAnsher = TwcAtt.Enum_Ansher.CpfCnpj)]
            CpfCnpj = 7,

            [TwcAtt(Display = "T1Cartao Identifid: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.CartaoIdentifid)]
            CartaoIdentifid = 8,

            [TwcAtt(Display = "T1Senha: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Senha)]
            Senha = 9
        }

        #endregion

        public List<Enum> EnumRegisters
        {
            get
            {
                List<Enum> enumer = new List<Enum>();

                for (int i = 0; i < Enum.GetValues(typeof(EnumAnsher)).Length; i++)
                {
                    enumer.Add((EnumAnsher)i);
                }

                return enumer;
            }
        }

        /// <summary>
        /// Realiza as perguntas que o desenvolvedor necessita para fazer a venda "administrativa" de produtos 
        /// </summary>
        /// <param name="terminal"></param>
        /// <returns></returns>
        public InPut_And_OutPut RunningScript(Terminais terminal, Model context, Protocolo_TWC ProtocoloTWC)
        {
            // The returned object always carries a display message, either the next prompt or
            // exception text.
            var send = new InPut_And_OutPut();
            try
            {
                // If the terminal has no values, received is null and the generic catch returns
                // the failure message.
                var received = terminal.Values.LastOrDefault();
                Produtos produto = new Produtos();
                Funcionários func = new Funcionários();

                // The outgoing id is one more than the received id, and the same sale object is
                // passed along so answers build up across calls.
                send.Id = received.Id + 1;
                send.objVenda = terminal.objVenda;
                send.Terminal_TypeCmd = "KN";

                #region Primeira_Pergunta

                // Each case handles the answer to the question whose id is received.IdAnsher.
                switch (received.IdAnsher)
                {
                    case 1: // Primeira

                        // Menu answers other than 1 or 2 ask the same question again. A
                        // non-numeric answer makes int.Parse throw, which ends in the generic
                        // failure message.
                        if (int.Parse(received.ValueReceived) > 0 && int.Parse(received.ValueReceived) <= 2)
                        {
                            if (int.Parse(received.ValueReceived) == 1)
                            {
                                send.IdAnsher = 2;
                            }
                            else if (int.Parse(received.ValueReceived) == 2)
                            {
                                send.IdAnsher = 3;
                            }
                        }
                        else
                        {
                            send.IdAnsher = received.IdAnsher;
                        }

                        break;

                    case 3:

                        if (int.Parse(received.ValueReceived) > 0 && int.Parse(received.ValueReceived) <= 2)
                        {
                            if (int.Parse(received.ValueReceived) == 1)
                            {
                                send.IdAnsher = 4;
                            }
                            else if (int.Parse(received.ValueReceived) == 2)
                            {
                                send.IdAnsher = 5;
                            }
                        }
                        else
                        {
                            send.IdAnsher = received.IdAnsher;
                        }

                        break;

                    // Only non-fuel products qualify: step 2 searches by Código, and steps 4 and 5
                    // search by CodigoDeBarra.
                    case 2:
                    case 4:
                    case 5:

                        if (received.IdAnsher == 2)
                        {
                            produto = context.Produtos.FirstOrDefault(a => a.IsCombustivel == false && a.Código == received.ValueReceived);
                        }
                        else if (received.IdAnsher == 4 || received.IdAnsher == 5)
                        {
                            produto = context.Produtos.FirstOrDefault(a => a.IsCombustivel == false && a.CodigoDeBarra == received.ValueReceived);
                        }

                        // An empty answer asks again, while an unknown product cancels the
                        // operation.
                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            if (produto != null)
                            {
                                send.objVenda.T038_CodigoProduto = produto.Código;
                                send.IdAnsher = 6;
                            }
                            else
                            {
                                throw new InvalidOperationException("|T1Op. Cancelada!|R|T1Produto nao encontrado");
                            }
                        }
                        else
                        {
                            send.IdAnsher = received.IdAnsher;
                        }

                        break;
                    case 6:

                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            // double.Parse uses the current culture, so the decimal separator
                            // depends on the machine settings.
                            send.objVenda.T038_Qtde = double.Parse(received.ValueReceived);
                            send.IdAnsher = received.IdAnsher + 1;
                        }
                        else
                        {
                            send.IdAnsher = received.IdAnsher;
                        }

                        break;

                    case 7:

                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            // The whole answer is tried first. If that yields nothing and the
                            // answer is longer than three characters, the first three characters
                            // are dropped and the rest is tried.
                            string CPF = string.Empty;
                            CPF = received.ValueReceived.ToCpfCnpj();

                            if (string.IsNullOrEmpty(CPF) && (received.ValueReceived.Length > 3))
                            {
                                CPF = received.ValueReceived.Substring(3, received.ValueReceived.Length - 3).ToCpfCnpj();
                            }

                            send.objVenda.T038_CPFCNPJ = CPF;
                        }

                        // The document is optional, so the dialog always moves to step 8.
                        send.IdAnsher = received.IdAnsher + 1;

                        break;

                    case 8:

                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            // The card is accepted only when it matches an employee's IDIdentFID.
                            func = context.Funcionários.FirstOrDefault(a => a.IDIdentFID == received.ValueReceived);

                            if ((func != null))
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

                    case 9:

                        // The password is the latest step-9 answer. The employee and product are
                        // re-read from the ids stored in the sale object at steps 8 and 2–5.
                        var senha = terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Senha);
                        func = context.Funcionários.FirstOrDefault(a => a.IDIdentFID == send.objVenda.T038_IDIdentFID);
                        produto = context.Produtos.FirstOrDefault(a => a.Código == send.objVenda.T038_CodigoProduto);

                        if ((func.Senha.Desencriptar() == senha.ValueReceived) == true)
                        {
                            send.objVenda.T038_Tipo = "P"; // Produto
                            send.objVenda.T038_IDProduto = produto.Código;
                            send.objVenda.T038_ValorUnitario = Convert.ToDecimal(produto.Valor_Venda);
                            send.objVenda.T038_DataMovimento = DateTime.Now;
                            send.objVenda.T038_HoraMovimento = DateTime.Now;
                            send.objVenda.T038_IDFuncionario = func.Código;
                            send.objVenda.T038_TipoDeUso = "T"; // IDF ou T
                            send.objVenda.T038_IDIdentFID = func.IDIdentFID;

                            if (send.objVenda.T038_Qtde != null)
                            {
                                // Rounds unit price times quantity to two decimals: a price of
                                // 4.999 and a quantity of 3 give 14.997, which becomes 15.00.
                                send.objVenda.T038_ValorVenda = Math.Round(send.objVenda.T038_ValorUnitario * Convert.ToDecimal(send.objVenda.T038_Qtde), 2);
                            }

                            // isFinish is set before the throw, so the returned object is marked
                            // finished and shows the success text.
                            send.isFinish = true;
                            throw new InvalidOperationException("|T1Sucesso!|R|T1Venda Liberada");
                        }
                        else
                        {
                            throw new InvalidOperationException("|T1Op. Cancelada!|R|T1Senha Incorreta");
                        }

                    // Any other id simply moves on by one.
                    default:

                        send.IdAnsher = received.IdAnsher + 1;

                        break;
                }

                #endregion

                // Runs only when no exception occurred, and sets the next question's prompt and
                // command from the enum member.
                send.Terminal_DisplayMsg = ("|" + ((EnumAnsher)send.IdAnsher).Display());
                send.Terminal_TypeCmd = ((EnumAnsher)send.IdAnsher).Command();
            }
            catch (InvalidOperationException ex)
            {
                send.Terminal_DisplayMsg = ex.Message;
            }

            catch (Exception)
            {
                send.Terminal_DisplayMsg = ("|Falha ao efetuar venda!");
            }

            return send;
        }
    }
}
