/*
 * Turns fueling records read from pump automation controllers into stored automation sale rows,
 * and keeps identification cards and nozzle prices on those controllers in step with the database.
 * A read fills XAbasData. SaveSupplie then creates a fresh ObjectData, and GetDataSupplie
 * validates the raw values and rebuilds any missing unit price, liters, amount or totalizer.
 * CheckSupplie resolves nozzle, tank and employee, and on success the row is added, the tank's
 * sold quantity is raised and the fueling is removed from the controller queue. Because XAbasData
 * and ObjectData are shared instance fields, these steps must run in that order for one fueling at
 * a time. The card methods load or remove cards in controller memory and record each placement in
 * R028 link rows, and the price methods push per-customer prices to nozzles and later restore each
 * nozzle's base price, writing L035 history rows.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using FenteDex.Framework.Automacao;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.Model;
using FenteDex.Framework.Model.Functions;

namespace FenteDex.Services.SuperManager.Communication
{
    /// <summary>
    /// Relies on the inherited AutomacaoCtrl list, whose entries pair a controller (Controlador)
    /// with its configuration row (Tabela), and on GetContextModel, which most public methods call
    /// to open a context that lives for one pass.
    /// </summary>
    public class ServiceControllerAut : ServiceController
    {
        /// <summary>
        /// Raw fueling filled by Controlador.ReadSupplie through ref. GetDataSupplie and
        /// CheckSupplie read it, RemoveSupplie takes its Registro, and SaveSupplie replaces it with
        /// an empty instance once the fueling has been handled.
        /// </summary>
        public Dados_Abastecimento XAbasData;
        /// <summary>
        /// Sale row being built for the current fueling. SaveSupplie creates a new one per fueling,
        /// GetDataSupplie and CheckSupplie fill it, and it is added to the context only when
        /// validation passes.
        /// </summary>
        public Movimentacoes_em_Vendas_Automacao ObjectData { get; set; }
        /// <summary>
        /// Templates for the price-change history text: the first wraps the command string sent to
        /// the controller, the second takes nozzle code, automation code and new price.
        /// </summary>
        const string CONST_StrCmdExec = "Comando Executado: \n{0}";
        const string CONST_MsgSucesso = "Preço de venda para o bico {0} [{1}] alterado com sucesso!\nNovo preço de venda {2}.";

        /// <summary>
        /// Faz a verificação das memórias dos cartões
        /// </summary>
        /// <param name="automacao"></param>
        public bool CheckCardsMemory(Automacao_Svc automacao)
        {
            // Returns false as soon as CheckCard reports true for any card that has at least one
            // memory link row. With no linked cards, or none reported, the result stays true.
            using (ContextModel dbModel = GetContextModel())
            {
                bool blnResult = true;

                // The R028 filter runs in the database, so cards without link rows are never asked
                // about on the controller.
                foreach (C004_CartoesIdentFID card in dbModel.C004_CartoesIdentFID.Where(w => w.R028_C027xC004.Any()))
                {
                    if (CheckCard(automacao, card))
                    {
                        // Stopping at the first hit means later cards are not queried on the
                        // controller.
                        blnResult = false;
                        break;
                    }
                }

                return blnResult;
            }
        }

        /// <summary>
        /// Faz a leitura dos abastecidos na automação
        /// </summary>
        public void ReadFueling()
        {
            // A single context serves every controller in this pass. Each controller gets at most
            // three loop turns, and a successful read uses one turn just as a failure does, so up
            // to three fuelings per controller are handled per call. A false return from
            // ReadSupplie sets j to 3 and moves on to the next controller.
            using (ContextModel dbModel = GetContextModel())
                foreach (ObjAutomation objAutomation in AutomacaoCtrl)
                    for (int j = 0; j < 3; j++)
                        try
                        {
                            if (objAutomation.Controlador.ReadSupplie(ref XAbasData))
                            {
                                // The card ID is taken before SaveSupplie, because SaveSupplie
                                // ends by replacing XAbasData with an empty instance.
                                string sIdentifid = XAbasData.IDIdentFID_1;

                                // SaveSupplie catches its own exceptions, so a failed save or a
                                // rejected fueling does not reach the catch blocks below.
                                SaveSupplie(dbModel, objAutomation.Tabela, objAutomation.Controlador);

                                // Card limits are only enforced for controller models listed in
                                // AutomacoesIdentifid.
                                if (EnumsAutomation.AutomacoesIdentifid.Contains((int)objAutomation.Controlador.Protocolo.ModeloAutomacao))
                                {
                                    C004_CartoesIdentFID card = dbModel.C004_CartoesIdentFID.FirstOrDefault(c => c.C004_ID.Equals(sIdentifid));

                                    // When this fueling brings the card to its open-fueling limit
                                    // and the card still has memory link rows, it is taken out of
                                    // every controller memory that holds it. Example: with a limit
                                    // of 2, two unsettled rows now stored give a count of 2, which
                                    // reaches the limit.
                                    if (card != null)
                                        if (Check_IsSupplyLimit(dbModel, card.C004_ID, card.C004_QtdeDeAbastecimentosEmAberto.GetValueOrDefault()))
                                            if (card.R028_C027xC004.Any())
                                                RemoveCards(dbModel, objAutomation.Controlador, card);
                                }

                                // Saves whatever the shared context still tracks as changed after
                                // this fueling was handled.
                                dbModel.SaveChanges();
                            }
                            else
                                j = 3;
                        }
                        catch (ExcecaoAutomacao ex)
                        {
                            // Builds a warning that names the attempt, for example (Tentativa:
                            // 2/3) when j is 1.
                            StringBuilder exMessage = new StringBuilder();

                            exMessage.Append(ex.FullMessage(false));
                            exMessage.Append($"(Tentativa: {j + 1}/3)");
                            // On the third failed turn, the fueling identified by
                            // XAbasData.Registro is dropped from the controller queue, so the same
                            // failing fueling is not handed back on every pass.
                            if (j == 2)
                            {
                                RemoveSupplie(objAutomation.Controlador);
                                exMessage.Append("- ABASTECIMENTO REMOVIDO DA FILA!");
                            }

                            // new StackTrace().GetFrame(0) yields the current method, so the log
                            // entry is prefixed with this method's name.
                            Utility_Events.SavePathLogs($"{new StackTrace().GetFrame(0).GetMethod().Name} - {exMessage}", objAutomation.Controlador.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
                        }
                        catch (Exception ex)
                        {
                            // Other exceptions are only logged: the fueling stays in the
                            // controller queue and the loop goes on to the next turn.
                            Utility_Events.SavePathLogs($"{new StackTrace().GetFrame(0).GetMethod().Name} - {ex.FullMessage(false)}", objAutomation.Controlador.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
                        }
        }

        /// <summary>
        /// Validates XAbasData and fills ObjectData, collecting a readable transcript in sSuccess
        /// and problems in sErrors; it returns true only when sErrors is empty. Duplicates, card,
        /// integrity and nozzle are checked first. Then the previous totalizer is fetched, the raw
        /// numbers are parsed and the totalizer is checked. Only with no errors so far are missing
        /// values rebuilt, CheckSupplie run, and cost and ranges checked. The transcript is always
        /// logged as INFO.
        /// </summary>
        public bool GetDataSupplie(ContextModel dbModel, Automacao_Svc automacao, C027_Automacoes tabela)
        {
            StringBuilder sSuccess = new StringBuilder();
            StringBuilder sErrors = new StringBuilder();
            // Every numeric value starts at zero, so a field that fails to parse reads as zero and
            // is treated as not returned by the automation.
            decimal dPU, dTotalDinheiro;
            dPU = dTotalDinheiro = 0;
            double dEncerranteAnterior = 0d, dEncerrante = 0d, dTotalLitros = 0d;
            DateTime dt = DateTime.Now;

            // The raw string is stored on the row so that later reads of the same fueling can be
            // recognised as duplicates.
            ObjectData.StringAbastecimento = XAbasData.StOriginal;
            sSuccess.Append("Informações do abatecimento.");
            sSuccess.Append($"\nString lida: {XAbasData.StCheck}");

            // A fueling counts as already stored when its raw string matches a stored one exactly,
            // or, if StCheck is set, when any stored string starts with StCheck. The index created
            // in Initialize serves these lookups.
            if (dbModel.Movimentacoes_em_Vendas_Automacao.Any(a => a.StringAbastecimento == XAbasData.StOriginal))
                sErrors.Append("\nAbastecimento já lido, o mesmo já existe no banco.");
            else if (!string.IsNullOrEmpty(XAbasData.StCheck))
                if (dbModel.Movimentacoes_em_Vendas_Automacao.Any(a => a.StringAbastecimento.StartsWith(XAbasData.StCheck)))
                    sErrors.Append("\nAbastecimento já lido, o mesmo já existe no banco com a string Estendida.");

            // Only card-aware controller models check the card, and an empty card ID is accepted
            // without a check.
            if (EnumsAutomation.AutomacoesIdentifid.Contains((int)automacao.Protocolo.ModeloAutomacao))
                if (!string.IsNullOrEmpty(XAbasData.IDIdentFID_1) && !ValidateIdentFID(XAbasData.IDIdentFID_1))
                    sErrors.Append($"\nCartão IdentFid {XAbasData.StCheck} inválido.");

            sSuccess.Append($"\nModelo automação: {XAbasData.IdentificacaoAutomacao}");
            // Integridade is the automation's own verdict on the string. A false value is recorded
            // as an error, but the remaining checks still run so the transcript lists every
            // problem.
            if (!XAbasData.Integridade)
                sErrors.Append("\nString de abastecimento retornada é inválida.");
            if (string.IsNullOrEmpty(XAbasData.IDBico))
                sErrors.Append("\nAutomação não retornou o número do bico.");

            //Busca o Bico na base de dados
            Bombas pump = dbModel.Bombas.FirstOrDefault(b => b.Código_Automação == XAbasData.IDBico);

            // With no nozzle found, everything that depends on it, including all value rebuilding,
            // is skipped and the method returns false.
            if (pump == null)
                sErrors.Append("\nCódigo de bico não localizado na base de dados.");
            else
            {
                ObjectData.Bombas = pump;
                sSuccess.Append($"\nCódigo do Bico: {ObjectData.Bombas.Codigo}({ObjectData.Bombas.Código_Automação})");

                dEncerranteAnterior = Convert.ToDouble(dbModel.SqlQuery<object>($"SELECT TOP(1) Encerrante FROM [Movimentações em Vendas - Automação] WHERE {(ObjectData.Bombas.IsBloqueado ? string.Empty : "IsBuffer = 0 AND ")} Bomba = '{ObjectData.Bombas.Codigo}' ORDER BY [Código] DESC").FirstOrDefault());
                // Zero or negative means there is no usable previous row, so the nozzle's
                // Último_Encerrante becomes the starting point.
                dEncerranteAnterior = dEncerranteAnterior <= 0 ? ObjectData.Bombas.Último_Encerrante.Value : dEncerranteAnterior;

                sSuccess.Append($"\nCódigo do Bico: {ObjectData.Bombas.Codigo}({ObjectData.Bombas.Código_Automação})");
                sSuccess.Append($"\nEncerrante Anterior: {dEncerranteAnterior.ToString("#,##0.00")}");

                // IDIdentFID_Cliente on the nozzle is set by
                // AlterPrice_IdentFIDClient_CustomPrice_VistaPrazo while a customer price is
                // active. The row records that card and customer only when a dependent with that
                // card exists.
                if (string.IsNullOrEmpty(ObjectData.Bombas.IDIdentFID_Cliente))
                {
                    ObjectData.IDIdentFID_Cliente = null;
                    ObjectData.IDCliente = null;
                }
                else
                {
                    Dependentes dependent = dbModel.Dependentes.FirstOrDefault(a => a.IDIdentFID == ObjectData.Bombas.IDIdentFID_Cliente);

                    if (dependent == null)
                        sSuccess.Append("\nCartão IdentFid Alteração Preço: NÃO ENCONTRADO");
                    else
                    {
                        ObjectData.IDIdentFID_Cliente = ObjectData.Bombas.IDIdentFID_Cliente;
                        ObjectData.IDCliente = dependent.Cliente;

                        sSuccess.Append($"\nCartão IdentFid Alteração Preço: {ObjectData.IDIdentFID_Cliente}");
                        sSuccess.Append($"\nCliente: {dependent.Cliente} - {dependent.Clientes.Nome}");
                    }
                }

                // Mechanical pumps take the unit price from the nozzle's configured Valor.
                // Electronic pumps take it from the automation string, and a value that does not
                // parse leaves dPU at zero to be rebuilt later.
                if (ObjectData.Bombas.IsBombaMecanica)
                {
                    sSuccess.Append("\nTipo de Bomba: Mecânica.");
                    dPU = (decimal)ObjectData.Bombas.Valor.Value;
                    sSuccess.Append($"\nPreço Unitário: {dPU.ToString("#,##0.000")} vindo do S.G.");
                }
                else
                {
                    sSuccess.Append("\nTipo de Bomba: Eletrônica.");
                    decimal.TryParse(XAbasData.PU, out dPU);
                    sSuccess.Append($"\nPreço Unitário: {dPU.ToString("#,##0.000")} retornado pela automação.");
                }

                // TryParse uses the current culture, and a failed parse leaves the value at zero.
                decimal.TryParse(XAbasData.TotalDinheiro, out dTotalDinheiro);
                double.TryParse(XAbasData.TotalLitros, out dTotalLitros);
                double.TryParse(XAbasData.Encerrante, out dEncerrante);

                // The fueling is rejected outright only when all three values are missing. With at
                // least one present, the others can be derived further down.
                if (dTotalDinheiro <= 0 && dTotalLitros <= 0 && dEncerrante <= 0)
                    sErrors.Append("\nAutomação não retornou o valor, quantidade e nem o encerrante do abastecimento.");
                else
                {
                    // Zero means the totalizer was not returned, and a reading equal to the
                    // previous one means no volume was drawn. A reading below the previous one is
                    // taken as the totalizer rolling past a million and is corrected by
                    // AddMillionDigit. Example: previous 1,999,950 and read 50 give 2,000,050, a
                    // 100-litre fueling.
                    if (dEncerrante <= 0)
                        sErrors.Append("\nAutomação não retornou o encerrante do abastecimento.");
                    else if (dEncerrante - dEncerranteAnterior == 0)
                        sErrors.Append("\nO encerrante retornado pela automação é inválido.");
                    else if (dEncerrante - dEncerranteAnterior < 0)
                    {
                        if (dEncerrante < dEncerranteAnterior)
                        {
                            dEncerrante = AddMillionDigit(dEncerrante, dEncerranteAnterior);
                            sSuccess.Append($"\nEncerrante: {dEncerrante} incrementado o dígito de milhão.");
                        }
                        // After the correction, a jump of more than 15,000 litres is rejected as
                        // implausible.
                        if (dEncerrante - dEncerranteAnterior > 15000)
                            sErrors.Append("\nO encerrante retornado pela automação é inválido. Volume abastecido acima de 15.000 litros.");
                    }


                    // With the computer-clock option, the automation's date and time are ignored.
                    // Otherwise Data and Hora are joined and parsed, falling back to the current
                    // time when they do not parse.
                    if (tabela.C027_SM_AdotarDataHoraComputador)
                        dt = DateTime.Now;
                    else
                        if (!DateTime.TryParse($"{XAbasData.Data} {XAbasData.Hora}", out dt))
                    {
                        dt = DateTime.Now;
                        sSuccess.Append("\nData e hora retornados pela automação são inválidas. Foi adotada data e hora do computador");
                    }

                    // Rebuilding only runs on a fueling that passed every check so far.
                    if (sErrors.Length <= 0)
                    {
                        //Faz checagem dos dados lidos para CORREÇÃO de erros.
                        #region CHECA PREÇO UNITÁRIO, TOTAL E QUANTIDADE COM VALORES INVÁLIDOS
                        if (dPU <= decimal.Zero) //Automação não retornou o preço unitário no abastecimento >> DIVISÃO DOS VALORES QUANDO HOUVER DOIS ELEMENTOS RETORNANDO VALORES NULOS
                            if (dTotalDinheiro > decimal.Zero && dTotalLitros > 0) //Caso a automação não retorne o valor de venda e o total, faz-se o calculo do preço pelo TOTAL
                            {
                                // Example: 100.00 in money over 20 litres gives 5.000 per litre.
                                dPU = dTotalDinheiro / (decimal)dTotalLitros;
                                sSuccess.Append($"\nPreço Unitário: {dPU.ToString("#,##0.000")} calculado pelo S.M.");
                            }
                            else //Caso contrario, busca na TABELA E PEDE PARA INFORMAR O PREÇO
                            {
                                // Finds the employee whose first, second or third card column
                                // equals the card on the fueling. The matching column selects
                                // which of the nozzle's three prices (Valor, Valor_1, Valor_2) is
                                // used; they are tried in that order and only when that price is
                                // above zero.
                                Funcionarios funcIdentifid1 = dbModel.Funcionários.FirstOrDefault(f => f.IDIdentFID == XAbasData.IDIdentFID_1);
                                Funcionarios funcIdentifid2 = dbModel.Funcionários.FirstOrDefault(f => f.IDIdentFID_1 == XAbasData.IDIdentFID_1);
                                Funcionarios funcIdentifid3 = dbModel.Funcionários.FirstOrDefault(f => f.IDIdentFID_2 == XAbasData.IDIdentFID_1);

                                if (ObjectData.Bombas.Valor.HasValue && ObjectData.Bombas.Valor > 0 && funcIdentifid1 != null)
                                {
                                    dPU = (decimal)ObjectData.Bombas.Valor.Value;
                                    sSuccess.Append($"\nPreço Unitário: {dPU.ToString("#,##0.000")} vindo do S.G.");
                                }
                                else if (ObjectData.Bombas.Valor_1.HasValue && ObjectData.Bombas.Valor_1 > 0 && funcIdentifid2 != null)
                                {
                                    dPU = (decimal)ObjectData.Bombas.Valor_1.Value;
                                    sSuccess.Append($"\nPreço Unitário: {dPU.ToString("#,##0.000")} vindo do S.G.");
                                }
                                else if (ObjectData.Bombas.Valor_2.HasValue && ObjectData.Bombas.Valor_2 > 0 && funcIdentifid3 != null)
                                {
                                    dPU = (decimal)ObjectData.Bombas.Valor_2.Value;
                                    sSuccess.Append($"\nPreço Unitário: {dPU.ToString("#,##0.000")} vindo do S.G.");
                                }
                                else
                                {
                                    // With no price found, errors are raised when TotalDinheiro or
                                    // TotalLitros converts to zero with ToDecimal. These errors
                                    // make the method return false even though the steps below
                                    // still run.
                                    if (XAbasData.TotalDinheiro.ToDecimal() == decimal.Zero)
                                        sErrors.Append("\nCombustível sem preco de venda retornado pelo S.G.");
                                    if (XAbasData.TotalLitros.ToDecimal() == decimal.Zero)
                                        sErrors.Append("\nCombustível sem total litros retornado pelo S.G.");
                                }
                            }

                        if (dTotalLitros <= 0) //Automação não retornou a  quantidade no abastecimento >> DIVISÃO DOS VALORES QUANDO HOUVER DOIS ELEMENTOS RETORNANDO VALORES NULOS
                            if (dTotalDinheiro > decimal.Zero) //Caso a automação não retorne a quantidade de venda, faz-se o calculo da qtd(q) pelo TOTAL(t) / PU(p) = q
                            {
                                // Example: 100.00 at 5.000 per litre gives 20 litres.
                                dTotalLitros = (double)(dTotalDinheiro / dPU);
                                sSuccess.Append($"\nQuantidade: {dTotalLitros.ToString("#,##0.000")} calculado por divisão pelo S.G.");
                            }
                            else //Caso contrário
                            {
                                // Without money either, liters come from the totalizer difference;
                                // for example, 2,000,050 minus 1,999,950 gives 100 litres.
                                dTotalLitros = dEncerrante - dEncerranteAnterior; ;
                                sSuccess.Append($"\nQuantidade: {dTotalLitros.ToString("#,##0.000")} calculado comparativo de encerrante pelo S.G.");
                            }
                        else
                            sSuccess.Append($"\nQuantidade: {dTotalLitros.ToString("#,##0.000")} retornado pela automação.");

                        if (dTotalDinheiro <= decimal.Zero) //Automação não retornou o valor de venda no abastecimento >> DIVISÃO DOS VALORES QUANDO HOUVER DOIS ELEMENTOS RETORNANDO VALORES NULOS
                        {
                            // Example: 20 litres at 5.000 gives 100.00.
                            dTotalDinheiro = (decimal)dTotalLitros * dPU;
                            sSuccess.Append($"\nValor de Venda: {dTotalDinheiro.ToString("#,##0.00")} calculado pela SG.");
                        }
                        else
                            sSuccess.Append($"\nValor de Venda: {dTotalDinheiro.ToString("#,##0.00")} retornado pela automação.");

                        //Checagem se a quantidade retornada pela automação é diferente do encerrante, caso verdadeiro corrige a quantidade
                        if (ObjectData.Bombas.IsControlaEncerrante)
                        {
                            // For nozzles that control the totalizer, the totalizer difference
                            // wins over the reported liters when they differ by more than 0.03
                            // litres. Example: reported 20.10 with a difference of 20.00 is
                            // corrected to 20.00.
                            if (Math.Abs(dTotalLitros - (dEncerrante - dEncerranteAnterior)) > 0.03)
                            {
                                sSuccess.Append("\nA quantidade vendida teve que ser recalculada.");
                                sSuccess.Append($"\nQuantidade Anterior: {dTotalLitros.ToString("#,##0.00")} - Quantidade Corrigida: {(dEncerrante - dEncerranteAnterior).ToString("#,##0.00")}");
                                dTotalLitros = (dEncerrante - dEncerranteAnterior);
                            }

                            // The amount is then brought in line with the possibly corrected
                            // liters when it is off by more than 0.03. Continuing the example,
                            // 100.50 at 5.000 per litre becomes 100.00.
                            if (Math.Abs(dTotalDinheiro - ((decimal)dTotalLitros * dPU)) > 0.03M)
                            {
                                sSuccess.Append("\nO valor de venda teve que ser recalculado: ");
                                sSuccess.Append($"\nValor Anterior: {dTotalDinheiro.ToString("#,##0.00")} - Valor Corrigido: {((decimal)dTotalLitros * dPU).ToString("#,##0.00")}");
                                dTotalDinheiro = (decimal)dTotalLitros * dPU;
                            }
                        }

                        if (Math.Abs(dEncerrante) <= 0)
                        {
                            dEncerrante = dEncerranteAnterior + double.Parse(XAbasData.TotalLitros);
                            sSuccess.Append($"\nEncerrante: {dEncerrante} calculado pelo SG.");
                        }
                        else
                            sSuccess.Append($"\nEncerrante: {dEncerrante} retornado pela automação.");

                        // This option recomputes liters from amount and unit price last,
                        // overriding the totalizer correction above; 100.00 at 5.000 gives 20
                        // litres.
                        if (tabela.C027_SM_CalcularQtdeVendida)
                        {
                            dTotalLitros = (double)(dTotalDinheiro / dPU);
                            sSuccess.Append($"\nQuantidade: {dTotalLitros.ToString("#,##0.000")} calculada por divisão pelo S.G.");
                        }
                        #endregion

                        #region CORRIGE OS DADOS ANTES DE ATRIBUIR AO OBJETO CAIXA
                        // Values are rounded before assignment: unit price and liters to 3
                        // decimals, amount to 2. Data_Movimento keeps only the date,
                        // Hora_Movimento keeps the full date and time, and IsBuffer follows the
                        // nozzle's blocked flag.
                        ObjectData.ValorPorLitro = Math.Round(dPU, 3);
                        ObjectData.Qtde = Math.Round(dTotalLitros, 3);
                        ObjectData.ValorTotalDaVenda = Math.Round(dTotalDinheiro, 2);
                        ObjectData.Encerrante = dEncerrante;
                        ObjectData.EncerranteInicial = dEncerranteAnterior;
                        ObjectData.Data_Movimento = dt.Date;
                        ObjectData.Hora_Movimento = dt;
                        ObjectData.IsBuffer = ObjectData.Bombas.IsBloqueado;
                        #endregion

                        // CheckSupplie sets IDBomba, IDTanque and the employee, and may adjust
                        // quantity, amount and totalizers. It must run before the cost lookup
                        // below, which reads IDTanque.
                        sSuccess.Append(CheckSupplie(dbModel));

                        // Joins the row's tank to its fuel product to read cost. The query is sent
                        // again by each Any and First call below.
                        var tank = dbModel.Tanques.Join(dbModel.Produtos, t => t.IDCombustivel, p => p.Codigo, (t, p) => new { t, p })
                                                      .Where(h => h.t.Codigo == ObjectData.IDTanque)
                                                      .Select(h => new { h.p.Valor_Custo, h.p.Valor_Custo_Médio });

                        // A tank without a product raises InvalidDataException, which leaves
                        // GetDataSupplie and is caught in SaveSupplie.
                        if (!tank.Any())
                            throw new InvalidDataException($"Custo para o combustível no tanque com código {ObjectData.IDTanque} não encontrado na base de dados!");

                        // Uses the product's cost when it is above zero, otherwise its average
                        // cost.
                        if (tank.First().Valor_Custo > 0)
                            ObjectData.ValorCusto = (decimal)tank.First().Valor_Custo.Value;
                        else
                            ObjectData.ValorCusto = (decimal)tank.First().Valor_Custo_Médio.Value;

                        // Final range checks run on the rounded values: an amount of 0.20 or less,
                        // or a quantity above 15,000 or at or below 0, is rejected.
                        if (ObjectData.ValorTotalDaVenda <= 0.2M)
                            sErrors.Append("Valor de venda abaixo do valor permitido.");

                        if (ObjectData.Qtde > 15000)
                            sErrors.Append("Quantidade vendida acima de 15000, que não é permitido.");

                        if (ObjectData.Qtde <= 0)
                            sErrors.Append("Quantidade vendida abaixo ou igual a 0, que não é permitido.");

                        ObjectData.IDIdentFID = XAbasData.IDIdentFID_1 == "0000000000000000" ? null : XAbasData.IDIdentFID_1;
                    }
                }
            }

            // On failure, the row is taken out of the context only if the context already tracks
            // it as added. A row that was never added is simply left for SaveSupplie to drop.
            if (sErrors.Length > 0)
            {
                sSuccess.Append($"\nErros: {sErrors.ToString()}");
                if (dbModel.Entry(ObjectData).State == EntityState.Added)
                    dbModel.Movimentacoes_em_Vendas_Automacao.Remove(ObjectData);
            }
            else
                sSuccess.Append("\nErros: Nenhum");

            // The transcript is logged whether or not the fueling passed. The return value is what
            // SaveSupplie uses to decide between storing and discarding.
            Utility_Events.SavePathLogs(sSuccess.ToString(), automacao.NameThread, enum_ServiceOrApp.Service, enum_Notification.INFO);
            return sErrors.Length <= 0;
        }

        /// <summary>
        /// A limit of zero or less means no limit and returns false. Otherwise it counts this
        /// card's stored rows that are neither settled (IsPrestadoConta) nor used (IsUtilizado) and
        /// returns true once the count reaches the limit. Example: with limit 3, 3 such rows return
        /// true and 2 return false.
        /// </summary>
        public bool Check_IsSupplyLimit(ContextModel dbModel, string IDIdentiFID, int iQtdLimit)
        {
            if (iQtdLimit <= 0)
                return false;

            return dbModel.Movimentacoes_em_Vendas_Automacao.Count(m => !m.IsPrestadoConta && !m.IsUtilizado && m.IDIdentFID == IDIdentiFID) >= iQtdLimit;
        }

        /// <summary>
        /// Chooses which cards should be in controller memory, in one of three modes set on the
        /// controller row: by open shift, any active card, or cards that belong to an employee.
        /// </summary>
        private IEnumerable<C004_CartoesIdentFID> GetCardsIdentifid(ContextModel dbModel, C027_Automacoes tabela)
        {
            List<C004_CartoesIdentFID> cartoesIdentifid = new List<C004_CartoesIdentFID>();

            // In shift mode, a cash register counts as open when both its closing date and its
            // closing time are null. The cards of every employee linked to a shift of an open
            // register are gathered, up to three per employee.
            if (tabela.C027_SM_IsControleCartoesIdentifidPorTurno)
            {
                //Pegas os cartões dos frentistas que estão em aberto
                List<string> caixasAbertos = dbModel.Movimentacoes.Where(p => p.Data_Fechamento == null && p.Hora_Fechamento == null).Select(a => a.Caixa).ToList();

                // ToList materialises the shifts before further queries are issued inside the
                // loop.
                foreach (Turnos turno in dbModel.Turnos.Where(a => caixasAbertos.Contains(a.Codigo)).ToList())
                    foreach (R013_ControleTurnoPorFuncionario func in dbModel.Entry(turno).Collection(c => c.Funcionarios).Query())
                        if (!string.IsNullOrEmpty(func.Funcionarios.IDIdentFID) || !string.IsNullOrEmpty(func.Funcionarios.IDIdentFID_1) || !string.IsNullOrEmpty(func.Funcionarios.IDIdentFID_2))
                            if (func.Funcionarios.Desativado.GetValueOrDefault())
                                dbModel.ExecuteSqlCommand($"DELETE FROM [R013_ControleTurnoPorFuncionario] WHERE IDFuncionario='{func.Funcionarios.Codigo}'");
                            else
                            {
                                // Each of the three card columns is looked up separately, and only
                                // cards that exist in the card table are added. The list can hold
                                // the same card more than once if an employee is on several open
                                // shifts.
                                C004_CartoesIdentFID c1 = dbModel.C004_CartoesIdentFID.FirstOrDefault(c => c.C004_ID == func.Funcionarios.IDIdentFID);
                                if (c1 != null)
                                    cartoesIdentifid.Add(c1);

                                C004_CartoesIdentFID c2 = dbModel.C004_CartoesIdentFID.FirstOrDefault(c => c.C004_ID == func.Funcionarios.IDIdentFID_1);
                                if (c2 != null)
                                    cartoesIdentifid.Add(c2);

                                C004_CartoesIdentFID c3 = dbModel.C004_CartoesIdentFID.FirstOrDefault(c => c.C004_ID == func.Funcionarios.IDIdentFID_2);
                                if (c3 != null)
                                    cartoesIdentifid.Add(c3);
                            }
            }
            else
            {
                // With cards allowed without an employee, every card that is not deactivated and
                // whose open-fueling quantity is zero or more is returned. A null quantity matches
                // neither comparison.
                if (tabela.C027_SM_PermiteIdentificadorSemFuncionario)
                    return dbModel.C004_CartoesIdentFID.Where(c => (c.C004_QtdeDeAbastecimentosEmAberto > 0 && (bool)!c.C004_Desativado) || (c.C004_QtdeDeAbastecimentosEmAberto == 0 && (bool)!c.C004_Desativado)).ToList();
                else
                {
                    // Otherwise cards are collected through three joins, one per employee card
                    // column. Each join runs after the previous one has filled the list, and its
                    // exclusion test reads the list as it stands at that moment.
                    cartoesIdentifid.AddRange(dbModel.C004_CartoesIdentFID.Join(dbModel.Funcionários, C => C.C004_ID, F => F.IDIdentFID, (C, F) => new { C })
                        .Where(c => !cartoesIdentifid.Select(a => a.C004_ID).Contains(c.C.C004_ID) && c.C.C004_QtdeDeAbastecimentosEmAberto > 0 && (bool)!c.C.C004_Desativado || c.C.C004_QtdeDeAbastecimentosEmAberto == 0 && (bool)!c.C.C004_Desativado)
                        .Select(a => a.C).ToList());
                    cartoesIdentifid.AddRange(dbModel.C004_CartoesIdentFID.Join(dbModel.Funcionários, C => C.C004_ID, F => F.IDIdentFID_1, (C, F) => new { C })
                        .Where(c => !cartoesIdentifid.Select(a => a.C004_ID).Contains(c.C.C004_ID) && c.C.C004_QtdeDeAbastecimentosEmAberto > 0 && (bool)!c.C.C004_Desativado || c.C.C004_QtdeDeAbastecimentosEmAberto == 0 && (bool)!c.C.C004_Desativado)
                        .Select(a => a.C).ToList());
                    cartoesIdentifid.AddRange(dbModel.C004_CartoesIdentFID.Join(dbModel.Funcionários, C => C.C004_ID, F => F.IDIdentFID_2, (C, F) => new { C })
                        .Where(c => !cartoesIdentifid.Select(a => a.C004_ID).Contains(c.C.C004_ID) && c.C.C004_QtdeDeAbastecimentosEmAberto > 0 && (bool)!c.C.C004_Desativado || c.C.C004_QtdeDeAbastecimentosEmAberto == 0 && (bool)!c.C.C004_Desativado)
                        .Select(a => a.C).ToList());
                }
            }

            return cartoesIdentifid;
        }

        private bool ValidateIdentFID(string IDIdentFID)
        {
            //Cartão com 100% de benefício
            if (IDIdentFID.Equals("0000000000000000"))
                return true;

            //Cliente passou o cartão do posto
            if (!string.IsNullOrEmpty(IDIdentFID))
                return true;

            //Cartão Identificado inválido
            return false;
        }

        /// <summary>
        /// Completes ObjectData from the database and returns stock text for the transcript. The
        /// nozzle's IDBomba, tank and blocked flag are copied. The employee is found by which of
        /// their three card columns holds the fueling's card, and that column also picks Valor,
        /// Valor_1 or Valor_2 as the unit price, used only if the price is still zero.
        /// ValorPorLitroOriginal is set only on a first-column match.
        /// </summary>
        private string CheckSupplie(ContextModel dbModel)
        {
            StringBuilder sAMessage = new StringBuilder();
            Bombas pump = dbModel.Bombas.FirstOrDefault(b => b.Codigo == ObjectData.Bombas.Codigo);

            ObjectData.IDBomba = pump.IDBomba;
            ObjectData.IDTanque = dbModel.Tanques.FirstOrDefault(t => t.Codigo == pump.Tanque).Codigo;
            ObjectData.IsBuffer = pump.IsBloqueado;

            if (!string.IsNullOrEmpty(XAbasData.IDIdentFID_1))
            {
                Funcionarios funcIdentifid1 = dbModel.Funcionários.FirstOrDefault(f => f.IDIdentFID == XAbasData.IDIdentFID_1);
                Funcionarios funcIdentifid2 = dbModel.Funcionários.FirstOrDefault(f => f.IDIdentFID_1 == XAbasData.IDIdentFID_1);
                Funcionarios funcIdentifid3 = dbModel.Funcionários.FirstOrDefault(f => f.IDIdentFID_2 == XAbasData.IDIdentFID_1);

                if (funcIdentifid1 != null)
                {
                    ObjectData.IDFuncionario = funcIdentifid1.Codigo;
                    ObjectData.ValorPorLitroOriginal = Convert.ToDecimal(pump.Valor);

                    if (ObjectData.ValorPorLitro == decimal.Zero) ObjectData.ValorPorLitro = Convert.ToDecimal(pump.Valor);
                }
                else if (funcIdentifid2 != null)
                {
                    ObjectData.IDFuncionario = funcIdentifid2.Codigo;

                    if (ObjectData.ValorPorLitro == decimal.Zero) ObjectData.ValorPorLitro = Convert.ToDecimal(pump.Valor_1);
                }
                else if (funcIdentifid3 != null)
                {
                    ObjectData.IDFuncionario = funcIdentifid3.Codigo;
                    if (ObjectData.ValorPorLitro == decimal.Zero) ObjectData.ValorPorLitro = Convert.ToDecimal(pump.Valor_2);
                }
                else
                    ObjectData.IDFuncionario = null;
            }
            else
                ObjectData.IDFuncionario = null;

            // If quantity times unit price, rounded to cents, is more than 0.05 away from the
            // amount, the amount wins and quantity is recomputed. Example: amount 100.00, unit
            // price 5.000 and quantity 20.5 give 102.50, so quantity becomes 20.000.
            if (ObjectData.ValorTotalDaVenda > 0 && Math.Abs((decimal.Round(Convert.ToDecimal(ObjectData.Qtde) * ObjectData.ValorPorLitro, 2)) - ObjectData.ValorTotalDaVenda) > Convert.ToDecimal(0.05))
                ObjectData.Qtde = Convert.ToDouble(decimal.Round(ObjectData.ValorTotalDaVenda / ObjectData.ValorPorLitro, 3));

            // A missing amount is computed from quantity and unit price, rounded to cents.
            if (ObjectData.ValorTotalDaVenda <= 0) ObjectData.ValorTotalDaVenda = decimal.Round(Convert.ToDecimal(ObjectData.Qtde) * ObjectData.ValorPorLitro, 2);
            sAMessage.Append($"\n\n*** ATUALIZAÇÃO DE ESTOQUE ***");

            // With no end totalizer, the nozzle's last totalizer is the start and the quantity is
            // added to it. With only the start missing, the quantity is subtracted from the end;
            // for example, 1,000,120 minus 20 gives 1,000,100.
            if (ObjectData.Encerrante <= 0d)
            {
                ObjectData.EncerranteInicial = pump.Último_Encerrante;
                ObjectData.Encerrante = Convert.ToDouble(decimal.Round(Convert.ToDecimal(ObjectData.EncerranteInicial + ObjectData.Qtde), 3));
            }
            else if (ObjectData.Encerrante > 0d && ObjectData.EncerranteInicial <= 0d)
                ObjectData.EncerranteInicial = Convert.ToDouble(decimal.Round(Convert.ToDecimal(ObjectData.Encerrante - ObjectData.Qtde), 3));


            sAMessage.Append($"\nEncerrantes: {ObjectData.EncerranteInicial.Value.ToString("#,##0.00")} - {ObjectData.Encerrante.Value.ToString("#,##0.00")}");

            // For rows that are not buffered, the text shows the tank's stored sold quantity as
            // the total, split as that total minus this fueling plus this fueling. A null stored
            // quantity is shown as this fueling's quantity alone. The tank itself is only changed
            // in SaveSupplie.
            if (!(bool)ObjectData.IsBuffer)
            {
                double? qtdVendida = dbModel.Tanques.FirstOrDefault(t => t.Codigo == ObjectData.IDTanque).Qtde_Vendida;
                qtdVendida = qtdVendida == null ? 0 + ObjectData.Qtde : qtdVendida;

                sAMessage.Append($"\nTanque: {ObjectData.IDTanque} ");
                sAMessage.Append($"\n( {(qtdVendida.Value - ObjectData.Qtde.Value).ToString("#,##0.00")} + {ObjectData.Qtde.Value.ToString("#,##0.00")} ) = {qtdVendida.Value.ToString("#,##0.00")}");
            }

            return sAMessage.ToString();
        }

        /// <summary>
        /// Restores the millions digit lost when a totalizer rolls over. The reference's millions
        /// count is taken and raised by one if adding it to the reading still falls below the
        /// reference; the reading is then shifted by the difference in millions. Example: reading
        /// 50 and reference 1,999,950 give 1; 1,000,050 is below the reference, so the count
        /// becomes 2, and the result is 50 + 2,000,000 = 2,000,050.
        /// </summary>
        private double AddMillionDigit(double dEncerranteValue, double dEncerranteParametroCalculo)
        {
            int iDigitoMilhao_Encerrante = (int)(dEncerranteParametroCalculo / 1000000d);

            if (iDigitoMilhao_Encerrante * 1000000 + dEncerranteValue < dEncerranteParametroCalculo)
                iDigitoMilhao_Encerrante++;

            return dEncerranteValue + (Math.Abs((int)(dEncerranteValue / 1000000) - iDigitoMilhao_Encerrante) * 1000000);
        }

        /// <summary>
        /// Clears the card memory of the controller with up to three tries. Only ExcecaoAutomacao
        /// is retried; after three failures the last message is logged and false is returned.
        /// SynchCard stops when this returns false.
        /// </summary>
        private bool ClearMemoryAutomation(Automacao_Svc automacao)
        {
            string strErr = string.Empty;

            for (int j = 0; j < 3; j++)
                try
                {
                    automacao.IdentFID_ClearMemory();
                    return true;
                }
                catch (ExcecaoAutomacao ex)
                {
                    strErr = ex.Message;
                    continue;
                }

            Utility_Events.SavePathLogs($"Limpeza Cartoes de Memoria:{strErr}", automacao.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
            return false;
        }

        /// <summary>
        /// Same three-try pattern as ClearMemoryAutomation, applied to the controller's black list.
        /// </summary>
        private bool ClearBlackList(Automacao_Svc automacao)
        {
            string strErr = string.Empty;

            for (int j = 0; j < 3; j++)
                try
                {
                    automacao.IdentFID_ClearBlackList();
                    return true;
                }
                catch (ExcecaoAutomacao ex)
                {
                    strErr = ex.Message;
                    continue;
                }

            Utility_Events.SavePathLogs($"Limpeza Cartões Lista Negra:{strErr}", automacao.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
            return false;
        }

        /// <summary>
        /// Applies a customer's custom fuel price to the nozzles behind the sensor where their card
        /// was read. For each controller that supports price changes and nozzle price
        /// customisation, a card read yields the card ID and the sensor's nozzle list. The card's
        /// dependent leads to the customer's custom prices for fuels whose tanks feed those
        /// nozzles. Each nozzle gets a computed price sent to the controller, and the nozzle row
        /// remembers the custom price, sensor group, card and time, so that
        /// AlterPrice_IdentFIDClient_CustomStandard and AlterPrice_IdentFIDClient_WaitTimeout can
        /// later restore it.
        /// </summary>
        public void AlterPrice_IdentFIDClient_CustomPrice_VistaPrazo()
        {
            foreach (ObjAutomation objAutomation in AutomacaoCtrl)
                using (ContextModel dbModel = GetContextModel())
                    if (objAutomation.Tabela.C027_SM_SuporteAlteracaoPreco && objAutomation.Tabela.C027_SM_IsPersonalizacaoDePrecoNoBico)
                        try
                        {
                            string BicosAtrelados = string.Empty;
                            string BicosAtreladosBC = string.Empty;
                            string ID_IdentFID = string.Empty;

                            // IdentFID_Read returns the raw text for the log and fills the card ID
                            // and nozzle list by ref. Nothing is done when either of them is
                            // empty.
                            string strData = objAutomation.Controlador.IdentFID_Read(ref ID_IdentFID, ref BicosAtrelados);

                            if (!string.IsNullOrEmpty(ID_IdentFID) && !string.IsNullOrEmpty(BicosAtrelados))
                            {
                                // For controller models in AutomacaoPrice, the read value is a
                                // sensor channel. The first channel string from GetCanais that
                                // contains it is matched against active nozzles, and
                                // BicosAtrelados becomes their automation codes joined by commas.
                                if (EnumsAutomation.AutomacaoPrice.Contains((int)objAutomation.Controlador.Protocolo.ModeloAutomacao))
                                {
                                    string BicosCanais = objAutomation.Controlador.Protocolo.GetCanais().FirstOrDefault(a => a.Contains(BicosAtrelados));

                                    StringBuilder BicosCanaisBC = new StringBuilder();

                                    foreach (Bombas b in dbModel.Bombas.Where(w => w.Desativado.Value == false && BicosCanais.Contains(EFCoreFunctions.SqlReplicate("0", 2 - w.Código_Automação.Length) + w.Código_Automação)).ToList())
                                        BicosCanaisBC.Append($"{(string.IsNullOrEmpty(BicosCanaisBC.ToString()) ? string.Empty : ",")}{b.Código_Automação}");

                                    BicosAtrelados = BicosCanaisBC.ToString();
                                }

                                StringBuilder sLog = new StringBuilder();
                                sLog.AppendLine($"Informações do cartão passado na bomba.");
                                sLog.AppendLine($"String lida: {strData}");
                                sLog.AppendLine();
                                sLog.AppendLine($"Cartão: {ID_IdentFID}");
                                sLog.AppendLine($"Bicos do Sensor (Cod.Aut.): {BicosAtrelados}");
                                sLog.AppendLine();

                                Dependentes dependent = dbModel.Dependentes.FirstOrDefault(a => a.IDIdentFID == ID_IdentFID);
                                if (dependent != null)
                                {
                                    sLog.AppendLine($"Dados Cliente:");
                                    sLog.AppendLine($"* ID: {dependent.Clientes.Codigo}");
                                    sLog.AppendLine($"* Nome: {dependent.Clientes.Nome}");
                                    sLog.AppendLine();
                                    sLog.AppendLine($"Dados Dependente:");
                                    sLog.AppendLine($"* Nome: {dependent.Nome}");
                                    sLog.AppendLine($"* Placa: {dependent.Placa}");
                                    sLog.AppendLine($"* Veiculo: {dependent.Veículo}");
                                    sLog.AppendLine($"* CPF/CNPJ: {dependent.CPFCNPJ}");
                                    sLog.AppendLine($"* IE: {dependent.IE}");
                                    sLog.AppendLine($"* RG: {dependent.RG}");
                                    sLog.AppendLine();

                                    //join com tanque
                                    var customBicos = dbModel.Clientes_Valores_Personalizados.Where(wv => wv.Produtos.IsCombustivel && wv.Clientes.IsValorPersonalizadoSetaBico && wv.Cliente == dependent.Cliente)
                                                                    .Join(dbModel.Tanques, c => c.Produto, t => t.IDCombustivel, (C, T) => new { C, T })
                                                                    .Join(dbModel.Bombas, t => t.T.Codigo, b => b.Tanque, (t, b) => new { Personalizado = t.C, Tanque = t.T, Bico = b })
                                                                    .Where(w => !w.Bico.Desativado.Value && BicosAtrelados.Contains(EFCoreFunctions.SqlReplicate("0", 2 - w.Bico.Código_Automação.Length) + w.Bico.Código_Automação))
                                                                    .GroupBy(g => new { IDAutomation = g.Bico.Código_Automação, IDBico = g.Bico.Codigo, g.Personalizado.Valor, g.Personalizado.TipoValor })
                                                                    .ToList();

                                    // BicosAtreladosBC lists every nozzle on the sensor that has
                                    // one of this customer's prices. It is stored on each changed
                                    // nozzle so the restore pass can treat the group as a whole.
                                    if (customBicos.Any())
                                    {
                                        StringBuilder IDsBicosABST = new StringBuilder();
                                        foreach (var custom in customBicos)
                                            IDsBicosABST.Append($"{(string.IsNullOrEmpty(IDsBicosABST.ToString()) ? string.Empty : ",")}{custom.Key.IDAutomation}");

                                        BicosAtreladosBC = IDsBicosABST.ToString();
                                    }

                                    if (!dependent.Clientes.IsValorPersonalizadoSetaBico)
                                        sLog.AppendLine("Sem permissão para personalizar o valor na bomba acionada!!!");
                                    else if (!customBicos.Any())
                                        sLog.AppendLine("Sem valor personalizado para bomba acionada!!!");
                                    else
                                        foreach (var custom in customBicos)
                                        {
                                            string cmd = string.Empty;
                                            // The nozzle is re-read to get its current fueling and
                                            // price-level state.
                                            Bombas pump = dbModel.Bombas.FirstOrDefault(a => a.Codigo == custom.Key.IDBico);

                                            // A nozzle that is fueling, or that uses price levels,
                                            // is left untouched and only noted in the log.
                                            if (pump.IsAbastecendo)
                                                sLog.AppendLine("Em Abastecimento!!!");
                                            else if (pump.IsVlPersonalizadoEmNiveis)
                                                sLog.AppendLine("O bico esta configurado para trabalhar em NIVEIS de PREÇO, ou seja já é controlado a ALTERAÇÃO de preço pela AUTOMAÇÃO!!!");
                                            else
                                            {
                                                string strFoundCommand = string.Empty;

                                                try
                                                {
                                                    decimal NewValuePrice = 0;

                                                    // The price follows TipoValor, with the nozzle's
                                                    // Valor as base: 0 adds a percentage (5.00 and 10
                                                    // give 5.50), 1 uses the custom value itself, 2 adds
                                                    // an amount (5.00 and 0.20 give 5.20), and 3 keeps
                                                    // the base.
                                                    switch (custom.Key.TipoValor)
                                                    {
                                                        //Valor do S.G. + % personalizada
                                                        case 0:
                                                            NewValuePrice = (decimal)pump.Valor + ((decimal)pump.Valor * ((decimal)custom.Key.Valor / 100));
                                                            break;
                                                        //Valor Personalizado
                                                        case 1:
                                                            NewValuePrice = (decimal)custom.Key.Valor;
                                                            break;
                                                        //Valor do S.G. + $Reais personalizado
                                                        case 2:
                                                            NewValuePrice = (decimal)pump.Valor + (decimal)custom.Key.Valor;
                                                            break;
                                                        //Valor do S.G.
                                                        case 3:
                                                            NewValuePrice = (decimal)pump.Valor;
                                                            break;
                                                    }

                                                    // Rounded to cents. Comparing it with the base
                                                    // rounded to cents decides between the A VISTA and A
                                                    // PRAZO labels and, below, whether the nozzle is
                                                    // marked as customised.
                                                    NewValuePrice = Math.Round(NewValuePrice, 2);

                                                    strFoundCommand = string.Format("Bico: {0} - {1} [{2}]\nValor Personalizado: {3}\nTipo: {4}", pump.Codigo, pump.Tanques.Descricao, pump.Código_Automação, NewValuePrice, NewValuePrice != Math.Round((decimal)pump.Valor, 2) ? "A VISTA (DIFERENCIADO DA BOMBA)" : "A PRAZO (ORIGINAL DA BOMBA)");

                                                    // The price is sent before any database change. If
                                                    // the controller raises ExcecaoAutomacao, the nozzle
                                                    // row keeps its previous state and the error is only
                                                    // written to the log.
                                                    objAutomation.Controlador.AlterPrice(pump.Código_Automação, NewValuePrice, pump.QtdeCasasVpl, ref cmd);

                                                    // A price that differs from the base marks the
                                                    // nozzle with the custom value, sensor group, card
                                                    // and change time, and adds an L035 history row. A
                                                    // price equal to the base clears those fields.
                                                    if (NewValuePrice != Math.Round((decimal)pump.Valor, 2))
                                                    {
                                                        pump.ValorPersonalizado = (double)NewValuePrice;
                                                        pump.BicosAtreladoSensor = BicosAtreladosBC;
                                                        pump.IDIdentFID_Cliente = ID_IdentFID;
                                                        pump.DateChangePrice = DateTime.Now;

                                                        dbModel.L035_PersonalizacaoDePrecoNoBico.Add(new L035_PersonalizacaoDePrecoNoBico()
                                                        {
                                                            L035_IDBico = pump.Codigo,
                                                            L035_IDProduto = pump.Tanques.Produtos.Codigo,
                                                            L035_Valor_Antigo = Math.Round(NewValuePrice, 2),
                                                            L035_Valor_Novo = (decimal)pump.Valor,
                                                            L035_Historico = $"Cliente: {dependent.Clientes.Codigo}-{dependent.Clientes.Nome}\nIdentifid: {ID_IdentFID}\n{strFoundCommand}\n{string.Format(CONST_StrCmdExec, cmd)}\n{string.Format(CONST_MsgSucesso, pump.Codigo, pump.Código_Automação, pump.ValorPersonalizado.ToString("#,##0.000"))}"
                                                        });
                                                    }
                                                    else
                                                    {
                                                        pump.ValorPersonalizado = 0;
                                                        pump.BicosAtreladoSensor = string.Empty;
                                                        pump.IDIdentFID_Cliente = string.Empty;
                                                        pump.DateChangePrice = null;
                                                    }

                                                    sLog.AppendLine($"{string.Format("{0}\nComandos:\n{1}\n", strFoundCommand, cmd)}");
                                                }
                                                catch (ExcecaoAutomacao ex)
                                                {
                                                    sLog.AppendLine($"{string.Format("{0}\nComandos:\n{1}\n{2}\n", strFoundCommand, cmd, ex.Message)}");
                                                }
                                            }
                                        }

                                    // The log is written and the changes saved once per
                                    // controller, after all nozzles. An exception before this
                                    // point skips the save.
                                    Utility_Events.SavePathLogs(sLog.ToString(), objAutomation.Controlador.NameThread, enum_ServiceOrApp.Service, enum_Notification.INFO);
                                    dbModel.SaveChanges();
                                }
                                else
                                {
                                    // A card with no dependent is logged as an error and nothing
                                    // is sent.
                                    sLog.AppendLine($"Cartão sem vinculo!!!");
                                    Utility_Events.SavePathLogs(sLog.ToString(), objAutomation.Controlador.NameThread, enum_ServiceOrApp.Service, enum_Notification.ERROR);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Utility_Events.SavePathLogs($"{ex.FullMessage(false)}", objAutomation.Controlador.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
                        }
        }

        /// <summary>
        /// Restores each nozzle's base price after a customer price was applied, only when the
        /// controller forces the price return as well as supporting price changes and
        /// customisation. Active nozzles that carry a sensor group and do not use price levels are
        /// gathered. When bicoAtual is given, as SaveSupplie does after a fueling, only those with
        /// its automation code remain. A new context is opened here, so bicoAtual serves only for
        /// its automation code.
        /// </summary>
        public void AlterPrice_IdentFIDClient_CustomStandard(Bombas bicoAtual = null)
        {
            foreach (ObjAutomation aut in AutomacaoCtrl)
                using (ContextModel dbModel = GetContextModel())
                    if (aut.Tabela.C027_SM_ForcarRetornoPrecoBomba && aut.Tabela.C027_SM_SuporteAlteracaoPreco && aut.Tabela.C027_SM_IsPersonalizacaoDePrecoNoBico)
                        try
                        {
                            List<Bombas> bicos = dbModel.Bombas.Where(a => !string.IsNullOrEmpty(a.BicosAtreladoSensor) && !(a.Desativado ?? false) && !a.IsVlPersonalizadoEmNiveis).ToList();

                            if (bicoAtual != null)
                                bicos = bicos.Where(w => w.Código_Automação == bicoAtual.Código_Automação).ToList();

                            if (bicos != null && bicos.Any())
                                foreach (string BicosABST in bicos.GroupBy(a => a.BicosAtreladoSensor).Select(a => a.Key).ToList())
                                {
                                    DateTime dtChecagem = DateTime.Now;
                                    List<string> IdsAutomation = BicosABST.Split(',').ToList();

                                    // Loads every active, non-fueling nozzle whose automation code
                                    // is in the group. Without bicoAtual, a nozzle also needs
                                    // either no change time or a change time older than
                                    // C027_SM_TempoEsperaIdentitidBomba, measured in seconds with
                                    // SqlDateDiff.
                                    List<Bombas> pumpsChecking = dbModel.Bombas.Where(w => IdsAutomation.Contains(w.Código_Automação) && !w.IsAbastecendo && !(w.Desativado ?? false)).ToList();

                                    if (bicoAtual == null && pumpsChecking != null && pumpsChecking.Any())
                                        pumpsChecking = pumpsChecking.Where(w => !w.DateChangePrice.HasValue || EFCoreFunctions.SqlDateDiff("SECOND", w.DateChangePrice.Value, dtChecagem) > aut.Tabela.C027_SM_TempoEsperaIdentitidBomba).ToList();

                                    // The group is restored only when every code in it qualified.
                                    // Example: in group 3,4 with nozzle 4 fueling, one nozzle
                                    // stands against two codes, so neither is restored on this
                                    // pass.
                                    if (pumpsChecking != null && pumpsChecking.Count == IdsAutomation.Count)
                                        foreach (Bombas pump in pumpsChecking)
                                            try
                                            {
                                                string cmd = string.Empty;
                                                // Each nozzle is set back to its base Valor, and
                                                // CreateHistoryL035 records the change and clears
                                                // the nozzle's custom fields.
                                                aut.Controlador.AlterPrice(pump.Código_Automação, (decimal)pump.Valor, pump.QtdeCasasVpl, ref cmd);

                                                CreateHistoryL035(dbModel, aut.Controlador, pump, cmd, dtChecagem);
                                            }
                                            catch (ExcecaoAutomacao ex)
                                            {
                                                // An exception whose message starts with ID Status :
                                                // 8 is logged as the nozzle being in use; any other
                                                // is logged as a failed price change. Either way,
                                                // the other nozzles of the group are still tried.
                                                if (ex.Message.StartsWith("ID Status : 8"))
                                                    Utility_Events.SavePathLogs($"Bico: {pump.Codigo} encontra-se em Abastecimento!", aut.Controlador.NameThread, enum_ServiceOrApp.Service, enum_Notification.ERROR);
                                                else
                                                    Utility_Events.SavePathLogs($"Não foi possível alterar o preço de venda para o bico {pump.Codigo} [{pump.Código_Automação}]!\n{ex.Message}", aut.Controlador.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
                                            }

                                    // Changes are saved once per sensor group.
                                    dbModel.SaveChanges();
                                }
                        }
                        catch (Exception ex)
                        {
                            Utility_Events.SavePathLogs($"{ex.FullMessage(false)}", aut.Controlador.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
                        }
        }

        /// <summary>
        /// Checks one nozzle per call. For a nozzle whose price was changed, it compares the price
        /// on the pump with the database price and sends the base price back when they differ.
        /// </summary>
        public void AlterPrice_IdentFIDClient_WaitTimeout()
        {
            foreach (ObjAutomation objAutomation in AutomacaoCtrl)
                using (ContextModel dbModel = GetContextModel())
                    if (objAutomation.Tabela.C027_SM_SuporteAlteracaoPreco && objAutomation.Tabela.C027_SM_ForcarRetornoPrecoBomba)
                        try
                        {
                            //Pega o horário da última alteração, somando com 1 minuto, afim de o código buscar os preço uma vez no sistema
                            double TimerChecking = TimeSpan.FromMinutes(objAutomation.Tabela.C027_SM_TempoEsperaIdentitidBomba / 60 + 1).TotalSeconds;

                            // The nozzle list is cached on the controller and built only while it
                            // is null. It holds the active nozzles without price levels that had a
                            // change time at that moment, and a nozzle never checked starts one
                            // minute in the past.
                            if (objAutomation.Controlador.BicosPrecoAlterado == null)
                                objAutomation.Controlador.BicosPrecoAlterado = dbModel.Bombas.Where(w => !w.Desativado.Value && !w.IsVlPersonalizadoEmNiveis && w.DateChangePrice != null).OrderBy(o => o.Codigo).ToList().Select(s => new Bicos { idBico = s.Codigo, idAutomacao = s.Código_Automação, dtFindPrice = s.DateCheckPrice ?? DateTime.Now.AddMinutes(-1) }).ToList();

                            //Set dos Bicos que vão acessar o preço, afim de conter o tumulto.
                            objAutomation.Controlador.BicosPrecoAlterado.ForEach(a => a.isAbastecendo = false);

                            //Pega os bico que e estão abastecendo, ativa a checagem para os bicos em abastecimento
                            List<string> ClausuleIn = dbModel.Bombas.Where(w => !w.Desativado.Value && !w.IsVlPersonalizadoEmNiveis && w.DateChangePrice != null && (w.IsAbastecendo || (int)EFCoreFunctions.SqlDateDiff("SECOND", w.DateChangePrice.Value, DateTime.Now) < TimerChecking)).OrderBy(o => o.Codigo).Select(o => o.Codigo).ToList();
                            objAutomation.Controlador.BicosPrecoAlterado.Where(w => ClausuleIn.Contains(w.idBico))?.ToList().ForEach(a => a.isAbastecendo = true);

                            //Bico que a automação vai ler.
                            foreach (Bicos item in objAutomation.Controlador.BicosPrecoAlterado.Where(a => !a.isAbastecendo).ToList().OrderBy(a => a.dtFindPrice).Take(1))
                            {
                                Bombas pump = dbModel.Bombas.FirstOrDefault(a => a.Codigo == item.idBico);

                                // A cached nozzle no longer in the database ends the pass without
                                // updating its read time.
                                if (pump == null)
                                    break;

                                string value = string.Empty;
                                bool hasChecking = true;

                                // A nozzle with a change time is only read once TimerChecking
                                // seconds have passed since that change, measured with the
                                // DateDiff extension.
                                if (pump.DateChangePrice != null)
                                    hasChecking = pump.DateChangePrice.Value.DateDiff(DateTime.Now, DateIntervalEnum.Second) >= TimerChecking;

                                if (hasChecking)
                                    try
                                    {
                                        objAutomation.Controlador.ReadPriceLiter(item.idAutomacao, ref value);

                                        // Prices are compared at two decimals, with the reply
                                        // parsed by double.Parse. A difference sends the base
                                        // price and writes the history with the database-mismatch
                                        // text, since no check time is passed.
                                        if (Math.Round(pump.Valor.Value, 2) != Math.Round(double.Parse(value), 2))
                                        {
                                            string cmd = string.Empty;
                                            objAutomation.Controlador.AlterPrice(item.idAutomacao, (decimal)pump.Valor.Value, pump.QtdeCasasVpl, ref cmd);

                                            CreateHistoryL035(dbModel, objAutomation.Controlador, pump, cmd);
                                        }
                                    }
                                    catch (ExcecaoAutomacao ex)
                                    {
                                        if (ex.Message.StartsWith("ID Status : 8"))
                                            Utility_Events.SavePathLogs($"Bico: {item.idBico} encontra-se em Abastecimento!", objAutomation.Controlador.NameThread, enum_ServiceOrApp.Service, enum_Notification.ERROR);
                                        else
                                            Utility_Events.SavePathLogs($"Não foi possível alterar o preço de venda para o bico {item.idBico} [{item.idAutomacao}]!\n{ex.Message}", objAutomation.Controlador.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
                                    }

                                // The read time is updated even when the nozzle was skipped or the
                                // controller failed, which sends it to the back of the rotation.
                                // DateCheckPrice stores it for when the cache is rebuilt.
                                item.dtFindPrice = DateTime.Now;

                                pump.DateCheckPrice = DateTime.Now;
                                dbModel.SaveChanges();
                            }
                        }
                        catch (Exception ex)
                        {
                            Utility_Events.SavePathLogs($"{ex.FullMessage(false)}", objAutomation.Controlador.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
                        }
        }

        /// <summary>
        /// Asks each controller which nozzles are fueling and writes IsAbastecendo for that
        /// controller's nozzles. Models in AutomacaoHiro or AutomacaoVwTech receive the automation
        /// codes of active nozzles, skipping empty codes and 0; other models receive an empty list.
        /// </summary>
        public void GetPumpStates()
        {
            string resultado = string.Empty;

            foreach (ObjAutomation objAutomation in AutomacaoCtrl)
                using (ContextModel dbModel = GetContextModel())
                    try
                    {
                        StringBuilder sbBombasAutomation = new StringBuilder();

                        if (EnumsAutomation.AutomacaoHiro.Contains((int)objAutomation.Controlador.Protocolo.ModeloAutomacao) || EnumsAutomation.AutomacaoVwTech.Contains((int)objAutomation.Controlador.Protocolo.ModeloAutomacao))
                            foreach (Bombas pump in dbModel.Bombas.Where(a => a.Desativado == false && !String.IsNullOrEmpty(a.Código_Automação) && a.Código_Automação != "0").ToList())
                                sbBombasAutomation.Append(($"{(string.IsNullOrEmpty(sbBombasAutomation.ToString()) ? string.Empty : ",")}" + pump.Código_Automação));

                        objAutomation.Controlador.ViewSupplieInProgress(ref resultado, sbBombasAutomation.ToString(), false);

                        // A trailing comma is cut off before the list is cleaned.
                        if (!string.IsNullOrEmpty(resultado) && resultado.EndsWith(","))
                            resultado = resultado.Substring(0, resultado.LastIndexOf(','));

                        string bicosAbastecendo = string.IsNullOrEmpty(resultado) ? string.Empty : ToNumericList(resultado);

                        // With no nozzle fueling, every nozzle of this controller (C027_ID) is set
                        // to not fueling. Otherwise the listed codes are set to 1 and the rest to
                        // 0. These statements run at once, outside SaveChanges.
                        if (string.IsNullOrEmpty(bicosAbastecendo))
                            dbModel.ExecuteSqlCommand($"UPDATE Bombas SET IsAbastecendo = 0 WHERE (C027_ID = {objAutomation.Tabela.C027_ID})");
                        else
                        {
                            dbModel.ExecuteSqlCommand($"UPDATE Bombas SET IsAbastecendo = 1 WHERE (C027_ID = {objAutomation.Tabela.C027_ID}) AND (Código_Automação IN ({bicosAbastecendo}))");
                            dbModel.ExecuteSqlCommand($"UPDATE Bombas SET IsAbastecendo = 0 WHERE (C027_ID = {objAutomation.Tabela.C027_ID}) AND (Código_Automação NOT IN ({bicosAbastecendo}))");
                        }
                    }
                    catch (InvalidOperationException) { }
                    catch (Exception ex)
                    {
                        Utility_Events.SavePathLogs(ex.Message, objAutomation.Controlador.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
                    }
        }

        /// <summary>
        /// Keeps only the entries made of digits after trimming spaces and single quotes, and joins
        /// them with commas. Example: '01', 2,x3, becomes 01,2, because x3 has a letter and the
        /// last entry is empty.
        /// </summary>
        private static string ToNumericList(string values)
        {
            return string.Join(",", values.Split(',')
                                          .Select(v => v.Trim().Trim('\''))
                                          .Where(v => v.Length > 0 && v.All(c => c >= '0' && c <= '9')));
        }

        /// <summary>
        /// Handles one fueling read into XAbasData: it builds a new ObjectData, validates it
        /// through GetDataSupplie, and either stores it or discards it. A rejected fueling is
        /// logged and removed from the controller queue. A stored one moves the nozzle's last
        /// totalizer forward, adds the row, raises the tank's sold quantity and saves. It then
        /// removes the fueling from the queue and, if the nozzle carries a customer price, restores
        /// the base price.
        /// </summary>
        public void SaveSupplie(ContextModel dbModel, C027_Automacoes tabela, Automacao_Svc automacao = null)
        {
            ObjectData = new Movimentacoes_em_Vendas_Automacao();

            try
            {
                if (GetDataSupplie(dbModel, automacao, tabela))
                {
                    //Insere o abastecimento na tabela [Movimentação em Vendas - Automação] no banco de dados
                    if (!ObjectData.Bombas.IsBloqueado)
                        ObjectData.Bombas.Último_Encerrante = (double)ObjectData.Encerrante;

                    // Venda is false and ECF is 0 on every stored fueling.
                    ObjectData.Venda = false;
                    ObjectData.ECF = 0;

                    dbModel.Movimentacoes_em_Vendas_Automacao.Add(ObjectData);
                    // Buffered rows do not count toward the tank. If Qtde_Vendida is null, adding
                    // to it leaves it null.
                    if (!(bool)ObjectData.IsBuffer)
                    {
                        Tanques tanque = dbModel.Tanques.FirstOrDefault(t => t.Codigo == ObjectData.IDTanque);
                        double? qtdVendida = tanque.Qtde_Vendida;
                        tanque.Qtde_Vendida = qtdVendida + ObjectData.Qtde;
                    }

                    try
                    {
                        dbModel.SaveChanges();

                        // The fueling leaves the controller queue only after the save succeeded; a
                        // failed save keeps it there to be read again.
                        RemoveSupplie(automacao);

                        // A nozzle with a customer price above zero has its sensor group restored
                        // right after the fueling, through
                        // AlterPrice_IdentFIDClient_CustomStandard with this nozzle.
                        if (ObjectData?.Bombas != null && ObjectData.Bombas.ValorPersonalizado > 0)
                            AlterPrice_IdentFIDClient_CustomStandard(ObjectData.Bombas);
                    }
                    catch (Exception ex)
                    {
                        // Logs the exception and every inner exception, one source and message per
                        // line.
                        StringBuilder strErr = new StringBuilder();

                        strErr.Append($"{ex.Source}: {ex.Message}\n");
                        while (ex.InnerException != null)
                        {
                            ex = ex.InnerException;
                            strErr.Append($"{ex.Source}: {ex.Message}\n");
                        }

                        Utility_Events.SavePathLogs(strErr.ToString(), automacao?.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);

                        // The tank sales added for this fueling are undone, so ReadFueling's next
                        // SaveChanges does not store them for a fueling that was not stored.
                        foreach (var tanqueAlterado in dbModel.ChangeTracker.Entries<Tanques>().Where(e => e.State == EntityState.Modified).ToList())
                        {
                            tanqueAlterado.CurrentValues.SetValues(tanqueAlterado.OriginalValues);
                            tanqueAlterado.State = EntityState.Unchanged;
                        }

                        // The row is detached so that a later SaveChanges on the shared context
                        // does not insert it.
                        if (dbModel.Entry(ObjectData).State == EntityState.Added)
                            dbModel.Movimentacoes_em_Vendas_Automacao.Remove(ObjectData);
                    }
                }
                else
                {
                    // A rejected fueling is logged as an error and dropped from the controller
                    // queue for good.
                    Utility_Events.SavePathLogs($"ERRO AO LER STRING {XAbasData.StCheck} DE ABASTECIMENTO.", automacao?.NameThread, enum_ServiceOrApp.Service, enum_Notification.ERROR);
                    RemoveSupplie(automacao);
                }

                // Reset after either outcome, so the next read starts from an empty record. The
                // outer catch does not reach this reset.
                XAbasData = new Dados_Abastecimento();
            }
            catch (Exception ex)
            {
                StringBuilder strErr = new StringBuilder();

                strErr.Append($"{ex.Source}: {ex.Message}\n");
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    strErr.Append($"{ex.Source}: {ex.Message}\n");
                }

                // Detaches the row if it had been added, so the shared context does not insert it
                // later.
                if (dbModel.Entry(ObjectData).State == EntityState.Added)
                    dbModel.Movimentacoes_em_Vendas_Automacao.Remove(ObjectData);
            }
        }

        /// <summary>
        /// Sends the automation's date and time to the controller. When the text does not parse,
        /// the out value is default(DateTime) and DefineDate is still called. Only ExcecaoAutomacao
        /// is caught.
        /// </summary>
        public void SetDate(Automacao_Svc automacao, string date, string time)
        {
            try
            {
                DateTime.TryParse($"{date} {time}", out DateTime dtAutomacao);
                automacao.DefineDate(dtAutomacao);
            }
            catch (ExcecaoAutomacao ex)
            {
                Utility_Events.SavePathLogs(ex.Message, automacao.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
            }
        }

        /// <summary>
        /// Rebuilds card memories on request. A pending SYNCH command is one with no return message
        /// and a try count from 0 to 10. When one is present, all card link rows are deleted, each
        /// card-aware controller is emptied and reloaded, and the command is marked done. With no
        /// pending command, a new one is scheduled at most once a day; otherwise the open-fueling
        /// limits are reconciled through SuppliesLimit.
        /// </summary>
        public void SynchCard()
        {
            try
            {
                using (ContextModel dbModel = GetContextModel())
                {
                    Configuracoes_do_PDV_Automacao pdvAutomacao = dbModel.Configuracoes_do_PDV_Automacao.FirstOrDefault(c => c.Comando.Equals("SYNCH") && c.QtdeDeTentativas >= 0 && c.QtdeDeTentativas <= 10 && string.IsNullOrEmpty(c.MsgRetorno));

                    if (pdvAutomacao != null)
                    {
                        // Removes every card link row for all controllers at once, by direct SQL,
                        // before the memories are rebuilt.
                        dbModel.ExecuteSqlCommand("DELETE FROM [R028_C027xC004]");

                        foreach (ObjAutomation objAutomation in AutomacaoCtrl)
                            if (EnumsAutomation.AutomacoesIdentifid.Contains((int)objAutomation.Controlador.Protocolo.ModeloAutomacao))
                            {
                                string strLogMessage = string.Empty;

                                // Label for log lines: type 0 is shown as a serial port and type 1
                                // as an Ethernet host and port; other types leave it empty.
                                if (objAutomation.Tabela.C027_IdTipoComunicacao == 0)
                                    strLogMessage = $"ID: {objAutomation.Tabela.C027_ID} Serial [COM:{objAutomation.Tabela.C027_Porta}]";
                                else if (objAutomation.Tabela.C027_IdTipoComunicacao == 1)
                                    strLogMessage = $"ID: {objAutomation.Tabela.C027_ID} Ethernet [IP {objAutomation.Tabela.C027_HostAddress}:{objAutomation.Tabela.C027_Porta}]";

                                try
                                {
                                    // Automatic save is finished first; a failure here is logged
                                    // and the sync goes on.
                                    objAutomation.Controlador.IdentFID_FinishAutomaticSave();
                                }
                                catch (ExcecaoAutomacao ex)
                                {
                                    Utility_Events.SavePathLogs($"Finalização Automatica:{ex.Message}", objAutomation.Controlador.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
                                }

                                // If the memory cannot be cleared, the method returns without
                                // marking the command, so it stays pending for the next call.
                                if (!ClearMemoryAutomation(objAutomation.Controlador))
                                    return;

                                foreach (C004_CartoesIdentFID card in GetCardsIdentifid(dbModel, objAutomation.Tabela))
                                {
                                    string strErro = string.Empty;
                                    string posicaoMemoria = string.Empty;

                                    // Each card gets up to three attempts. A deactivated card, or
                                    // one at its open-fueling limit, ends the loop at once with
                                    // its own message; otherwise AddCards runs. CheckCardDB also
                                    // sees the link row that AddCards just added to the context,
                                    // so a successful add ends the loop and retries happen only
                                    // after AddCards failed.
                                    int j = 0;
                                    while (j < 3)
                                    {
                                        j++;

                                        if (card.C004_Desativado.Value)
                                        {
                                            j = 3;
                                            strErro = "Automacao ({0}) => Cartão IdentFID Nº {1}, encontra-se desativado, contate o administrador do posto!";
                                        }
                                        else
                                            if (Check_IsSupplyLimit(dbModel, card.C004_ID, card.C004_QtdeDeAbastecimentosEmAberto.GetValueOrDefault()))
                                        {
                                            j = 3;
                                            strErro = "Automacao ({0}) => Cartão IdentFID Nº {1}, excedeu a quantidade de abastecimentos que pode ficar em aberto, contate o administrador do posto!";
                                        }
                                        else
                                        {
                                            posicaoMemoria = AddCards(dbModel, objAutomation.Controlador, card, objAutomation.Tabela);
                                            strErro = "Automacao ({0}) => Cartão IdentFID Nº {1}, excedeu o número de tentativas de sincronização, contate o suporte!";
                                        }

                                        if (CheckCardDB(dbModel, objAutomation.Tabela, card))
                                            j = 3;
                                    }

                                    // Success is logged with the memory position. Otherwise the
                                    // stored message template is filled with the controller label
                                    // and the card ID.
                                    if (CheckCardDB(dbModel, objAutomation.Tabela, card))
                                        Utility_Events.SavePathLogs($"Automacao ({strLogMessage}) => Cartão IdentFID Nº {card.C004_ID}, sincronizado com sucesso na posição de memória nº:{posicaoMemoria}.", objAutomation.Controlador.NameThread, enum_ServiceOrApp.Service, enum_Notification.INFO);
                                    else if (j == 3)
                                        Utility_Events.SavePathLogs(string.Format(strErro, strLogMessage, card.C004_ID), objAutomation.Controlador.NameThread, enum_ServiceOrApp.Service, enum_Notification.ERROR);
                                }
                            }

                        // A try count of -1 falls outside the 0 to 10 range, so the command is not
                        // picked up again.
                        pdvAutomacao.MsgRetorno = "Sucesso!!!";
                        pdvAutomacao.QtdeDeTentativas = -1;
                        dbModel.SaveChanges();
                    }
                    else
                    {
                        // With no last-sync time stored, or one less than a day old, SuppliesLimit
                        // runs instead of scheduling.
                        DateTime? dtUltSync = BaseController.SettingFileStatic.Config_SuperManager_Ctrl_DtUltSync;

                        // Scheduling needs a last-sync time at least one whole day old and no
                        // SYNCH command already set for today. The new command is set for 05:00
                        // today, and the setting file records now as the last sync.
                        if (dtUltSync.HasValue && DateTime.Now.Subtract(dtUltSync.Value).Days > 0)
                        {
                            if (dbModel.Configuracoes_do_PDV_Automacao.Count(c => c.Comando == "SYNCH" && c.DataHoraParaReajuste.Day == DateTime.Now.Day && c.DataHoraParaReajuste.Month == DateTime.Now.Month && c.DataHoraParaReajuste.Year == DateTime.Now.Year) == 0)
                            {
                                dbModel.Configuracoes_do_PDV_Automacao.Add(new Configuracoes_do_PDV_Automacao() { Bomba = "", Valor = 0, DataHoraAgendamento = DateTime.Now, DataHoraParaReajuste = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 5, 0, 0), QtdeDeTentativas = 0, MsgRetorno = "", Comando = "SYNCH" });
                                dbModel.SaveChanges();

                                BaseController.SettingFileStatic.Config_SuperManager_Ctrl_DtUltSync = DateTime.Now;
                                BaseController.SettingFile_Save(enum_ServiceOrApp.Service_SuperManager);
                            }
                        }
                        else
                            SuppliesLimit(dbModel);
                    }
                }
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs($"{ex.FullMessage(false)}", "", enum_ServiceOrApp.Service, enum_Notification.WARN);
            }
        }

        /// <summary>
        /// For each card-aware controller, brings every eligible card's presence in memory in line
        /// with its state. A deactivated card with link rows is removed, a card under its limit
        /// with no link rows is added to this controller, and a card at its limit with link rows is
        /// removed. A link row on any controller counts as present. Link rows added by AddCards are
        /// saved once per controller.
        /// </summary>
        public void SuppliesLimit(ContextModel dbModel)
        {
            foreach (ObjAutomation objAutomation in AutomacaoCtrl)
            {
                if (EnumsAutomation.AutomacoesIdentifid.Contains((int)objAutomation.Controlador.Protocolo.ModeloAutomacao))
                {
                    //Faz o controle de limpeza ou busca de cartões na memória, para eliminar ocupação de memória por cartões já utilizados
                    foreach (C004_CartoesIdentFID card in GetCardsIdentifid(dbModel, objAutomation.Tabela))
                    {
                        // Reload refreshes the card from the database, so flags and limits changed
                        // elsewhere are seen.
                        dbModel.Entry(card).Reload();

                        if (card.C004_Desativado.Value && card.R028_C027xC004.Any())
                            RemoveCards(dbModel, objAutomation.Controlador, card);
                        else
                            if (!Check_IsSupplyLimit(dbModel, card.C004_ID, card.C004_QtdeDeAbastecimentosEmAberto.GetValueOrDefault()) && !card.R028_C027xC004.Any())
                            AddCards(dbModel, objAutomation.Controlador, card, objAutomation.Tabela);
                        else
                            if (Check_IsSupplyLimit(dbModel, card.C004_ID, card.C004_QtdeDeAbastecimentosEmAberto.GetValueOrDefault()) && card.R028_C027xC004.Any())
                            RemoveCards(dbModel, objAutomation.Controlador, card);
                    }

                    dbModel.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Loads one card with its permission and level, and the controller returns the memory
        /// position through out. The link row is only added to the context and is saved by the
        /// caller. On ExcecaoAutomacao the error is logged, nothing is added and an empty position
        /// is returned.
        /// </summary>
        private string AddCards(ContextModel dbModel, Automacao_Svc automacao, C004_CartoesIdentFID card, C027_Automacoes aut)
        {
            try
            {
                string posicaoMemoria = string.Empty;

                automacao.IdentFID_AddCard(card.C004_Permissao, card.C004_Nivel, card.C004_ID, out posicaoMemoria);
                dbModel.R028_C027xC004.Add(new R028_C027xC004()
                {
                    C004_ID = card.C004_ID,
                    C027_ID = aut.C027_ID,
                    R028_PosicaoMemoria = posicaoMemoria
                });

                return posicaoMemoria;
            }
            catch (ExcecaoAutomacao ex)
            {
                Utility_Events.SavePathLogs(ex.Message, automacao.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
                return string.Empty;
            }
        }

        private bool CheckCardDB(ContextModel dbModel, C027_Automacoes automacao, C004_CartoesIdentFID card)
        {
            // True when a link row for this controller and card exists in the database, or is
            // tracked in the context but not yet saved. The Local part is what lets SynchCard see
            // a card that AddCards just loaded.
            return dbModel.R028_C027xC004.Any(a => a.C027_ID == automacao.C027_ID && a.C004_ID == card.C004_ID) || dbModel.R028_C027xC004.Local.Any(a => a.C027_ID == automacao.C027_ID && a.C004_ID == card.C004_ID);
        }

        /// <summary>
        /// Asks the controller about each memory position recorded for the card and returns true at
        /// the first position it confirms. A controller error is logged and counts as false for
        /// that position, since the result only stays true through a break.
        /// </summary>
        private bool CheckCard(Automacao_Svc automacao, C004_CartoesIdentFID card)
        {
            bool bldResult = false;

            foreach (R028_C027xC004 cardMemory in card.R028_C027xC004)
            {
                try
                {
                    bldResult = automacao.IdentFID_CheckCard(cardMemory.R028_PosicaoMemoria);
                }
                catch (ExcecaoAutomacao ex)
                {
                    Utility_Events.SavePathLogs(ex.Message, automacao.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
                }

                if (bldResult)
                    break;
            }

            return bldResult;
        }

        /// <summary>
        /// Removes the card from every controller memory recorded in its link rows. Each row's
        /// controller is looked up in AutomacaoCtrl by C027_ID, and rows of controllers not in that
        /// list are skipped. The link row is deleted by direct SQL only after the controller
        /// accepted the removal. A controller error keeps the row and is logged under the thread
        /// name of the controller passed in.
        /// </summary>
        private void RemoveCards(ContextModel dbModel, Automacao_Svc automacao, C004_CartoesIdentFID card)
        {
            foreach (R028_C027xC004 cardMemory in card.R028_C027xC004)
                try
                {
                    Automacao_Svc controlador = AutomacaoCtrl.FirstOrDefault(a => a.Tabela.C027_ID == cardMemory.C027_ID)?.Controlador;
                    if (controlador == null)
                        continue;

                    controlador.IdentFID_RemoveCard(cardMemory.R028_PosicaoMemoria, cardMemory.C004_ID);

                    string strRemove = $"DELETE FROM [R028_C027xC004] WHERE (C027_ID = '{cardMemory.C027_ID}') AND (C004_ID = '{cardMemory.C004_ID}')";
                    dbModel.ExecuteSqlCommand(strRemove);
                }
                catch (ExcecaoAutomacao ex)
                {
                    Utility_Events.SavePathLogs(ex.Message, automacao.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
                }
        }

        /// <summary>
        /// Cria o histórico do valor que foi alterado na bomba
        /// </summary>
        /// <param name="dbModel"></param>
        /// <param name="automacao"></param>
        /// <param name="bico"></param>
        /// <param name="strCmd"></param>
        /// <param name="dtChecagem">quando passar data e hora significa que foi informado para  voltar o preço original pelo tempo estourado</param>
        private void CreateHistoryL035(ContextModel dbModel, Automacao_Svc automacao, Bombas bico, string strCmd, DateTime? dtChecagem = null)
        {
            // Builds an L035 history row for a nozzle going back to its base price, logs its text,
            // clears the nozzle's custom fields and adds the row for the caller to save. A
            // dtChecagem marks the sensor-group restore from
            // AlterPrice_IdentFIDClient_CustomStandard and puts start and end times in the text.
            // Without it, the text reports the price mismatch found by
            // AlterPrice_IdentFIDClient_WaitTimeout and the wait in seconds.
            L035_PersonalizacaoDePrecoNoBico historyPrice = new L035_PersonalizacaoDePrecoNoBico()
            {
                L035_IDBico = bico.Codigo,
                L035_IDProduto = bico.Tanques.Produtos.Codigo,
                L035_Valor_Antigo = (decimal)bico.ValorPersonalizado,
                L035_Valor_Novo = (decimal)bico.Valor,
                L035_Historico = dtChecagem != null ? "Retorno ao valor original do bico do SENSOR com mais de 1 bico. Após o inicio do 1º bico de abastecimento personalizado!!!" : "Retorno ao valor original por diferir do preço da bomba com o preço adotado no banco de dados!!!"
            };

            //Diferença entre os comando para troar o valor da bomba no sistema Aut.
            if (dtChecagem != null)
                historyPrice.L035_Historico = $"{historyPrice.L035_Historico}\n{string.Format(CONST_StrCmdExec, strCmd)}\n\n" + string.Format("Preço de venda para o bico {0} [{1}] alterado com sucesso!\nNovo preço de venda {2}.\n\nTempo de Alteração pra volta:\nDt. Inicio: {3}\nDt. Fim: {4}", bico.Codigo, bico.Código_Automação, ((decimal)bico.Valor).ToString("#,##0.00"), bico.DateChangePrice != null ? bico.DateChangePrice.Value.ToString("dd/MM/yyyy HH:mm:ss") : null, dtChecagem.Value.ToString("dd/MM/yyyy HH:mm:ss"));
            else
                historyPrice.L035_Historico = $"{historyPrice.L035_Historico}\n{string.Format(CONST_StrCmdExec, strCmd)}\n\n" + string.Format("Preço de venda para o bico {0} [{1}] difere do banco de dados e ultrapassou {2} segundos de checagem.\nNovo preço de venda {3}.", bico.Codigo, bico.Código_Automação, TimeSpan.FromMinutes(bico.C027_Automacoes.C027_SM_TempoEsperaIdentitidBomba / 60 + 1).TotalSeconds, ((decimal)bico.Valor).ToString("#,##0.00"));

            //Notifica para arquivo TXT
            Utility_Events.SavePathLogs(historyPrice.L035_Historico, automacao.NameThread, enum_ServiceOrApp.Service, enum_Notification.INFO);

            // With BicosAtreladoSensor and DateChangePrice cleared, the nozzle drops out of the
            // restore query in AlterPrice_IdentFIDClient_CustomStandard and out of the cache build
            // in AlterPrice_IdentFIDClient_WaitTimeout.
            bico.ValorPersonalizado = 0;
            bico.BicosAtreladoSensor = null;
            bico.IDIdentFID_Cliente = string.Empty;
            bico.DateChangePrice = null;

            dbModel.L035_PersonalizacaoDePrecoNoBico.Add(historyPrice);
        }

        public override void RemoveSupplie(Automacao_Svc automacao)
        {
            // Removes the current fueling, identified by XAbasData.Registro, from the controller
            // queue; a null controller does nothing.
            automacao?.RemoveSupplie(XAbasData.Registro);
        }

        protected override bool SetAlteraPreco(Automacao_Svc automacao, string bico, decimal value, ref string strComandoExec, int QtdeCasasDecimaisVpl = 3, int NivelPreco = -1)
        {
            // Passes the price, decimal count and price level straight to the controller and
            // returns true; a failure reaches the caller as an exception.
            automacao.AlterPrice(bico, value, QtdeCasasDecimaisVpl, ref strComandoExec, NivelPreco);
            return true;
        }

        protected override bool GetEncerrante(Automacao_Svc automacao, string bico, out decimal leitura)
        {
            // Reads the nozzle totalizer and returns true only when the text parses as a decimal,
            // with the value in leitura; otherwise leitura is zero. ExcecaoAutomacao is logged and
            // gives false, while other exceptions reach the caller.
            string strValue = string.Empty;
            leitura = default(decimal);

            try
            {
                automacao.ReadEncerrante(bico, ref strValue, true);
                if (decimal.TryParse(strValue, out leitura))
                {
                    Utility_Events.SavePathLogs(string.Format("Encerrante para o bico {0} obtido com sucesso ({1})!", bico, strValue), automacao.NameThread, enum_ServiceOrApp.Service, enum_Notification.INFO);
                    return true;
                }
            }
            catch (ExcecaoAutomacao ex)
            {
                Utility_Events.SavePathLogs(string.Format("Não foi possível obter o encerrante para o bico {0}!\n{1}", bico, ex.Message), automacao.NameThread, enum_ServiceOrApp.Service, enum_Notification.WARN);
            }

            return false;
        }

        public override void Initialize(int IDAutomacao)
        {
            // Runs the base initialisation for this controller, then creates an index on
            // StringAbastecimento if none of that name exists, for the duplicate lookups in
            // GetDataSupplie. Any exception is logged, not thrown.
            try
            {
                using (ContextModel dbModel = GetContextModel())
                {
                    InitializeBaseAutomation(dbModel, IDAutomacao);

                    dbModel.ExecuteSqlCommand("IF NOT EXISTS (SELECT *  FROM sys.indexes  WHERE name='idxStringAbastecimento' AND object_id = OBJECT_ID('Movimentações em Vendas - Automação')) CREATE NONCLUSTERED INDEX [idxStringAbastecimento] ON [dbo].[Movimentações em Vendas - Automação] ([StringAbastecimento] ASC)");
                }
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs($"{ex.FullMessage(false)}", "", enum_ServiceOrApp.Service, enum_Notification.WARN);
            }
        }
    }
}
