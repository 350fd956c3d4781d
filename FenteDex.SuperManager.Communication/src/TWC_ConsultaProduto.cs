/*
 * Drives a product lookup dialogue on a TWC terminal, one question per call. RunningScript reads
 * the last answer stored in the terminal's Values and picks the next EnumAnsher question from it.
 * It returns that question's prompt and command type, and an invalid menu choice or an empty code
 * repeats the same question. Once the step number passes the last declared question, Consulta
 * scans the whole answer history for the fuel-or-product choice and the code entered. It then
 * queries Bombas and Produtos in the model and returns report text in place of a prompt.
 * RunningScript needs at least one entry in Values, since it reads the Id of the last one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.SuperManager.Communication;
using FenteDex.SuperManager.ContextModel;
using FenteDex.Framework.Infra;
using System.Text;
using FenteDex.Framework.Infra.Extensions;

namespace FenteDex.SuperManager.Communication
{
    /// <summary>
    /// Classe para fazer o script do TWC e guardar as perguntas e respostas que podem ser feitas
    /// </summary>
    public class TWC_ConsultaProduto : TWC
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
            /* Ultimo dado recebido */
            var received = terminal.Values.LastOrDefault();
            // The reply's Id is the last received Id plus one, so message numbering keeps
            // advancing even when the same question is repeated.
            var send = new InPut_And_OutPut()
            {
                Id = received.Id + 1
            };


            // Routes by which question the last answer replied to. Menu steps accept only 1 or 2,
            // and any other number leaves IdAnsher unchanged, so the same prompt is shown again. A
            // non-numeric reply makes int.Parse throw out of this method.
            switch (received.IdAnsher)
            {
                case (int)EnumAnsher.Perg1Combustivel2Produto:

                    // Example: a reply of "2" passes the range check and leads to the product-code
                    // menu, while "3" fails it and the fuel/product menu is asked again.
                    if (int.Parse(received.ValueReceived) > 0 && int.Parse(received.ValueReceived) <= 2)
                    {
                        if (int.Parse(received.ValueReceived) == 1)
                        {
                            send.IdAnsher = (int)EnumAnsher.Bico;
                        }
                        else if (int.Parse(received.ValueReceived) == 2)
                        {
                            send.IdAnsher = (int)EnumAnsher.Perg1CodProduto2CodBarra;
                        }
                    }
                    else
                    {
                        send.IdAnsher = received.IdAnsher;
                    }

                    break;
                // Any nozzle reply moves straight to the card question; the nozzle number is only
                // checked later in Consulta.
                case (int)EnumAnsher.Bico:
                    send.IdAnsher = (int)EnumAnsher.CartaoIdentifid;
                    break;
                case (int)EnumAnsher.Perg1CodProduto2CodBarra:
                    if (int.Parse(received.ValueReceived) > 0 && int.Parse(received.ValueReceived) <= 2)
                    {
                        if (int.Parse(received.ValueReceived) == 1)
                        {
                            send.IdAnsher = (int)EnumAnsher.CodigoProduto;
                        }
                        else if (int.Parse(received.ValueReceived) == 2)
                        {
                            send.IdAnsher = (int)EnumAnsher.Perg1CodBarras2DigitarCod;
                        }
                    }
                    else
                    {
                        send.IdAnsher = received.IdAnsher;
                    }
                    break;
                // Third menu level: the first choice leads to CodigoBarra and the second to
                // CodigoBarraDigitado, and each of them is then answered in the shared case below.
                case (int)EnumAnsher.Perg1CodBarras2DigitarCod:
                    if (int.Parse(received.ValueReceived) > 0 && int.Parse(received.ValueReceived) <= 2)
                    {
                        if (int.Parse(received.ValueReceived) == 1)
                        {
                            send.IdAnsher = (int)EnumAnsher.CodigoBarra;
                        }
                        else if (int.Parse(received.ValueReceived) == 2)
                        {
                            send.IdAnsher = (int)EnumAnsher.CodigoBarraDigitado;
                        }
                    }
                    else
                    {
                        send.IdAnsher = received.IdAnsher;
                    }
                    break;
                // All three code entries share one rule: any non-empty text moves on to the card
                // question, and an empty reply repeats the prompt. The code itself is not checked
                // until Consulta.
                case (int)EnumAnsher.CodigoProduto:
                case (int)EnumAnsher.CodigoBarra:
                case (int)EnumAnsher.CodigoBarraDigitado:
                    if (!string.IsNullOrEmpty(received.ValueReceived))
                    {
                        send.IdAnsher = (int)EnumAnsher.CartaoIdentifid;
                    }
                    else
                    {
                        send.IdAnsher = received.IdAnsher;
                    }
                    break;
                // Reached by CartaoIdentifid and by any IdAnsher outside the declared set. After
                // the card (8) this gives 9, which triggers the lookup below; an unknown 0 would
                // give 1, the first menu.
                default:
                    send.IdAnsher = received.IdAnsher + 1;
                    break;
            }

            // A step number above the member count means every question has been answered. With 8
            // members, the 9 produced after the card read sends control to Consulta, whose text
            // replaces the prompt.
            if (send.IdAnsher > Enum.GetValues(typeof(EnumAnsher)).Length)
            {
                send.Terminal_DisplayMsg = Consulta(ref send, terminal.Values, context);
            }
            else
            {
                // Otherwise the prompt text and terminal command come from Display() and Command()
                // on the chosen member. The leading "|" is prepended here, while Consulta adds its
                // own through its format string.
                send.Terminal_DisplayMsg = "|" + ((EnumAnsher)send.IdAnsher).Display();
                send.Terminal_TypeCmd = ((EnumAnsher)send.IdAnsher).Command();
            }
            
            return send;
        }

        /// <summary>
        /// Faz consulta de produto no banco de dados e monta a mensagem de retorno para o terminal
        /// </summary>
        private string Consulta(ref InPut_And_OutPut send, List<InPut_And_OutPut> received, Model context)
        {
            // Each report line is wrapped as "|T1" plus its text, the same prefix the prompts use;
            // the error messages use it too.
            string format = "|T1{0}";
            // The command type is set before anything can fail, so it reaches the caller through
            // the ref parameter on both the report path and the error paths.
            send.Terminal_TypeCmd = "KN";
            try
            {
                StringBuilder Print = new StringBuilder();

                // Takes the latest answer to each question, so a question asked again after a bad
                // reply is read by its final value. Questions the user never reached come back
                // null.
                var perg1Combustivel2Produto = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Perg1Combustivel2Produto);
                var bico = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Bico);
                var prodCod = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.CodigoProduto);
                var prodCodBarra = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.CodigoBarra);
                var prodCodBarraLer = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.CodigoBarraDigitado);
                var produto = new Produtos();
                var modBico = new Bombas();

                var tplSituacao = string.Empty;
                // Branches on the first menu answer: 1 reports the fuel behind a nozzle, 2 reports
                // a product found by code or barcode, and any other value appends an
                // invalid-option line.
                switch (int.Parse(perg1Combustivel2Produto.ValueReceived))
                {
                    case 1:
                        // Nozzle codes are stored as three digits, so a reply of "7" is parsed and
                        // formatted as "007" before the Bombas lookup.
                        var idBico = int.Parse(bico.ValueReceived).ToString("000");

                        modBico = context.Bombas.FirstOrDefault(a => a.Código == idBico);
                        if (modBico == null)
                        {
                            throw new InvalidOperationException("Bico nao encontrado!");
                        }
                        // The product is the fuel of the tank linked to the nozzle, matched on
                        // product Código.
                        produto = context.Produtos.FirstOrDefault(a => a.Código == modBico.Tanques.IDCombustivel);
                        if (produto == null)
                        {
                            throw new InvalidOperationException("Bico nao encontrado!");
                        }

                        // Maps the tax code: FF to substitution, TT to the rate from Alíquota, II
                        // to exempt, and anything else, including null, to not levied. For
                        // example, TT with 18 gives "Trib. Aliq: 18%".
                        tplSituacao = produto.Situação_Tributária == "FF" ? "Subst. Tributaria" : produto.Situação_Tributária == "TT" ? "Trib. Aliq: " + produto.Alíquota + "%" : produto.Situação_Tributária == "II" ? "Isento" : "Nao Incidente";

                        Print.AppendFormat(format, $"Codigo: {produto.Código}|R");
                        // The description, the nozzle/pump/tank line and the tax text are passed
                        // to SubstringLenght with 25; the code, quantity and price lines are not.
                        Print.AppendFormat(format, $"{produto.Descrição.SubstringLenght(25, false)}|R");
                        Print.AppendFormat(format, $"{string.Format($"Bi:{modBico.Código} Bo:{modBico.IDBomba} Ta:{modBico.Tanques.Código}|R").SubstringLenght(25, false)}");
                        // Quantity and price are rounded to two places and then formatted with two
                        // decimals.
                        Print.AppendFormat(format, $"Qtde: {Math.Round(produto.Qtde_Atual.Value, 2).FormatValue(2)}|R");
                        Print.AppendFormat(format, $"R$: {Math.Round(produto.Valor_Venda.Value, 2).FormatValue(2)}|R");
                        Print.AppendFormat(format, $"ST: {tplSituacao.SubstringLenght(25, false)}|R");

                        break;
                    case 2:
                        // Only one code is used: the product code wins over a scanned barcode,
                        // which wins over a typed one, each taken from the last answers found
                        // above.
                        if (prodCod != null)
                        {
                            produto = context.Produtos.FirstOrDefault(a => a.Código == prodCod.ValueReceived);
                        }
                        else if (prodCodBarra != null)
                        {
                            produto = context.Produtos.FirstOrDefault(a => a.CodigoDeBarra == prodCodBarra.ValueReceived);
                        }
                        else if (prodCodBarraLer != null)
                        {
                            produto = context.Produtos.FirstOrDefault(a => a.CodigoDeBarra == prodCodBarraLer.ValueReceived);
                        }

                        if (produto == null)
                        {
                            throw new InvalidOperationException("Cod Barra nao encontrado!");
                        }
                        tplSituacao = produto.Situação_Tributária == "FF" ? "Subst. Tributaria" : produto.Situação_Tributária == "TT" ? "Trib. Aliq: " + produto.Alíquota + "%" : produto.Situação_Tributária == "II" ? "Isento" : "Nao Incidente";

                        Print.AppendFormat(format, $"Codigo: {produto.Código}|R");
                        Print.AppendFormat(format, $"{produto.Descrição.SubstringLenght(25, false)}|R");
                        Print.AppendFormat(format, $"Qtde: {Math.Round(produto.Qtde_Atual.Value, 2).FormatValue(2)}|R");
                        Print.AppendFormat(format, $"R$: {Math.Round(produto.Valor_Venda.Value, 2).FormatValue(2)}|R");
                        Print.AppendFormat(format, $"ST: {tplSituacao.SubstringLenght(25, false)}|R");
                        break;
                    default:
                        Print.AppendFormat(format, $"Opcao {perg1Combustivel2Produto.ValueReceived} Invalida!!! ");
                        break;
                }

                return Print.ToString();
            }
            catch (InvalidOperationException ex)
            {
                // Lookup failures thrown above end here, and their message becomes the single
                // report line.
                return string.Format(format, ex.Message);
            }
            catch (Exception)
            {
                // Any other exception, such as a missing first answer or an unparsable number,
                // yields one generic failure line instead of leaving the method.
                return string.Format(format, "Falha ao gerar relatorio!");
            }
        }

        /// <summary>
        /// Lista de rotas e perguntas possiveis 
        /// </summary>
        private enum EnumAnsher
        {
            /// <summary>
            /// Pergunta do tipo de consulta que sera realizada
            /// </summary>
            [TwcAtt(Display = "T11-Combustivel |R|T12-Produto", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.MenuOption)]
            Perg1Combustivel2Produto = 1,

            /// <summary>
            /// Pergunta para ler o numero da posicao do bico
            /// </summary>
            [TwcAtt(Display = "T1Bico: ", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.QtdNumSensivel)]
            Bico = 2,

            /// <summary>
            /// Pergunta do tipo de consulta que sera realizada
            /// </summary>
            [TwcAtt(Display = "T11-Cod. Produto|R|T12-Cod. Barra", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.MenuOption)]
            Perg1CodProduto2CodBarra = 3,

            /// <summary>
            /// Pergunta para ler o ID do produto
            /// </summary>
            [TwcAtt(Display = "T1-Cod. Produto: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.IntSensivel)]
            CodigoProduto = 4,

            /// <summary>
            /// Pergunta do tipo de consulta que sera realizada
            /// </summary>
            [TwcAtt(Display = "T11-Ler Cod. Barra|R|T12-Digitar Cod. Barra", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.MenuOption)]
            Perg1CodBarras2DigitarCod = 5,

            /// <summary>
            /// Pergunta para ler o codigo de barras sensivel
            /// </summary>
            [TwcAtt(Display = "T1Ler Cod. Barra: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.ReadScan)]
            CodigoBarra = 6,

            /// <summary>
            /// Pergunta para ler o codigo de barras sensivel
            /// </summary>
            [TwcAtt(Display = "T1Digitar Cod. Barra: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.IntSensivel)]
            CodigoBarraDigitado = 7,

            /// <summary>
            /// Pergunta do checkin e do tipo de uso do bico
            /// </summary>
            [TwcAtt(Display = "T1Cartao Identifid: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Mag_Reader)]
            CartaoIdentifid = 8,
        }
    }
}
