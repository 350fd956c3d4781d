/*
 * Runs a client lookup dialog on a terminal, one step per call. RunningScript reads the newest
 * entry in terminal.Values and picks the next prompt id from the previous id and answer. It then
 * either returns the prompt text and command from EnumAnsher or, once the id passes the five
 * prompts, calls Consulta. Consulta finds the client by CPF/CNPJ or by client code from the
 * earlier answers and builds one of five screens chosen at prompt 1. Multi-screen reports keep
 * their position in ValueFilter on the returned entry and ask Continuar?, so later calls page on.
 * Consulta turns its errors into display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.SuperManager.ContextModel;

namespace FenteDex.SuperManager.Communication
{
    public class TWC_ConsultaCliente: TWC
    {
        #region Enuns
        /// <summary>
        /// Values 1 to 5 are the prompt ids used by RunningScript. Each TwcAtt holds the prompt
        /// text shown on the terminal and the answer type. The member count, five, is the threshold
        /// past which RunningScript runs the query.
        /// </summary>
        enum EnumAnsher
        {
            [TwcAtt(Display = "T11-Dados Financeiro|R|T12-Permissoes|R|T13-Precos Especial|R|T14-Dependentes|R|T15-Dados Cadastrais", 
                IsObg = true, 
                TypeAnsher = TwcAtt.Enum_Ansher.Numerico)]
            Pergunta1 = 1,
            [TwcAtt(Display = "T11-Cpf/Cnpj|R|T12-Codigo Cad.", 
                IsObg = true, 
                TypeAnsher = TwcAtt.Enum_Ansher.Numerico)]
            Pergunta2 = 2,
            [TwcAtt(Display = "T1Codigo: |R", 
                IsObg = true, 
                TypeAnsher = TwcAtt.Enum_Ansher.CodigoCliente)]
            CodigoCliente = 3,
            [TwcAtt(Display = "T1Cpf/Cnpj: |R", 
                IsObg = true, 
                TypeAnsher = TwcAtt.Enum_Ansher.CpfCnpj)]
            CpfCnpj = 4,
            [TwcAtt(Display = "T1Cartao Identifid: |R", 
                IsObg = true, 
                TypeAnsher = TwcAtt.Enum_Ansher.CartaoIdentifidSemCliente)]
            CartaoIdentifid = 5,
        }
        #endregion Enuns

        /// <summary>
        /// Builds a new list on each read by casting the integers from zero to the member count
        /// minus one to EnumAnsher.
        /// </summary>
        public List<Enum> EnumRegisters
        {
            get
            {
                List<Enum> EnumsList = new List<Enum>();

                for (int i = 0; i < Enum.GetValues(typeof(EnumAnsher)).Length; i++)
                {
                    EnumsList.Add((EnumAnsher)i);
                }

                return EnumsList;
            }
        }

        public InPut_And_OutPut RunningScript(Terminais terminal, Model context, Protocolo_TWC ProtocoloTWC)
        {
            // The last entry holds the prompt just answered in IdAnsher and the terminal's reply
            // in ValueReceived. An empty list makes LastOrDefault return null, and the Id read
            // then throws.
            var LastScript = terminal.Values.LastOrDefault();

            var newScript = new InPut_And_OutPut() { Id = LastScript.Id + 1 };

            #region regras
            switch (LastScript.IdAnsher)
            {
                // Prompt 1 picks the report, 1 to 5, and any other number repeats prompt 1. A
                // non-numeric answer at prompt 1 or 2 makes int.Parse throw out of this method.
                case 1:
                    if (int.Parse(LastScript.ValueReceived) > 0 && int.Parse(LastScript.ValueReceived) <= 5)
                        newScript.IdAnsher = 2;
                    else
                        newScript.IdAnsher = LastScript.IdAnsher;
                    break;
                // Prompt 2 picks the search key: 1 moves to prompt 4, the CPF/CNPJ entry, and 2
                // moves to prompt 3, the client code entry.
                case 2:
                    if (int.Parse(LastScript.ValueReceived) > 0 && int.Parse(LastScript.ValueReceived) <= 2)
                    {
                        if (int.Parse(LastScript.ValueReceived) == 1)
                            newScript.IdAnsher = 4; //CPF
                        else if (int.Parse(LastScript.ValueReceived) == 2)
                            newScript.IdAnsher = 3; //CAD CLIENTE
                    }
                    else
                        newScript.IdAnsher = LastScript.IdAnsher;
                    break;
                // Both key prompts advance to prompt 5 once any value is typed.
                case 3:
                case 4:
                    if (!string.IsNullOrEmpty(LastScript.ValueReceived))
                        newScript.IdAnsher = 5;
                    else
                        newScript.IdAnsher = LastScript.IdAnsher;
                    break;
                case 5:
                    // An empty answer repeats the same prompt.
                    if (!string.IsNullOrEmpty(LastScript.ValueReceived))
                        newScript.IdAnsher = LastScript.IdAnsher + 1;
                    else
                        newScript.IdAnsher = LastScript.IdAnsher;
                    break;
                // Ids past 5 only grow: each continuation reply gives id + 1, which stays above
                // the member count and calls Consulta again.
                default:
                    newScript.IdAnsher = LastScript.IdAnsher + 1;
                    break;
            }
            #endregion

            // Example: answering prompt 5 yields id 6, which is above the 5 members, so the query
            // runs instead of another prompt.
            if (newScript.IdAnsher > Enum.GetValues(typeof(EnumAnsher)).Length)
                newScript.Terminal_DisplayMsg = Consulta(ref newScript, terminal.Values, context);
            else
            {
                newScript.Terminal_DisplayMsg = "|" + ((EnumAnsher)newScript.IdAnsher).Display();

                newScript.Terminal_TypeCmd = ((EnumAnsher)newScript.IdAnsher).Command();
            }

            return newScript;
        }

        /// <summary>
        /// Builds the result screen as a chain of displayStyle lines and sets the terminal command
        /// and paging filter on send. Every value it needs is read back from the earlier entries in
        /// received.
        /// </summary>
        private string Consulta(ref InPut_And_OutPut send, List<InPut_And_OutPut> received, Model context)
        {
            #region inicioCadTWC
            var displayStyle = "|T1{0}";

            // Default command for a result screen; it is replaced by EN010 whenever a Continuar?
            // question is appended.
            send.Terminal_TypeCmd = "KN";
            #endregion

            try
            {
                StringBuilder sb = new StringBuilder();

                var sequencial = 0;

                var setIdCons = string.Empty;

                #region getvalores
                // recebido1 is the report choice and recebido2 the key choice. recebido3 is the
                // newest entry: its ValueReceived is the continuation reply, and its ValueFilter
                // is the paging state from the previous round.
                var recebido1 = received.LastOrDefault(a => a.IdAnsher == 1);
                var recebido2 = received.LastOrDefault(a => a.IdAnsher == 2);
                var recebido3 = received.LastOrDefault();
                #endregion

                Clientes cliente = new Clientes();

                string documento = string.Empty;
                
                switch (int.Parse(recebido2.ValueReceived))
                {
                    #region cpfcnpj
                    case 1:
                        documento = received.LastOrDefault(a => a.IdAnsher == 4).ValueReceived;

                        // Takes 11 characters from index 3 as a CPF candidate. An answer shorter
                        // than 14 characters makes Substring throw, which ends in the generic
                        // failure text. The document is formatted before the lookup so it can
                        // match the stored CGC or CPF.
                        if (documento.Substring(3,11).KindOfDocument() == Strings.CPFCNPJ.CPF)
                            documento = documento.Substring(3, 11).ToCpfCnpj();
                        else if (documento.KindOfDocument() == Strings.CPFCNPJ.CNPJ)
                            documento = documento.ToCpfCnpj();

                        cliente = context.Clientes.FirstOrDefault(a => a.CGC == documento || a.CPF == documento);
                        break;
                    case 2:
                        documento = received.LastOrDefault(a => a.IdAnsher == 3).ValueReceived;
                        cliente = context.Clientes.FirstOrDefault(a => a.Código == documento);
                        break;
                        #endregion
                }

                // These messages embed the same |R and |T1 markers used in displayStyle and reach
                // the terminal through the InvalidOperationException catch.
                if (cliente is null)
                    throw new InvalidOperationException($"Cliente nao encontrado!{"|R"}|T1[{documento}]");

                if (cliente.Arquivo_Morto.Value)
                    throw new InvalidOperationException($"Cliente desativado!{"|R"}|T1[{documento}]");

                // Every screen starts with the client code, followed by the CPF, or the CGC when
                // the CPF is empty.
                sb.AppendFormat(displayStyle, $"[{cliente.Código}]-{(string.IsNullOrEmpty(cliente.CPF) ? cliente.CGC : cliente.CPF)}{"|R"}");

                switch (int.Parse(recebido1.ValueReceived))
                {
                    #region financeiro
                    case 1:
                        sb.AppendFormat(displayStyle, $"{cliente.Nome.SubstringLenght(25)}{"|R"}");

                        sb.AppendFormat(displayStyle, $"Bloqueado? {(cliente.Bloqueado.Value ? "SIM" : "NAO")}{"|R"}".SubstringLenght(25));

                        sb.AppendFormat(displayStyle, $"Limite: {Math.Round(cliente.Limite.Value, 2).FormatValue(2)}{"|R"}".SubstringLenght(25));

                        // The Saldo line shows Limite minus the Saldo field, while Devedor shows
                        // the Saldo field itself. For example, Limite 1000 and Saldo 250 give
                        // Saldo: 750 and Devedor: 250.
                        sb.AppendFormat(displayStyle, $"Saldo: {Math.Round(cliente.Limite.Value - cliente.Saldo.Value, 2).FormatValue(2)}{"|R"}".SubstringLenght(25));

                        sb.AppendFormat(displayStyle, $"Devedor: {Math.Round(cliente.Saldo.Value, 2).FormatValue(2)}{"|R"}");
                        break;
                    #endregion
                    #region permissoes
                    case 2:
                        sb.AppendFormat(displayStyle, $"{cliente.Nome.SubstringLenght(25)}{"|R"}");

                        sb.AppendFormat(displayStyle, $"Cheque? {(cliente.Cheque.Value ? "SIM" : "NAO")}{"|R"}");

                        sb.AppendFormat(displayStyle, $"Requisicao? {(cliente.Requisição.Value ? "SIM" : "NAO")}{"|R"}");

                        sb.AppendFormat(displayStyle, $"V.Frete? {(cliente.Vale_Frete.Value ? "SIM" : "NAO")}{"|R"}");

                        sb.AppendFormat(displayStyle, $"V.Cliente? {(cliente.Vale_Cliente.Value ? "SIM" : "NAO")}{"|R"}");

                        sb.AppendFormat(displayStyle, $"Cliente Especial? {(cliente.ClienteEspecial.Value ? "SIM" : "NAO")}{"|R"}");
                        break;
                    #endregion
                    #region valores
                    case 3:
                        // On the first report round recebido3 is the prompt 5 entry, so this check
                        // is skipped. On later rounds any reply other than 1 cancels.
                        if (recebido3.IdAnsher > Enum.GetValues(typeof(EnumAnsher)).Length && int.Parse(recebido3.ValueReceived) != 1)
                            throw new InvalidOperationException($"Cancelado Continuacao!");

                        var valpersonal = cliente.Clientes___Valores_Personalizados.ToList();

                        var FilteValue = 0;
                        if (!string.IsNullOrEmpty(recebido3.ValueFilter))
                            FilteValue = int.Parse(recebido3.ValueFilter);

                        // ValueFilter holds the first code not yet shown, and the filter is >=, so
                        // the next page starts from that item.
                        if (!valpersonal.Any(a => a.Código >= FilteValue))
                            throw new InvalidOperationException($"Sem VL. pers. p cliente!");

                        foreach (var item in valpersonal.Where(a => a.Código >= FilteValue))
                        {
                            // setIdCons is taken before the page check, so when the loop breaks on
                            // the third item it holds that item's code.
                            setIdCons = item.Código.ToString();
                            // TipoValor 0, 1 and 2 map to their own labels, and any other value
                            // maps to VCad.
                            var tipovalor = item.TipoValor == 0 ? "%A/D" : item.TipoValor == 1 ? "VUnit" : item.TipoValor == 2 ? "$A/D" : "VCad";
                            if (sequencial >= 2)
                                break;

                            sb.AppendFormat(displayStyle, $"[{item.Produtos.Descrição.SubstringLenght(21)}]{"|R"}");
                            sb.AppendFormat(displayStyle, $"Valor: {Math.Round(item.Valor.Value, 2).FormatValue(2).SubstringLenght(7)} Tipo:{tipovalor}{"|R"}");

                            sequencial++;
                        }

                        // Uses the filtered count, so it asks to continue only when items remain
                        // after this page.
                        if (sequencial == 2 && valpersonal.Count(a => a.Código >= FilteValue) > 2)
                        {
                            // Example: with codes 10, 11, 12 and 13, the first page shows 10 and
                            // 11 and stores 12. The next round filters from 12, shows 12 and 13,
                            // counts 2 and clears the filter, which ends the paging.
                            send.Terminal_TypeCmd = "EN010";
                            // The filter travels on the returned entry and is read back from the
                            // newest entry on the next call.
                            send.ValueFilter = setIdCons;
                            sb.AppendFormat(displayStyle, $"Continuar?[1-S/2-N]: ");
                        }
                        else
                            send.ValueFilter = string.Empty;
                        break;
                    #endregion
                    #region dependentes
                    case 4:
                        if (recebido3.IdAnsher > Enum.GetValues(typeof(EnumAnsher)).Length && int.Parse(recebido3.ValueReceived) != 1)
                            throw new InvalidOperationException($"Cancelado Continuacao!");

                        var dependent = cliente.Dependentes.ToList();

                        var FilteDep = 0;
                        if (!string.IsNullOrEmpty(recebido3.ValueFilter))
                            FilteDep = int.Parse(recebido3.ValueFilter);

                        // Dependents page in the same way by ID, two per screen.
                        if (!dependent.Any(a => a.ID >= FilteDep))
                            throw new InvalidOperationException($"Sem DEP. p cliente!");

                        foreach (var item in dependent.Where(a => a.ID >= FilteDep))
                        {
                            setIdCons = item.ID.ToString();
                            if (sequencial >= 2)
                                break;
                            sb.AppendFormat(displayStyle, $"[{item.Nome.SubstringLenght(21)}]{"|R"}");
                            sb.AppendFormat(displayStyle, $"{item.Veículo.SubstringLenght(15)}:{item.Placa.SubstringLenght(8)}{"|R"}");

                            sequencial++;
                        }
                        if (sequencial == 2 && dependent.Count() > 2)
                        {
                            send.Terminal_TypeCmd = "EN010";
                            send.ValueFilter = setIdCons;
                            sb.AppendFormat(displayStyle, $"Continuar?[1-S/2-N]: ");
                        }
                        else
                            send.ValueFilter = string.Empty;
                        break;
                    #endregion
                    #region dadosCad
                    case 5:
                        // Cadastral data spans three screens chained by ValueFilter. An empty
                        // filter shows name, IE, RG and contact and sets 1; 1 shows the address
                        // and sets 2; 2 shows up to four e-mails and clears the filter.
                        var adicionandoScript = false;
                        if (string.IsNullOrEmpty(recebido3.ValueFilter))
                        {
                            sb.AppendFormat(displayStyle, $"{cliente.Nome.SubstringLenght(24)}{"|R"}");

                            sb.AppendFormat(displayStyle, $"IE: {(string.IsNullOrEmpty(cliente.IE) ? string.Empty : cliente.IE.SubstringLenght(20))}{"|R"}");

                            sb.AppendFormat(displayStyle, $"RG: {(string.IsNullOrEmpty(cliente.RG) ? string.Empty : cliente.RG.SubstringLenght(20))}{"|R"}");

                            sb.AppendFormat(displayStyle, $"Cont: {(string.IsNullOrEmpty(cliente.Contato) ? string.Empty : cliente.Contato.SubstringLenght(18))}{"|R"}");

                            send.ValueFilter = "1";
                            adicionandoScript = true;
                        }
                        else
                        {
                            switch (int.Parse(recebido3.ValueFilter))
                            {
                                case 1:
                                    sb.AppendFormat(displayStyle, $"End: {cliente.Endereço.SubstringLenght(15) + cliente.Numero.SubstringLenght(5)}{"|R"}");

                                    sb.AppendFormat(displayStyle, $"Bairro: {cliente.Bairro.SubstringLenght(16)}{"|R"}");

                                    sb.AppendFormat(displayStyle, $"CEP: {(string.IsNullOrEmpty(cliente.CEP) ? string.Empty : cliente.CEP.SubstringLenght(18))}{"|R"}");

                                    sb.AppendFormat(displayStyle, $"{cliente.UF.SubstringLenght(2)}/{cliente.Cidade.SubstringLenght(20)}{"|R"}");

                                    send.ValueFilter = "2";
                                    adicionandoScript = true;
                                    break;
                                case 2:
                                    // Only the first four semicolon-separated addresses are shown,
                                    // and empty parts are skipped. A null EMail throws, which
                                    // yields the generic failure text.
                                    var emails = cliente.EMail.Split(';');
                                    if (emails.Count() > 0 && !string.IsNullOrEmpty(emails[0]))
                                        sb.AppendFormat(displayStyle, $"{emails[0].SubstringLenght(25)}{"|R"}");
                                    if (emails.Count() > 1 && !string.IsNullOrEmpty(emails[1]))
                                        sb.AppendFormat(displayStyle, $"{emails[1].SubstringLenght(25)}{"|R"}");
                                    if (emails.Count() > 2 && !string.IsNullOrEmpty(emails[2]))
                                        sb.AppendFormat(displayStyle, $"{emails[2].SubstringLenght(25)}{"|R"}");
                                    if (emails.Count() > 3 && !string.IsNullOrEmpty(emails[3]))
                                        sb.AppendFormat(displayStyle, $"{emails[3].SubstringLenght(25)}{"|R"}");

                                    // Clearing the filter and leaving adicionandoScript false ends
                                    // the sequence with the KN command and no Continuar? prompt.
                                    send.ValueFilter = string.Empty;
                                    break;
                                default:
                                    break;
                            }
                        }
                        if (adicionandoScript)
                        {
                            send.Terminal_TypeCmd = "EN010";
                            sb.AppendFormat(displayStyle, $"Continuar?[1-S/2-N]: ");
                        }
                        break;
                    #endregion
                }

                return sb.ToString();
            }
            catch (InvalidOperationException ex) //tratar validacoes de regra de negocio e based
            {
                // Business messages thrown above become the screen text. Reading Value on a null
                // nullable field also throws InvalidOperationException, so that case lands here
                // and shows the runtime's message.
                return string.Format(displayStyle, ex.Message);
            }
            catch (Exception) //tratar exceptions eperadas com msg generica para n dar pistas aos usuarios do motivo
            {
                return string.Format(displayStyle, "Falha ao gerar relatorio!");
            }
        }
    }
}
