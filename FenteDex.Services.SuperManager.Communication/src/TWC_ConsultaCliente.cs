/*
 * Runs a question-and-answer client lookup on a terminal. Each call to RunningScript reads the
 * latest answer in terminal.Values and picks the next question from EnumAnsher. It then either
 * sends that question's display text and command or, once every question is answered, builds a
 * report through Consulta. The questions ask for the report kind, then whether to search by tax ID
 * or by code, then that value, then the CartaoIdentifid answer. Consulta reads the earlier answers
 * back out of the same list and looks the client up in ContextModel.Clientes. Long reports are
 * split into pages: the marker for the next page is written to send.ValueFilter and read back from
 * the latest entry's ValueFilter on the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenteDex.Framework.Infra;
using FenteDex.Framework.InfraStandard.Commons.Constants;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;

namespace FenteDex.Services.SuperManager.Communication
{
    /// <summary>
    /// The class keeps no fields, so all state between calls lives in the list of answers passed
    /// in.
    /// </summary>
    public class TWC_ConsultaCliente : TWC
    {
        /// <summary>
        /// Builds a new list on every read by casting the loop index to EnumAnsher, one entry per
        /// member, so it holds the values 0 through 4.
        /// </summary>
        public List<Enum> EnumRegisters
        {
            get
            {
                List<Enum> enumRegisters = new List<Enum>();
                for (int i = 0; i < Enum.GetValues(typeof(EnumAnsher)).Length; i++)
                    enumRegisters.Add((EnumAnsher)i);

                return enumRegisters;
            }
        }

        /// <summary>
        /// Question steps, whose numeric value is the IdAnsher stored with each answer. The member
        /// count, five, is the threshold above which RunningScript stops asking and builds the
        /// report. Display() and Command() turn a member into the text and command sent to the
        /// terminal.
        /// </summary>
        private enum EnumAnsher
        {
            /// <summary>
            /// Report kind, answered 1 to 5. Consulta maps 1 to financial data, 2 to permissions, 3
            /// to special prices, 4 to dependents and 5 to registration data.
            /// </summary>
            [TwcAtt(Display = @"T11-Dados Financeiro|R|T12-Permissoes|R|T13-Precos Especial|R|T14-Dependentes|R|T15-Dados Cadastrais", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Int)]
            Pergunta1 = 1,
            /// <summary>
            /// Search kind: answer 1 leads to CpfCnpj and answer 2 leads to CodigoCliente.
            /// </summary>
            [TwcAtt(Display = @"T11-Cpf/Cnpj|R|T12-Codigo Cad.", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Int)]
            Pergunta2 = 2,
            /// <summary>
            /// Reached only from option 2 of Pergunta2. Consulta matches this value against
            /// Clientes.Codigo.
            /// </summary>
            [TwcAtt(Display = @"T1Codigo: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.CodigoIntegrador)]
            CodigoCliente = 3,
            /// <summary>
            /// Reached only from option 1 of Pergunta2. Consulta formats this value before matching
            /// it against CGC or CPF.
            /// </summary>
            [TwcAtt(Display = @"T1Cpf/Cnpj: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.CPF_CNPJ)]
            CpfCnpj = 4,
            /// <summary>
            /// Last question. Consulta does not read its answer.
            /// </summary>
            [TwcAtt(Display = @"T1Cartao Identifid: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.CargaInterna)]
            CartaoIdentifid = 5,
        }

        /// <summary>
        /// Returns the next message for the terminal. The answer in the latest entry decides the
        /// next IdAnsher, and send.Id is one past that entry's Id. An unusable answer keeps the
        /// same IdAnsher, which shows the same question again.
        /// </summary>
        public InPut_And_OutPut RunningScript(Terminais terminal, ContextModel context, Protocolo_TWC ProtocoloTWC)
        {
            // Only the most recent answer drives the choice of step; Consulta later reads older
            // answers from the same list.
            var received = terminal.Values.LastOrDefault();
            var send = new InPut_And_OutPut()
            {
                Id = received.Id + 1,
            };

            switch (received.IdAnsher)
            {
                case (int)EnumAnsher.Pergunta1:
                    // The value must be a menu option from 1 to 5. Anything else, including a value
                    // that is not a number, repeats the same question.
                    int opcaoMenu;
                    if (int.TryParse(received.ValueReceived, out opcaoMenu) && opcaoMenu > 0 && opcaoMenu <= 5)
                    {
                        send.IdAnsher = (int)EnumAnsher.Pergunta2;
                    }
                    else
                    {
                        send.IdAnsher = received.IdAnsher;
                    }
                    break;
                case (int)EnumAnsher.Pergunta2: //cpf/cnpj, codigo
                    // Option 1 asks for the tax ID and option 2 asks for the internal code.
                    // Anything else, including a value that is not a number, repeats the question.
                    if (int.TryParse(received.ValueReceived, out opcaoMenu) && opcaoMenu > 0 && opcaoMenu <= 2)
                    {
                        if (opcaoMenu == 1)
                        {
                            send.IdAnsher = (int)EnumAnsher.CpfCnpj;
                        }
                        else if (int.Parse(received.ValueReceived) == 2)
                        {
                            send.IdAnsher = (int)EnumAnsher.CodigoCliente;
                        }
                    }
                    else
                    {
                        send.IdAnsher = received.IdAnsher;
                    }
                    break;
                // Both search inputs lead to the same CartaoIdentifid question. Only emptiness is
                // checked here, and the value is interpreted later in Consulta.
                case (int)EnumAnsher.CpfCnpj:
                case (int)EnumAnsher.CodigoCliente:
                    if (!string.IsNullOrEmpty(received.ValueReceived))
                    {
                        send.IdAnsher = (int)EnumAnsher.CartaoIdentifid;
                    }
                    else
                    {
                        send.IdAnsher = received.IdAnsher;
                    }
                    break;
                case (int)EnumAnsher.CartaoIdentifid:
                    // Like the other questions, an empty answer asks the same question again.
                    if (!string.IsNullOrEmpty(received.ValueReceived))
                    {
                        // Moves from 5 to 6, one past the member count, which starts the report.
                        send.IdAnsher = received.IdAnsher + 1;
                    }
                    else
                    {
                        send.IdAnsher = received.IdAnsher;
                    }
                    break;
                // Covers any IdAnsher outside the five questions. A reply to a report page has
                // IdAnsher 6 or more, so it moves to 7 or more and Consulta runs again for the
                // next page. An IdAnsher of 0 moves to Pergunta1.
                default:
                    send.IdAnsher = received.IdAnsher + 1;
                    break;
            }

            // With five members, any IdAnsher of 6 or more means all questions are answered.
            // Example: an answer at step 5 gives 6, so the report is built instead of a question.
            if (send.IdAnsher > Enum.GetValues(typeof(EnumAnsher)).Length)
            {
                // Vai para Relatorio
                send.Terminal_DisplayMsg = Consulta(ref send, terminal.Values, context);
            }
            else
            {
                // Vai para Pergunta
                send.Terminal_DisplayMsg = "|" + ((EnumAnsher)send.IdAnsher).Display();
                send.Terminal_TypeCmd = ((EnumAnsher)send.IdAnsher).Command();
            }

            return send;
        }

        /// <summary>
        /// Metodo que Retorna a Mensagem do Relatorio
        /// </summary>
        /// <returns></returns>
        private string Consulta(ref InPut_And_OutPut send, List<InPut_And_OutPut> received, ContextModel context)
        {
            // Every report line and every error message is wrapped in this same prefix.
            string format = @"|T1{0}";

            // This is the command for a report with nothing more to show. Branches that page
            // through data replace it when they ask whether to continue.
            send.Terminal_TypeCmd = "KN";

            try
            {
                StringBuilder texto = new StringBuilder();

                // _qtPrecos counts the items shown on this page in both the price and the
                // dependent branches. navigator keeps the key of the last item visited.
                int _qtPrecos = 0;
                string navigator = string.Empty;

                // Report kind and search kind come from the latest answers to those questions, so
                // a question asked again uses the answer that was accepted. hasNavigator is the
                // latest entry of all. On the first report it is the CartaoIdentifid answer; on
                // later pages it is the reply to the continue prompt, and its ValueFilter is read
                // as the page marker.
                var isReportPrice = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Pergunta1);
                var isType = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Pergunta2);
                var hasNavigator = received.LastOrDefault();

                Clientes client = new Clientes();
                string documento = string.Empty;

                // Pergunta2 only moves on after 1 or 2, so the latest answer to it holds one of
                // these.
                switch (int.Parse(isType.ValueReceived))
                {
                    case 1: //tipo fiscal
                        documento = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.CpfCnpj).ValueReceived;

                        // Reads 11 characters starting at index 3 as a possible CPF; a value
                        // shorter than 14 characters makes Substring throw and ends in the generic
                        // failure message. If that slice is not a CPF, the whole value is checked
                        // as a CNPJ. A value that is neither is searched exactly as typed.
                        if (documento.Substring(3, 11).GetIdentificationDocType() == TipoDeDocumentoIDEnum.CPF)
                        {
                            documento = documento.Substring(3, 11).ToCPFCNPJ();
                        }
                        else if (documento.GetIdentificationDocType() == TipoDeDocumentoIDEnum.CNPJ)
                        {
                            documento = documento.ToCPFCNPJ();
                        }

                        // The document is compared with both the CGC and the CPF columns, and the
                        // first match is used.
                        client = context.Clientes.FirstOrDefault(a => a.CGC == documento || a.CPF == documento);
                        break;
                    case 2:
                        //codigo cad
                        documento = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.CodigoCliente).ValueReceived;
                        client = context.Clientes.FirstOrDefault(a => a.Codigo == documento);
                        break;
                }

                // Lookup problems are raised as InvalidOperationException so that the catch at the
                // end shows their text, with the searched value, on the terminal.
                if (client == null)
                {
                    throw new InvalidOperationException($"Cliente nao encontrado!|R|T1[{documento}]");
                }
                // A client in Arquivo_Morto is refused. Otherwise the first line shows the client
                // code and its CPF, or its CGC when CPF is empty.
                if (client.Arquivo_Morto.Value)
                {
                    throw new InvalidOperationException($"Cliente desativado!|R|T1[{documento}]");
                }
                else
                {
                    texto.AppendFormat(format, $"[{client.Codigo}]-{(string.IsNullOrEmpty(client.CPF) ? client.CGC : client.CPF)}|R");
                }

                // Uses the accepted Pergunta1 answer, which is 1 to 5.
                switch (int.Parse(isReportPrice.ValueReceived))
                {
                    case 1: //principal
                        texto.AppendFormat(format, $"{client.Nome.FormatText(25)}|R");
                        texto.AppendFormat(format, $"Bloqueado? {(client.Bloqueado.Value ? "SIM" : "NAO")}|R".FormatText(25));
                        texto.AppendFormat(format, $"Limite: {Math.Round(client.Limite.Value, 2).FormatValue(2)}|R".FormatText(25));
                        // Saldo here is what is left of the limit, and Devedor is the stored
                        // balance. Example: Limite 1000 and Saldo 250 print Saldo 750 and Devedor
                        // 250.
                        texto.AppendFormat(format, $"Saldo: {Math.Round((client.Limite.Value - client.Saldo.Value), 2).FormatValue(2)}|R".FormatText(25));
                        texto.AppendFormat(format, $"Devedor: {Math.Round(client.Saldo.Value, 2).FormatValue(2)}|R");
                        break;
                    case 2: //permissoes
                        texto.AppendFormat(format, $"{client.Nome.FormatText(25)}|R");
                        // Each permission flag prints SIM or NAO.
                        texto.AppendFormat(format, $"Cheque? {(client.Cheque.Value ? "SIM" : "NAO")}|R");
                        texto.AppendFormat(format, $"Requisicao? {(client.Requisição.Value ? "SIM" : "NAO")}|R");
                        texto.AppendFormat(format, $"V.Frete? {(client.Vale_Frete.Value ? "SIM" : "NAO")}|R");
                        texto.AppendFormat(format, $"V.Cliente? {(client.Vale_Cliente.Value ? "SIM" : "NAO")}|R");
                        texto.AppendFormat(format, $"Cliente Especial? {(client.ClienteEspecial.Value ? "SIM" : "NAO")}|R");
                        break;
                    case 3: //precos
                        // On a later page, the latest entry is the reply to the continue prompt.
                        // Any reply other than 1 ends the report with a cancel message, and a
                        // reply that is not a number fails in int.Parse and shows the generic
                        // failure message.
                        if (hasNavigator.IdAnsher > Enum.GetValues(typeof(EnumAnsher)).Length && int.Parse(hasNavigator.ValueReceived) != 1)
                        {
                            throw new InvalidOperationException("Cancelado Continuacao!");
                        }

                        var prices = client.Clientes_Valores_Personalizados.ToList();
                        var nextStart = 0;

                        // The marker is the Codigo of the first item not yet shown. An empty
                        // marker means the first page.
                        if (!string.IsNullOrEmpty(hasNavigator.ValueFilter))
                        {
                            nextStart = int.Parse(hasNavigator.ValueFilter);
                        }

                        if (!prices.Any(a => a.Codigo >= nextStart))
                        {
                            throw new InvalidOperationException("Sem VL. pers. p cliente!");
                        }

                        // navigator is set before the stop check, so when the loop stops at the
                        // third item it holds that item's Codigo, which starts the next page.
                        // Example: codes 10, 20 and 30 from nextStart 0 show 10 and 20 and leave
                        // navigator at 30.
                        foreach (var item in prices.Where(a => a.Codigo >= nextStart).ToList())
                        {
                            // TipoValor 0, 1 and 2 each have their own label; any other value
                            // shows VCad.
                            var tipo = item.TipoValor == 0 ? "%A/D" : (item.TipoValor == 1 ? "VUnit" : (item.TipoValor == 2 ? "$A/D" : "VCad"));

                            navigator = item.Codigo.ToString();

                            if (_qtPrecos >= 2)
                            {
                                break;
                            }
                            else
                            {
                                texto.AppendFormat(format, $"[{item.Produtos.Descrição.FormatText(21)}]|R");
                                texto.AppendFormat(format, $"Valor: {Math.Round(item.Valor.Value, 2).FormatValue(2).FormatText(7)} Tipo:{tipo}|R");
                            }

                            _qtPrecos += 1;
                        }

                        // Paging is offered only when exactly two items were shown and more than
                        // two remain from nextStart onward, so the last page does not offer to
                        // continue.
                        if (_qtPrecos == 2 && prices.Count(a => a.Codigo >= nextStart) > 2)
                        {
                            // Replaces the KN command set at the start, and stores the marker in
                            // ValueFilter for the next call.
                            send.Terminal_TypeCmd = "EN010";
                            send.ValueFilter = navigator;
                            texto.AppendFormat(format, "Continuar?[1-S/2-N]: ");
                        }
                        else
                        {
                            // Clearing the marker leaves nothing to resume from.
                            send.ValueFilter = string.Empty;
                        }
                        break;
                    case 4: //deps
                        // Uses the same cancel rule, marker and two-item pages as the price
                        // branch, keyed on the dependent ID instead of Codigo.
                        if (hasNavigator.IdAnsher > Enum.GetValues(typeof(EnumAnsher)).Length && int.Parse(hasNavigator.ValueReceived) != 1)
                        {
                            throw new InvalidOperationException("Cancelado Continuacao!");
                        }

                        var deps = client.Dependentes.ToList();
                        var nextStartDep = 0;

                        if (!string.IsNullOrEmpty(hasNavigator.ValueFilter))
                        {
                            nextStartDep = int.Parse(hasNavigator.ValueFilter);
                        }

                        if (!deps.Any(a => a.ID >= nextStartDep))
                        {
                            throw new InvalidOperationException("Sem DEP. p cliente!");
                        }

                        foreach (var item in deps.Where(a => a.ID >= nextStartDep).ToList())
                        {
                            navigator = item.ID.ToString();

                            if (_qtPrecos >= 2)
                            {
                                break;
                            }
                            else
                            {
                                texto.AppendFormat(format, $"[{item.Nome.FormatText(21)}]|R");
                                texto.AppendFormat(format, $"{item.Veículo.FormatText(15)}:{item.Placa.FormatText(8)}|R");
                            }

                            _qtPrecos += 1;
                        }

                        // Offers another page when two items were shown and the client has more
                        // than two dependents in total.
                        if (_qtPrecos == 2 && deps.Count() > 2)
                        {
                            send.Terminal_TypeCmd = "EN010";
                            send.ValueFilter = navigator;
                            texto.AppendFormat(format, "Continuar?[1-S/2-N]: ");
                        }
                        else
                        {
                            send.ValueFilter = string.Empty;
                        }
                        break;
                    // Registration data spans three pages chosen by the marker. An empty marker
                    // shows name, IE, RG and contact and sets the marker to 1. A marker of 1 shows
                    // the address and sets it to 2. A marker of 2 shows the e-mails and clears it.
                    case 5: //dados cad
                        bool hasNavigate = false;

                        if (string.IsNullOrEmpty(hasNavigator.ValueFilter))
                        {
                            texto.AppendFormat(format, $"{client.Nome.FormatText(24)}|R");
                            texto.AppendFormat(format, $"IE: {(string.IsNullOrEmpty(client.IE) ? string.Empty : client.IE.FormatText(20))}|R");
                            texto.AppendFormat(format, $"RG: {(string.IsNullOrEmpty(client.RG) ? string.Empty : client.RG.FormatText(20))}|R");
                            texto.AppendFormat(format, $"Cont: {(string.IsNullOrEmpty(client.Contato) ? string.Empty : client.Contato.FormatText(18))}|R");
                            send.ValueFilter = "1";
                            hasNavigate = true;
                        }
                        else
                        {
                            // A marker other than 1 or 2 adds no lines and leaves hasNavigate
                            // false, so only the header line is returned and no continue prompt is
                            // shown.
                            switch (int.Parse(hasNavigator.ValueFilter))
                            {
                                case 1:
                                    texto.AppendFormat(format, $"End: {(client.Endereço.FormatText(15) + client.Numero.FormatText(5))}|R");
                                    texto.AppendFormat(format, $"Bairro: {client.Bairro.FormatText(16)}|R");
                                    texto.AppendFormat(format, $"CEP: {(string.IsNullOrEmpty(client.CEP) ? string.Empty : client.CEP.FormatText(18))}|R");
                                    texto.AppendFormat(format, $"{client.UF.FormatText(2)}/{client.Cidade.FormatText(20)}|R");
                                    send.ValueFilter = "2";
                                    hasNavigate = true;
                                    break;
                                case 2:
                                    // EMail is split on semicolons, and at most the first four
                                    // parts that are not empty are shown, one per line.
                                    var emails = client.EMail.Split(';');

                                    if (emails.Count() > 0 && !string.IsNullOrEmpty(emails[0]))
                                    {
                                        texto.AppendFormat(format, $"{(emails[0].FormatText(25))}|R");
                                    }
                                    if (emails.Count() > 1 && !string.IsNullOrEmpty(emails[1]))
                                    {
                                        texto.AppendFormat(format, $"{(emails[1].FormatText(25))}|R");
                                    }
                                    if (emails.Count() > 2 && !string.IsNullOrEmpty(emails[2]))
                                    {
                                        texto.AppendFormat(format, $"{(emails[2].FormatText(25))}|R");
                                    }
                                    if (emails.Count() > 3 && !string.IsNullOrEmpty(emails[3]))
                                    {
                                        texto.AppendFormat(format, $"{(emails[3].FormatText(25))}|R");
                                    }

                                    // This is the last page, so the marker is cleared, no continue
                                    // prompt follows, and the command stays KN.
                                    send.ValueFilter = string.Empty;
                                    break;
                            }
                        }

                        // Pages that set a marker ask whether to continue.
                        if (hasNavigate)
                        {
                            send.Terminal_TypeCmd = "EN010";
                            texto.AppendFormat(format, "Continuar?[1-S/2-N]: ");
                        }
                        break;
                }

                return texto.ToString();
            }
            catch (InvalidOperationException ex)
            {
                // Messages from the checks above reach the terminal as a single report line.
                return string.Format(format, ex.Message);
            }
            catch (Exception)
            {
                // Any other error, such as a failed int.Parse, is reduced to a fixed message.
                return string.Format(format, "Falha ao gerar relatorio!");
            }
        }
    }
}
