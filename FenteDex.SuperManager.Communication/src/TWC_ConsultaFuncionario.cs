/*
 * Runs a two-step terminal dialogue: it asks which report to show (open fuelings or the cash
 * register's payment totals), then asks for an identification card number, then shows the report
 * for the matching employee. RunningScript reads the terminal's latest answer and picks the next
 * step. Once both steps are answered, it calls Consulta, which queries the model and builds the
 * screen text. Open fuelings are shown five nozzles per page, and the nozzle to resume from
 * travels in ValueFilter between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenteDex.SuperManager.Communication
{
	using FenteDex.Framework.Infra;
	using FenteDex.Framework.Infra.Extensions;
	using FenteDex.Framework.Infra.Transações;
	using FenteDex.SuperManager.Automacao;
	using FenteDex.SuperManager.ContextModel;
	using FenteDex.SuperManager.ContextModel.Enums;
	public class TWC_ConsultaFuncionario : TWC
	{
		/// <summary>
		/// Members are numbered from 1 and drive the dialogue order. Each attribute's Display holds
		/// the prompt text and Command supplies the terminal command used to ask it.
		/// </summary>
		private enum EnumAnsher
		{
			[TwcAtt(Display = "T11-Abastecimento em aberto|R|T12-Caixa Forma Pgto", IsObg = true)]
			Pergunta = 1,
			[TwcAtt(Display = "T1Cartao Identifid: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Integer)]
			CartaoIdentifid,
		}

		public List<Enum> EnumRegisters
		{
			get
			{
				// Builds the list by casting each integer from zero up to the member count minus
				// one to EnumAnsher.
				var list = new List<Enum>();
				for (int i = 0; i < Enum.GetValues(typeof(EnumAnsher)).Length; i++)
					list.Add((EnumAnsher)i);
				return list;
			}
		}

		public InPut_And_OutPut RunningScript(Terminais terminal, Model context, Protocolo_TWC ProtocoloTWC)
		{
			// Only the latest answer decides the next step; the earlier ones are read again by
			// Consulta.
			var read = terminal.Values.LastOrDefault();
			var send = new InPut_And_OutPut
			{
				Id = read.Id + 1,
			};

			switch ((EnumAnsher)read.IdAnsher)
			{
				case EnumAnsher.Pergunta:
					// Only options 1 and 2 advance to the card prompt; any other number asks the
					// question again.
					if (int.Parse(read.ValueReceived) > 0 && int.Parse(read.ValueReceived) <= 2)
						send.IdAnsher = (int)EnumAnsher.CartaoIdentifid;
					else
						send.IdAnsher = (int)read.IdAnsher;
					break;
				case EnumAnsher.CartaoIdentifid:
					if (!string.IsNullOrEmpty(read.ValueReceived))
						send.IdAnsher = read.IdAnsher + 1;
					break;
				default:
					send.IdAnsher = read.IdAnsher + 1;
					break;
			}

			// Any step number above the member count (2) means both prompts are answered, so the
			// report is built instead of a prompt.
			if (send.IdAnsher > Enum.GetValues(typeof(EnumAnsher)).Length)
			{
				send.Terminal_DisplayMsg = Consulta(ref send, terminal.Values, context);
			}
			else
			{
				send.Terminal_DisplayMsg = $"|{((EnumAnsher)send.IdAnsher).Display()}";
				send.Terminal_TypeCmd = ((EnumAnsher)send.IdAnsher).Command();
			}

			return send;
		}

		private string Consulta(ref InPut_And_OutPut send, List<InPut_And_OutPut> received, Model context)
		{
			// Each line of output is wrapped by this format, and error messages use it too, so
			// they look the same as report lines.
			var display = "|T1{0}";
			send.Terminal_TypeCmd = "KN";
			try
			{
				var value_T2 = new System.Text.StringBuilder();
				var pag = 0;
				var ultimoBico = string.Empty;
				var carIdentifid = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.CartaoIdentifid);
				var pergunta = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Pergunta);
				var last = received.LastOrDefault();
				var func = context.Funcionários.FirstOrDefault(a => a.IDIdentFID == carIdentifid.ValueReceived);
				if (func == null)
					throw new InvalidOperationException($"Func. nao encontrado!|R|T1[{carIdentifid.ValueReceived}]");

				if (func.Desativado.Value)
					throw new InvalidOperationException($"Func. desativado!|R|T1[{carIdentifid.ValueReceived}]");

				switch (int.Parse(pergunta.ValueReceived))
				{
					case 1:
						// A step above 2 here is the answer to the paging prompt, so any reply
						// other than 1 stops the paging.
						if (last.IdAnsher > Enum.GetValues(typeof(EnumAnsher)).Length && int.Parse(last.ValueReceived) != 1)
							throw new InvalidOperationException("Cancelado Continuacao!");

						var abastecimentoEmAberto = context.Movimentações_em_Vendas___Automação
							.Where(a => a.IDFuncionario == func.Código && string.IsNullOrEmpty(a.TipoDeUso) && (!a.IsUtilizado || !a.IsPrestadoConta));

						var valoresPorBico = abastecimentoEmAberto.GroupBy(a => new { a.Bomba.Bico })
							.Select(s => new { s.Key.Bico, Valor = s.Sum(c => c.ValorTotalDaVenda), Qtde = s.Sum(c => c.Qtde.Value) })
							.ToList()
							.OrderBy(a => int.Parse(a.Bico))
							.ToList();

						var idBico = 0;
						// An empty ValueFilter means the first page, so every nozzle is listed.
						if (!string.IsNullOrEmpty(last.ValueFilter))
							idBico = int.Parse(last.ValueFilter);

						if (!valoresPorBico.Any(a => int.Parse(a.Bico) >= idBico))
							throw new InvalidOperationException("Sem abast. em aberto!");

						foreach (var abastec in valoresPorBico.Where(a => int.Parse(a.Bico) >= idBico))
						{
							// This is set before the page check, so when a sixth nozzle exists it
							// becomes the restart point. For nozzles 1 to 8, the first page shows
							// 1 to 5 and ValueFilter becomes "6"; the next page shows 6 to 8.
							ultimoBico = abastec.Bico.ToString();
							if (pag >= 5)
								break;

							value_T2.AppendFormat(display, $"{abastec.Bico}: Q-{Math.Round(abastec.Qtde, 2).FormatValue(2)} V-{Math.Round(abastec.Valor, 2).FormatValue(2)}|R");
							pag++;
						}

						// With exactly five nozzles left, the loop ends without breaking and no
						// continuation prompt appears.
						if (pag == 5 && valoresPorBico.Count(a => int.Parse(a.Bico) >= idBico) > 5)
						{
							send.Terminal_TypeCmd = "EN010";
							send.ValueFilter = ultimoBico;
							value_T2.AppendFormat(display, $"Continuar?[1-S/2-N]: ");
						}
						else
							send.ValueFilter = string.Empty;

						break;

					case 2:
						// The open cash register is the first movement that has neither a closing
						// date nor a closing time.
						var caixa = context.Movimentações.FirstOrDefault(a => a.Data_Fechamento == null && a.Hora_Fechamento == null);
						if (caixa == null)
							throw new InvalidOperationException("Sem caixa aberto!");

						var formaPgto = context.Movimentações_em_Vendas.Where(a => a.Funcionário == func.Código && !a.IsEstornado
							&& a.Movimentações.Data_Abertura == caixa.Data_Abertura && a.Movimentações.Caixa == caixa.Caixa)
							.GroupBy(a => new { a.Forma_Pagto.Tipo })
							.Select(s => new { TipoPgto = s.Key.Tipo == "D" ? "Dinheiro"
									: s.Key.Tipo == "C" ? "Cheq Vista"
									: s.Key.Tipo == "P" ? "Cheq Prazo"
									: s.Key.Tipo == "A" ? "Cartao"
									: s.Key.Tipo == "R" ? "Créditos"
									: s.Key.Tipo == "Q" ? "Requisicao"
									: "Outros",
								Valor = s.Sum(c => c.Valor_Venda.Value - c.Valor_Desconto.Value + c.Valor_Acrescimo.Value) })
							.OrderBy(a => a.TipoPgto);


						if (!formaPgto.Any())
							throw new InvalidOperationException("Sem formas de pgto!");

						foreach (var formPg in formaPgto)
							value_T2.AppendFormat(display, $"{formPg.TipoPgto}: {Math.Round(formPg.Valor, 2).FormatValue(2)}|R");

						break;
					default:
						throw new InvalidOperationException($"Opcao {int.Parse(pergunta.ValueFilter)} Invalida!");
				}

				return value_T2.ToString();
			}
			catch (InvalidOperationException e)
			{
				// Expected conditions, such as an unknown or deactivated employee or no data, come
				// back as screen text.
				return string.Format(display, e.Message);
			}
			catch (Exception e)
			{
				Console.Write(e);
				return string.Format(display, $"Falha ao gerar relatorio!");
			}
		}
	}
}
