/*
 * Drives the product-sale dialogue on a terminal as a state machine. Each call to RunningScript
 * reads the latest answer in the terminal's history and returns the next question, identified by
 * an EnumAnsher id whose TwcAtt attribute supplies the display text and answer type. The path runs
 * from choosing product code or barcode, through product lookup, quantity, optional CPF/CNPJ and
 * employee card, to a password check that completes the sale record. Rejections and the final
 * success are both signalled by InvalidOperationException, whose message becomes the terminal
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using FenteDex.Framework.Automacao;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Security;
using System.Transactions;
using FenteDex.Framework.Model;
using static FenteDex.Services.SuperManager.Communication.TWC_VendasProduto;

namespace FenteDex.Services.SuperManager.Communication
{
    public class TWC_VendasProduto : TWC
    {
        /// <summary>
        /// These values are the answer ids exchanged with Protocolo_TWC, which adds 128 to form the
        /// index sent to the terminal. Several cases below advance by adding 1, so the ids from
        /// QuantidadeProduto to Senha must stay consecutive.
        /// </summary>
        private enum EnumAnsher
        {
            [TwcAtt(Display = "T11-Cod. Produto|R" +
                              "|T12-Cod. Barra", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.ComboBox)]
            Perg1CodProduto2CodBarra = 1,
            [TwcAtt(Display = "T1Cod. Produto: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Free_TYPE)]
            CodigoProduto = 2,

            [TwcAtt(Display = "T11-Ler Cod. Barra|R" +
                              "|T12-Digitar Cod. Barra", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.ComboBox)]
            Perg1CodBarras2DigitarCod = 3,
            [TwcAtt(Display = "T1Ler Cod. Barra: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Enter)]
            CodigoBarra = 4,
            [TwcAtt(Display = "T1Digitar Cod. Barra: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Free_TYPE)]
            CodigoBarraDigitado = 5,

            [TwcAtt(Display = "T1Quantidade: ", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Numeric)]
            QuantidadeProduto = 6,
            [TwcAtt(Display = "T1Cpf/Cnpj: |R", TypeAnsher = TwcAtt.Enum_Ansher.CpfCnpj)]
            CpfCnpj = 7,
            [TwcAtt(Display = "T1Cartao Identifid: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Funcionario)]
            CartaoIdentifid = 8,
            [TwcAtt(Display = "T1Senha: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Senha)]
            Senha = 9
        }

        public List<Enum> EnumRegisters
        {
            get
            {
                var retorno = new List<Enum>();
                for (int i = 0; i < Enum.GetValues(typeof(EnumAnsher)).Length; i++)
                {
                    retorno.Add((EnumAnsher)i);
                }
                return retorno;
            }
        }

        public InPut_And_OutPut RunningScript(Terminais terminal, ContextModel context,Protocolo_TWC ProtocoloTWC)
        {
            var send = new InPut_And_OutPut();

            try
            {
                // The latest history entry carries the answer just typed, and the result's Id is
                // one past it. An empty history makes received null, which ends in the generic
                // failure message.
                var received = terminal.Values.LastOrDefault();
                var produto = new Produtos();
                var funcionario = new Funcionarios();
                send.Id = received.Id + 1;
                // Starting from the terminal's sale record lets values stored in earlier steps,
                // such as the product code and card id, be read again at the password step.
                send.objVenda = terminal.objVenda;
                // Set before any step, so an exception path still returns this type with the
                // message in Terminal_DisplayMsg.
                send.Terminal_TypeCmd = "KN";

                switch (received.IdAnsher)
                {
                    case (int)EnumAnsher.Perg1CodProduto2CodBarra: //Seleciona op
                        // A non-numeric or empty choice makes int.Parse throw and ends in the
                        // generic failure message, and any other number asks the same question
                        // again. Choosing 2 here leads to the barcode choice, not straight to a
                        // barcode.
                        switch (int.Parse(received.ValueReceived))
                        {
                            case 1:
                                send.IdAnsher = (int)EnumAnsher.CodigoProduto;
                                break;
                            case 2:
                                send.IdAnsher = (int)EnumAnsher.Perg1CodBarras2DigitarCod;
                                break;
                            default:
                                send.IdAnsher = (int)EnumAnsher.Perg1CodProduto2CodBarra;
                                break;
                        }
                        break;
                    case (int)EnumAnsher.Perg1CodBarras2DigitarCod: //Seleciona op
                        switch (int.Parse(received.ValueReceived))
                        {
                            case 1:
                                send.IdAnsher = (int)EnumAnsher.CodigoBarra;
                                break;
                            case 2:
                                send.IdAnsher = (int)EnumAnsher.CodigoBarraDigitado;
                                break;
                            default:
                                send.IdAnsher = (int)EnumAnsher.Perg1CodBarras2DigitarCod;
                                break;
                        }
                        break;
                    case (int)EnumAnsher.CodigoProduto:
                    case (int)EnumAnsher.CodigoBarra:
                    case (int)EnumAnsher.CodigoBarraDigitado: //Cod Barra //CodProduto
                        // Fuel products are excluded from both lookups. An empty value repeats the
                        // question without failing, while a value that finds no product cancels
                        // the operation.
                        if (received.IdAnsher == (int)EnumAnsher.CodigoProduto)
                            produto = context.Produtos.Where(a => a.IsCombustivel == false && a.Codigo == received.ValueReceived).FirstOrDefault();
                        else if (received.IdAnsher == (int)EnumAnsher.CodigoBarra || received.IdAnsher == (int)EnumAnsher.CodigoBarraDigitado)
                            produto = context.Produtos.Where(a => a.IsCombustivel == false && a.CodigoDeBarra == received.ValueReceived).FirstOrDefault();

                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            if (produto != null)
                            {
                                send.objVenda.T038_CodigoProduto = produto.Codigo;
                                send.IdAnsher = (int)EnumAnsher.QuantidadeProduto;
                            }
                            else
                                throw new InvalidOperationException("|T1Op. Cancelada!|R|T1Produto nao encontrado");
                        }
                        else
                            send.IdAnsher = received.IdAnsher;

                        break;

                    case (int)EnumAnsher.QuantidadeProduto: //Qtde
                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            send.objVenda.T038_Qtde = Convert.ToDouble(received.ValueReceived);
                            send.IdAnsher = received.IdAnsher + 1;
                        }
                        else
                            send.IdAnsher = received.IdAnsher;
                        break;

                    case (int)EnumAnsher.CpfCnpj: //CPF/CNPJ
                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            send.objVenda.T038_CPFCNPJ = received.ValueReceived.ToCPFCNPJ();
                            // If the converted text is empty and the input is longer than three
                            // characters, conversion is retried with the first three characters
                            // dropped. This step advances even on an empty value, since CPF/CNPJ
                            // is not marked obligatory.
                            if (string.IsNullOrEmpty(send.objVenda.T038_CPFCNPJ) && received.ValueReceived.Length > 3)
                            {
                                send.objVenda.T038_CPFCNPJ = received.ValueReceived.Substring(3, received.ValueReceived.Length-3).ToCPFCNPJ();
                            }
                        }

                        send.IdAnsher = received.IdAnsher + 1;
                        break;

                    case (int)EnumAnsher.CartaoIdentifid: //CardFid
                        if (!string.IsNullOrEmpty(received.ValueReceived))
                        {
                            // Only the card id is stored; the employee is looked up again at the
                            // password step.
                            funcionario = context.Funcionários.Where(a => a.IDIdentFID == received.ValueReceived).FirstOrDefault();
                            if (funcionario != null)
                            {
                                send.objVenda.T038_IDIdentFID = received.ValueReceived;
                                send.IdAnsher = received.IdAnsher + 1;
                            }
                            else
                                throw new InvalidOperationException("|T1Op. Cancelada!|R|T1Func. nao encontrado");
                        }
                        else
                            send.IdAnsher = received.IdAnsher;

                        break;

                    case (int)EnumAnsher.Senha:
                        // Compares the decrypted stored password with the latest typed password.
                        // If the employee or product lookup returns null, the dereference below
                        // throws and the generic failure message is shown instead of a
                        // cancellation.
                        var senhaInformada = terminal.Values.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Senha);
                        funcionario = context.Funcionários.Where(a => a.IDIdentFID == send.objVenda.T038_IDIdentFID).FirstOrDefault();

                        produto = context.Produtos.Where(a => a.Codigo == send.objVenda.T038_CodigoProduto).FirstOrDefault();

                        if (TsCripto.Desencriptar(funcionario.Senha) == senhaInformada.ValueReceived)
                        {
                            send.objVenda.T038_Tipo = "P";
                            send.objVenda.T038_IDProduto = produto.Codigo;
                            send.objVenda.T038_ValorUnitario = Convert.ToDecimal(produto.Valor_Venda);
                            send.objVenda.T038_DataMovimento = DateTime.Now;
                            send.objVenda.T038_HoraMovimento = DateTime.Now;
                            send.objVenda.T038_IDFuncionario = funcionario.Codigo;
                            send.objVenda.T038_TipoDeUso = "T";
                            send.objVenda.T038_IDIdentFID = funcionario.IDIdentFID;

                            // Worked rounding: a unit price of 3.333 and a quantity of 2 give
                            // 6.666, stored as 6.67. Without a quantity, the sale value is left
                            // unset.
                            if (send.objVenda.T038_Qtde.HasValue)
                                send.objVenda.T038_ValorVenda = Math.Round(send.objVenda.T038_ValorUnitario * Convert.ToDecimal(send.objVenda.T038_Qtde), 2);

                            // isFinish is set before the success exception, so the returned object
                            // still marks the sale complete while the message travels through the
                            // same catch as cancellations.
                            send.isFinish = true;
                            throw new InvalidOperationException("|T1Sucesso!|R|T1Venda Liberada");
                        }
                        else
                        {
                            throw new InvalidOperationException("|T1Op. Cancelada!|R|T1Senha Incorreta");
                        }
                    default:
                        // Ids not handled above simply advance to the next question.
                        send.IdAnsher = received.IdAnsher + 1;
                        break;
                }

                // The next question's text and answer type come from the EnumAnsher attribute
                // through the Display and Command extensions.
                send.Terminal_DisplayMsg = "|" + ((EnumAnsher)send.IdAnsher).Display();
                send.Terminal_TypeCmd = ((EnumAnsher)send.IdAnsher).Command();

                return send;
            }
            catch (InvalidOperationException ee)
            {
                // Cancellations and success return here with no next question set, so the message
                // takes the place of the question text.
                send.Terminal_DisplayMsg = ee.Message;
                return send;
            }
            catch (Exception)
            {
                // Any other error, such as a parse failure or a null record, shows a fixed failure
                // text.
                send.Terminal_DisplayMsg = "|Falha ao efetuar venda!";
                return send;
            }
        }
    }
}
