/*
 * Runs a two-step terminal dialogue that asks for a report option and then an identification card,
 * and answers with a report for one employee. RunningScript reads the newest answer in the
 * terminal's list and picks the next question id. Once that id goes past the number of questions,
 * it calls Consulta instead of prompting. Consulta looks up the employee by card. It then either
 * lists open automation sales per pump, five lines per page with a continue prompt, or totals the
 * open cash register's sales by payment type. Failures are returned as display text, not thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using FenteDex.Framework.Infra;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.Model;

namespace FenteDex.Services.SuperManager.Communication;

public class TWC_ConsultaFuncionario : TWC
{
    /// <summary>
    /// Question ids start at one, and their count also marks the end of the dialogue: any next id
    /// above it triggers the report.
    /// </summary>
    enum EnumAnsher
    {
        [TwcAtt(Display = "T11-Abastecimento em aberto|R|T12-Caixa Forma Pgto", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Number)]
        Pergunta = 1,

        [TwcAtt(Display = "T1Cartao Identifid: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Ident)]
        CartaoIdentifid = 2,
    }

    public List<Enum> EnumRegisters
    {
        get
        {
            var _list = new List<Enum>();
            // Casts each integer from zero up to the member count minus one to the question enum.
            for (int i = 0; i < Enum.GetValues(typeof(EnumAnsher)).Length; i++)
            {
                _list.Add((EnumAnsher)i);
            }
            return _list;
        }
    }

    public InPut_And_OutPut RunningScript(Terminais terminal, ContextModel context, Protocolo_TWC ProtocoloTWC)
    {
        var LastAnsher = terminal.Values.LastOrDefault();
        // The reply's id is always one more than the last answer's id.
        InPut_And_OutPut send = new InPut_And_OutPut() { Id = LastAnsher.Id + 1 };

        switch (LastAnsher.IdAnsher)
        {
            case (int)EnumAnsher.Pergunta:
                // Only options 1 and 2 advance to the card question. Any other answer asks the
                // option question again.
                if (int.TryParse(LastAnsher.ValueReceived, out int opcao) && opcao > 0 && opcao <= 2)
                {
                    send.IdAnsher = (int)EnumAnsher.CartaoIdentifid;
                }
                else
                {
                    send.IdAnsher = LastAnsher.IdAnsher;
                }
                break;
            case (int)EnumAnsher.CartaoIdentifid:
                // With an empty card read, this switch assigns no question id to the reply.
                if (!string.IsNullOrEmpty(LastAnsher.ValueReceived))
                {
                    send.IdAnsher = LastAnsher.IdAnsher + 1;
                }
                break;
            // Answers after the card question, such as a reply to the continue prompt, move past
            // the question count and so reach the report again.
            default:
                send.IdAnsher = LastAnsher.IdAnsher + 1;
                break;
        }

        // With two questions, a next id of 3 or more means both answers are in, so the report text
        // replaces the prompt.
        if (send.IdAnsher > Enum.GetValues(typeof(EnumAnsher)).Length)
        {
            send.Terminal_DisplayMsg = Consulta(ref send, terminal.Values, context);
            return send;
        }

        // The prompt text and terminal command come from the TwcAtt attribute on the enum member.
        send.Terminal_DisplayMsg = $"|{((EnumAnsher)send.IdAnsher).Display()}";
        send.Terminal_TypeCmd = ((EnumAnsher)send.IdAnsher).Command();
        return send;
    }

    string Consulta(ref InPut_And_OutPut send, List<InPut_And_OutPut> received, ContextModel context)
    {
        var displayFormat = "|T1{0}";
        // This is the command for report output unless the paging branch below replaces it.
        send.Terminal_TypeCmd = "KN";

        try
        {
            StringBuilder sbResponse = new StringBuilder();
            var currentQtdLine = 0;
            var lastBico = string.Empty;

            // Taking the last match for each id uses the newest answer when a question was asked
            // again, for example after an invalid option.
            var identifid = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.CartaoIdentifid);
            var option = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Pergunta);
            // On the first report call this is the card answer; on later pages it is the reply to
            // the continue prompt.
            var continuar = received.LastOrDefault();


            // An unknown or disabled employee is reported through the InvalidOperationException
            // catch at the end.
            var func = context.Funcionários.FirstOrDefault(a => a.IDIdentFID == identifid.ValueReceived);
            if (func == null)
            {
                throw new InvalidOperationException($"Func. nao encontrado!|R|T1[{identifid.ValueReceived}]");
            }
            if (func.Desativado.Value == true)
            {
                throw new InvalidOperationException($"Func. desativado!|R|T1[{identifid.ValueReceived}]");
            }
            switch (int.Parse(option.ValueReceived))
            {
                case 1: // Abastecimettnos
                    // Only a reply past the question ids is checked, so the first page is never
                    // cancelled; any answer other than 1 stops the paging.
                    if (continuar.IdAnsher > Enum.GetValues(typeof(EnumAnsher)).Length && int.Parse(continuar.ValueReceived) != 1)
                    {
                        throw new InvalidOperationException("Cancelado Continuacao!");
                    }
                    // Open sales are those with no usage type that are not both used and accounted
                    // for. They are grouped per pump and sorted numerically after loading, because
                    // Bomba is text.
                    var ListMovSemFechamento = context.Movimentacoes_em_Vendas_Automacao
                        .Where(a => a.IDFuncionario == func.Codigo && string.IsNullOrEmpty(a.TipoDeUso) && (!a.IsUtilizado || !a.IsPrestadoConta))
                        .GroupBy(a => new { a.Bomba })
                        .Select(s => new
                        {
                            s.Key.Bomba,
                            Valor = s.Sum(c => c.ValorTotalDaVenda),
                            Qtde = s.Sum(c => c.Qtde.Value),
                        }).ToList().OrderBy(a => int.Parse(a.Bomba)).ToList();

                    var idBico = 0;
                    // The previous page stored the first pump it did not show in ValueFilter, and
                    // this page starts from that pump inclusively.
                    if (!string.IsNullOrEmpty(continuar.ValueFilter))
                    {
                        idBico = int.Parse(continuar.ValueFilter);
                    }

                    if (!ListMovSemFechamento.Any(a => int.Parse(a.Bomba) >= idBico))
                    {
                        throw new InvalidOperationException("Sem abast. em aberto!");
                    }

                    foreach (var mov in ListMovSemFechamento.Where(a => int.Parse(a.Bomba) >= idBico))
                    {
                        // This is set before the limit check, so when the loop stops at the sixth
                        // pump it holds that pump. For example, pumps 1 to 8 show 1 to 5 and store
                        // 6; the next page lists 6, 7 and 8.
                        lastBico = mov.Bomba.ToString();
                        if (currentQtdLine >= 5)
                        {
                            break;
                        }
                        sbResponse.Append(string.Format(displayFormat,
                            $"{mov.Bomba}: Q-{doubles.FormatValue(Math.Round(mov.Qtde, 2), 2)} V-{decimals.FormatValue(Math.Round(mov.Valor, 2), 2)}|R"));
                        currentQtdLine++;
                    }

                    // Exactly five remaining pumps fill the page without a prompt, because the
                    // count must be more than five.
                    if (currentQtdLine == 5 && ListMovSemFechamento.Count(a => int.Parse(a.Bomba) >= idBico) > 5)
                    {
                        send.Terminal_TypeCmd = "EN010";
                        send.ValueFilter = lastBico;
                        sbResponse.Append(string.Format(displayFormat, "Continuar?[1-S/2-N]: "));
                    }
                    else
                    {
                        // Clearing the filter means no start pump is carried forward.
                        send.ValueFilter = string.Empty;
                    }
                    break;
                case 2: // Caixa atual pagto
                    // The open register is the first one with neither a closing date nor a closing
                    // time.
                    var caixa = context.Movimentacoes.FirstOrDefault(a => a.Data_Fechamento == null && a.Hora_Fechamento == null);
                    if (caixa == null)
                    {
                        throw new InvalidOperationException("Sem caixa aberto!");
                    }

                    // Only the employee's non-reversed sales in that register count, and each
                    // payment group sums sale value minus discount plus surcharge.
                    var ListCaixaSemFechamento = context.Movimentacoes_em_Vendas
                        .Where(a => a.Funcionario == func.Codigo && !a.IsEstornado && a.Movimentacoes.Data_Abertura == caixa.Data_Abertura &&
                            a.Movimentacoes.Caixa == caixa.Caixa)
                        .GroupBy(a => new { Tipo = a.Forma_Pagto })
                        .Select(s => new
                        {
                            TipoPgto = s.Key.Tipo == "D" ? "Dinheiro"
                                : s.Key.Tipo == "C" ? "Cheq Vista"
                                : s.Key.Tipo == "P" ? "Cheq Prazo"
                                : s.Key.Tipo == "A" ? "Cartao"
                                : s.Key.Tipo == "R" ? "Créditos"
                                : s.Key.Tipo == "Q" ? "Requisicao"
                                : "Outros",
                            Valor = s.Sum(c => c.Valor_Venda.Value - c.Valor_Desconto.Value + c.Valor_Acrescimo.Value)
                        }).OrderBy(a => a.TipoPgto).ToList();

                    if (!ListCaixaSemFechamento.Any())
                    {
                        throw new InvalidOperationException("Sem formas de pgto!");
                    }

                    foreach (var mov in ListCaixaSemFechamento)
                    {
                        sbResponse.Append(string.Format(displayFormat, $"{mov.TipoPgto}: {doubles.FormatValue(Math.Round(mov.Valor, 2), 2)}|R"));
                    }
                    break;
                default:
                    throw new InvalidOperationException($"Opcao {int.Parse(option.ValueFilter)} Invalida!");
            }

            return sbResponse.ToString();
        }
        catch (InvalidOperationException e)
        {
            // Expected conditions raised above become the display text in the same line format.
            return string.Format(displayFormat, e.Message);
        }
        catch (Exception e)
        {
            // Any other failure, such as a value that int.Parse rejects, is written to the console
            // and shown as a generic message.
            Console.Write(e);
            return string.Format(displayFormat, "Falha ao gerar relatorio!");
        }
    }
}
