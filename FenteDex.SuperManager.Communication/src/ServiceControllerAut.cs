/*
 * Moves fueling records from pump automation controllers into the database, and keeps IdentFID
 * card memories and nozzle prices in step with the database. ReadFueling pulls each record into
 * the shared XAbasData field. SaveSupplie then builds a new ObjectData, GetDataSupplie validates
 * it and derives price, quantity, meter readings and date, and CheckSupplie adds the quantity to
 * the tank; a record leaves the device queue only after it is persisted or rejected. SynchCard and
 * SuppliesLimit load or remove cards through AddCards and RemoveCards, with R028_C027xC004 rows
 * recording each card's memory position per automation. The AlterPrice_* methods push a client's
 * custom price to the nozzles of a sensor, later restore the registered price and log each change
 * in L035_PersonalizacaoDePrecoNoBico.
 */
namespace FenteDex.SuperManager.Communication
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.SqlServer;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using FenteDex.Framework.Infra.Extensions;
    using SuperManager.Automacao;
    using SuperManager.ContextModel;
    using System.Text;

    /// <summary>
    /// Controlador de Comunicação com Automações de Abastecimento
    /// </summary>
    public class ServiceControllerAut : ServiceController
    {
        #region PROPERTIES

        /// <summary>
        /// Data de Abastecimento que foi lido pelo serviço
        /// </summary>
        public Dados_Abastecimento XAbasData;

        /// <summary>
        /// Movimento de abastecimento da automação
        /// </summary>
        public Movimentações_em_Vendas___Automação ObjectData { get; set; }

        #endregion

        #region CONSTANT

        /// <summary>
        /// String de Status do Comando executado com sucesso.
        /// </summary>
        private const string CONST_StrCmdExec = "Comando Executado: \n{0}";

        /// <summary>
        /// String de exibição da msg em caso de alteração com sucesso realizada na bomba
        /// </summary>
        private const string CONST_MsgSucesso = "Preço de venda para o bico {0} [{1}] alterado com sucesso!\n" +
                                                "Novo preço de venda {2}.";

        #endregion

        #region PUBLIC

        /// <summary>
        /// Verifica se os cartão dos funcionários foram iniciados pela primeira vez na memória de segurança
        /// </summary>
        /// <returns></returns>
        public bool CheckCardsMemory(Automacao_Svc automacao)
        {
            // A fresh context is opened for this check and disposed at the end; only cards that
            // already have at least one stored memory position, an R028_C027xC004 row, are
            // examined.
            using (var dbModel = new Model())
            {
                // Starts true and turns false at the first card the device confirms in its memory,
                // so true means that no card with a stored position was found present; an empty
                // card set also yields true.
                bool retorno = true;
                foreach (var c in dbModel.C004_CartoesIdentFID.Where(w => w.R028_C027xC004.Any()))
                {
                    // CheckCard asks the device about each stored position of the card; device
                    // errors are logged there and count as not found, so they cannot turn the
                    // result false.
                    if (CheckCard(automacao, c))
                    {
                        retorno = false;
                        break;
                    }
                }

                return retorno;
            }
        }

        /// <summary>
        /// Faz a leitura da string de abastecimento para cada automação.
        /// </summary>
        public void ReadFueling()
        {
            // One context serves every automation and every record read in this call, so entity
            // changes left behind by a failed record would be written by the next SaveChanges;
            // this is why SaveSupplie and GetDataSupplie undo tank changes and detach failed
            // movements.
            using (var dbModel = new Model())
            {
                foreach (var aut in AutomacaoCtrl)
                {
                    // At most three records are taken from each automation per call. The loop ends
                    // early when the device has nothing to read, by setting i to 3 in the else
                    // branch, and the same counter doubles as the attempt number shown in error
                    // messages.
                    for (var i = 0; i < 3; i++)
                    {
                        try
                        {
                            // A true return means XAbasData was filled with a record and is
                            // processed; the field is passed by ref and then read by
                            // GetDataSupplie, CheckSupplie and RemoveSupplie.
                            if (aut.Controlador.ReadSupplie(ref XAbasData))
                            {
                                // The card id is copied here because SaveSupplie resets XAbasData
                                // to its default at the end, so XAbasData.IDIdentFID_1 would no
                                // longer hold this record's card after that call.
                                string sIdentifid = XAbasData.IDIdentFID_1;

                                #region REGISTRO DO ABASTECIMENTO

                                // SaveSupplie validates, stores and dequeues the record and
                                // catches its own exceptions, so a bad record normally does not
                                // reach the catch blocks below.
                                SaveSupplie(dbModel, aut.Tabela, aut.Controlador);

                                #endregion

                                #region VERIFICA LIMITE DE ABASTECIMENTOS

                                // The open-fueling limit is only enforced for models listed as
                                // IdentFID automations. For them, a card that reaches its limit
                                // with this sale is removed from every automation memory where it
                                // is stored, so the device no longer holds it.
                                if (EnumsAutomation.AutomacoesIdentifid.Contains(aut.Controlador.Protocolo.ModeloAutomacao))
                                {
                                    var cards = dbModel.C004_CartoesIdentFID.FirstOrDefault(c => c.C004_ID
                                                                                                   .Equals(sIdentifid));
                                    if (cards != null)
                                    {
                                        // Example: with C004_QtdeDeAbastecimentosEmAberto of 3 and
                                        // three movements now open for the card,
                                        // Check_IsSupplyLimit returns true; a limit of 0 or null
                                        // never blocks. Cards with no stored position are skipped,
                                        // as there is nothing to remove.
                                        if (Check_IsSupplyLimit(dbModel, cards.C004_ID, 
                                                                cards.C004_QtdeDeAbastecimentosEmAberto.GetValueOrDefault()) && 
                                            cards.R028_C027xC004.Any())
                                        {
                                            RemoveCards(dbModel, aut.Controlador, cards);
                                        }
                                    }
                                }

                                #endregion

                                // Persists whatever the limit check left in the context;
                                // RemoveCards deletes its R028 rows directly through SQL, so those
                                // deletions do not wait for this call.
                                dbModel.SaveChanges();
                            }
                            else
                            {
                                // Sai do laço se não tiver abastecimento para ler.
                                i = 3;
                            }
                        }
                        catch (ExcecaoAutomacao e)
                        {
                            // Device errors are logged with the zero-based attempt counter. On the
                            // pass where i is 2, RemoveSupplie drops the record whose Registro is
                            // held in XAbasData, and the log entry says the record was removed
                            // from the queue.
                            var strMsg = new StringBuilder();
                            strMsg.Append(e.FullMessage());
                            strMsg.Append(string.Format("(Tentativa: {0}/3)", i));

                            if (i == 2)
                            {
                                RemoveSupplie(aut.Controlador);
                                strMsg.Append("- ABASTECIMENTO REMOVIDO DA FILA!");
                            }

                            // new StackTrace().GetFrame(0) is the frame of the running method, so
                            // the entry is prefixed with ReadFueling.
                            aut.Controlador.LogInfo.WriteEntry(string.Format("{0} - {1}",
                                                                             new StackTrace().GetFrame(0).GetMethod().Name,
                                                                             strMsg.ToString()), 
                                                               EventLogEntryType.Error);
                        }
                        catch (Exception e)
                        {
                            // Any other exception is only logged, and the loop continues with the
                            // next attempt for the same automation.
                            aut.Controlador.LogInfo.WriteEntry(string.Format("{0} - {1}",
                                                                             new StackTrace().GetFrame(0).GetMethod().Name,
                                                                             e.FullMessage()),
                                                               EventLogEntryType.Error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Obtém dados da data de venda etc
        /// </summary>
        /// <param name="dbModel"></param>
        /// <param name="automacao"></param>
        /// <param name="tabela"></param>
        /// <returns></returns>
        public bool GetDataSupplie(Model dbModel, Automacao_Svc automacao, C027_Automacoes tabela)
        {
            // Builds two texts: message collects a readable trace of how every value was obtained
            // and is always written to the automation log, while error collects failures. The
            // method returns true only when error stays empty. On success ObjectData holds the
            // final values; on failure tank changes are reverted.
            var message = new StringBuilder();
            var error = new StringBuilder();

            message.Append("Informações do abatecimento.");
            message.Append(string.Format("\nString lida: {0}", XAbasData.StOriginal));

            // These hold the values parsed from the automation strings; any field that fails to
            // parse stays 0 and is later derived from the others.
            decimal vlrTotalVenda = 0,
                    vlrUnitario = 0;

            // SALVAR EM BASE DE DADO
            double vlrEncerranteInicial = 0,
                   vlrEncerranteFinal = 0,
                   qtdeVendida = 0;

            var dataMovimento = DateTime.Now;

            if (XAbasData.IDBico == "09")
            {
                Console.Write("Encontrei!");
            }

            #region ADAPTAÇÃO PARA O TEF DE URGÊNCIA!!!

            // The raw string is stored on the movement and compared with stored ones. An exact
            // match, or a stored string starting with StCheck when StCheck is present, marks the
            // record as already read. The index created in Initialize serves these lookups.
            ObjectData.StringAbastecimento = XAbasData.StOriginal;
            if (dbModel.Movimentações_em_Vendas___Automação.Any(a => a.StringAbastecimento == XAbasData.StOriginal))
            {
                error.Append("\nAbastecimento já lido, o mesmo já existe no banco.");
            }
            else if (!string.IsNullOrEmpty(XAbasData.StCheck) &&
                     dbModel.Movimentações_em_Vendas___Automação.Any(a => a.StringAbastecimento.StartsWith(XAbasData.StCheck)))
            {
                error.Append("\nAbastecimento já lido, o mesmo já existe no banco com a string Estendida.");
            }

            #endregion

            #region VALIDAÇÃO CARTÃO IDENTIFID

            // The card check runs only for IdentFID models and only when a card id was read.
            if (EnumsAutomation.AutomacoesIdentifid.Contains(automacao.Protocolo.ModeloAutomacao) &&
                !string.IsNullOrEmpty(XAbasData.IDIdentFID_1) &&
                !ValidateIdentFID(XAbasData.IDIdentFID_1))
            {
                error.Append(string.Format("\nCartão IdentFid {0} inválido.", XAbasData.StOriginal));
            }

            #endregion

            message.Append(string.Format("\nModelo automação: {0}", XAbasData.IdentificacaoAutomacao));

            // Verificando integridade
            if (!XAbasData.Integridade)
            {
                error.Append("\nString de abastecimento retornada é inválida.");
            }

            // ID do pico
            if (string.IsNullOrEmpty(XAbasData.IDBico))
            {
                error.Append("\nAutomação não retornou o número do bico.");
            }

            // Atribuindo bomba
            var bico = dbModel.Bombas.FirstOrDefault(b => b.Código_Automação == XAbasData.IDBico);
            // The nozzle is found by its automation code, Código_Automação. Without it no value
            // can be derived, so every later step sits in the else branch and the record ends with
            // an error.
            if (bico == null)
            {
                error.Append("\nCódigo de bico não localizado na base de dados.");
            }
            else
            {
                ObjectData.Bombas = bico;

                // This query returns the meter reading of the latest movement of this nozzle; the
                // {0} slot takes an extra filter and @p0 the nozzle code. FirstOrDefault gives 0
                // when no movement exists, and that falls back to the nozzle's Último_Encerrante.
                var cmdSql = "SELECT TOP(1) Encerrante FROM [Movimentações em Vendas - Automação] " +
                             "WHERE {0} Bomba = @p0 ORDER BY [Código] DESC";

                int fator = 0;
                // A blocked nozzle (IsBloqueado) takes its previous reading from any movement,
                // buffer ones included. An unblocked one ignores buffer movements (IsBuffer = 0),
                // so readings of buffered sales do not become its starting point.
                if (ObjectData.Bombas.IsBloqueado)
                {
                    double encerrante = dbModel.Database.SqlQuery<double>(string.Format(cmdSql, string.Empty), ObjectData.Bombas.Código).FirstOrDefault();
                    vlrEncerranteInicial = encerrante > 0 ? encerrante : ObjectData.Bombas.Último_Encerrante.Value;
                }
                else
                {
                    double encerrante = dbModel.Database.SqlQuery<double>(string.Format(cmdSql, "IsBuffer = 0 AND "), ObjectData.Bombas.Código).FirstOrDefault();
                    vlrEncerranteInicial = encerrante > 0 ? encerrante : ObjectData.Bombas.Último_Encerrante.Value;
                }

                message.Append(string.Format("\nCódigo do Bico: {0}({1})",
                                             ObjectData.Bombas.Código, ObjectData.Bombas.Código_Automação));
                message.Append(string.Format(" Encerrante Anterior: {0}",
                                             vlrEncerranteInicial.ToString("#,##0.00")));

                #region CODIGO CARTÕES IDENTFID

                // IDIdentFID_Cliente on the nozzle is set by
                // AlterPrice_IdentFIDClient_CustomPrice_VistaPrazo when a client's custom price
                // was pushed, and the sale is then tied to that dependent's client. When the
                // nozzle carries no such card, the movement gets no client.
                if (string.IsNullOrEmpty(ObjectData.Bombas.IDIdentFID_Cliente))
                {
                    ObjectData.IDIdentFID_Cliente = null;
                    ObjectData.IDCliente = null;
                }
                else
                {
                    // A card not found among dependents only adds a note to the log; the client
                    // fields stay unset and this is not counted as an error.
                    var dependente = dbModel.Dependentes.FirstOrDefault(a => a.IDIdentFID == ObjectData.Bombas.IDIdentFID_Cliente);
                    if (dependente == null)
                    {
                        message.Append("\nCartão IdentFid Alteração Preço: NÃO ENCONTRADO");
                    }
                    else
                    {
                        ObjectData.IDIdentFID_Cliente = ObjectData.Bombas.IDIdentFID_Cliente;
                        ObjectData.IDCliente = dependente.Cliente;
                        message.Append(string.Format("\nCartão IdentFid Alteração Preço: {0}",
                                                     ObjectData.IDIdentFID_Cliente));
                        message.Append(string.Format("\nCliente: {0} - {1}",
                                                     dependente.Cliente, dependente.Clientes.Nome));
                    }
                }

                #endregion

                #region PRECO UNITARIO

                // PREÇO UNITÁRIO POR BICO, LEMBRANDO QUE DIESEL S-10 COSTUMA TER PREÇO DIFERENTE TBM
                if (ObjectData.Bombas.IsBombaMecanica)
                {
                    // Mechanical pump: the unit price is the nozzle's registered Valor rather than
                    // the PU field from the automation.
                    message.Append("\nTipo de Bomba: Mecânica.");

                    // BUSCA O PREÇO CADASTRADO NO S.M.
                    vlrUnitario = Convert.ToDecimal(ObjectData.Bombas.Valor.Value);

                    message.Append(string.Format("\nPreço Unitário: {0} vindo do S.G.",
                                                 vlrUnitario.ToString("#,##0.000")));
                }
                else
                {
                    // Electronic pump: PU from the automation is parsed; a failed parse leaves
                    // vlrUnitario at 0, which the derivation block later replaces.
                    message.Append("\nTipo de Bomba: Eletrônica.");

                    // BUSCA DA AUTOMAÇÃO!
                    decimal.TryParse(XAbasData.PU, out vlrUnitario);

                    message.Append(string.Format("\nPreço Unitário: {0} retornado pela automação.",
                                                 vlrUnitario.ToString("#,##0.000")));
                }

                #endregion

                // FIM DA VENDA
                decimal.TryParse(XAbasData.TotalDinheiro, out vlrTotalVenda);

                // TOTAL LITROS
                double.TryParse(XAbasData.TotalLitros, out qtdeVendida);

                // ENCERRANTE FINAL - LEITURA DO PREÇO UNITARIO
                double.TryParse(XAbasData.Encerrante, out vlrEncerranteFinal);

                #region REALIZA AS VALIDAÇÕES

                // A record with total, quantity and meter reading all zero or missing is rejected
                // outright; otherwise the meter reading is checked against the previous one before
                // any value is derived.
                if (vlrTotalVenda <= 0 && qtdeVendida <= 0 && vlrEncerranteFinal <= 0)
                {
                    error.Append("\nAutomação não retornou o valor, quantidade e nem o encerrante do abastecimento.");
                }
                else
                {
                    // ENCERRANTE FINAL - VALIDAÇÃO
                    if (vlrEncerranteFinal <= 0)
                    {
                        error.Append("\nAutomação não retornou o encerrante do abastecimento.");
                    }
                    else if (vlrEncerranteFinal - vlrEncerranteInicial == 0)
                    {
                        // A final reading equal to the previous one means no volume moved, so the
                        // record is rejected.
                        error.Append("\nO encerrante retornado pela automação é inválido.");
                    }
                    else if (vlrEncerranteFinal - vlrEncerranteInicial < 0)
                    {
                        #region TRATAMENTO DE TROCA DE MILHÃO

                        // A reading below the previous one is treated as the meter passing a
                        // million boundary; the nozzle is flagged IsBloquearAutomacao and the
                        // reading is raised by whole millions until it passes the previous value.
                        if (vlrEncerranteFinal < vlrEncerranteInicial)
                        {
                            // Atribue como bloqueado
                            bico.IsBloquearAutomacao = true;

                            // Trata a troca de milhão na leitura do encerrante
                            // Ex.: 9.999.978,86 > 10.000.101,07
                            fator = (int)(vlrEncerranteInicial / 1000000);
                            // Example: previous 9,999,978.86 and reading 101.07 give fator 9;
                            // 9,000,101.07 is still below the previous value, so fator becomes 10,
                            // and the reading gains |0 - 10| x 1,000,000 to become 10,000,101.07,
                            // a sale of 122.21 litres.
                            if ((fator * 1000000) + vlrEncerranteFinal < vlrEncerranteInicial) fator++;
                            vlrEncerranteFinal += Math.Abs((int)(vlrEncerranteFinal / 1000000) - fator) * 1000000;

                            message.Append(string.Format("\nEncerrante: {0} incrementado o dígito de milhão.", vlrEncerranteFinal));
                        }

                        #endregion

                        // Differences above 15,000 litres are rejected, including those produced
                        // by the million adjustment above.
                        if (vlrEncerranteFinal - vlrEncerranteInicial > 15000)
                        {
                            error.Append("\nO encerrante retornado pela automação é inválido. Volume abastecido acima de 15.000 litros.");
                        }
                    }

                    // DATA SISTEMA
                    if (tabela.C027_SM_AdotarDataHoraComputador)
                    {
                        // With C027_SM_AdotarDataHoraComputador set, the computer clock is used.
                        // Otherwise the automation's Data and Hora are parsed together, and the
                        // clock is used only when parsing fails, with a note in the log.
                        dataMovimento = DateTime.Now;
                    }
                    else if (!DateTime.TryParse(string.Format("{0} {1}", XAbasData.Data, XAbasData.Hora), out dataMovimento))
                    {
                        dataMovimento = DateTime.Now;

                        message.Append("\nData e hora retornados pela automação são inválidas. Foi adotada data e hora do computador");
                    }

                    // SE NÃO HOUVER ERRO LIBERA A SESSÃO
                    if (error.Length <= 0)
                    {
                        #region CORRIGE E TRATA P.U, V.T CASO NÃO TENHA CADASTRO DE PU NA AUTOMAÇÃO

                        // Derivation of missing values runs only when no error was found. Unit
                        // price comes from total / litres when both are known (100.00 over 20
                        // litres gives 5.000), else from the nozzle's registered price; with
                        // neither, the method throws, and SaveSupplie catches and logs it.
                        if (vlrUnitario <= 0)
                        {
                            if (vlrTotalVenda > 0 && qtdeVendida > 0)
                            {
                                vlrUnitario = vlrTotalVenda / (decimal)qtdeVendida;

                                message.Append(string.Format("\nPreço Unitário: {0} calculado pelo S.M.",
                                                             vlrUnitario.ToString("#,##0.000")));
                            }
                            else if (bico.Valor == null || bico.Valor <= 0)
                            {
                                throw new Exception("\nCombustível sem preço de venda cadastrado no S.G.");
                            }
                            else
                            {
                                vlrUnitario = Convert.ToDecimal(bico.Valor.Value);

                                message.Append(string.Format("\nPreço Unitário: {0} vindo do S.G.",
                                                             vlrUnitario.ToString("#,##0.000")));
                            }
                        }

                        // QUANTIDADE
                        if (qtdeVendida <= 0)
                        {
                            // Quantity comes from total / unit price when the total is known
                            // (100.00 at 5.000 gives 20), otherwise from the meter difference.
                            if (vlrTotalVenda > 0)
                            {
                                qtdeVendida = (double)(vlrTotalVenda / vlrUnitario);

                                message.Append(string.Format("\nQuantidade: {0} calculado por divisão pelo S.G.",
                                                             qtdeVendida.ToString("#,##0.000")));
                            }
                            else
                            {
                                qtdeVendida = vlrEncerranteFinal - vlrEncerranteInicial;

                                message.Append(string.Format("\nQuantidade: {0} calculado comparativo de encerrante pelo S.G.",
                                                             qtdeVendida.ToString("#,##0.000")));
                            }
                        }
                        else
                        {
                            message.Append(string.Format("\nQuantidade: {0} retornado pela automação.",
                                                         qtdeVendida.ToString("#,##0.000")));
                        }

                        // V.ALR. TOTAL
                        if (vlrTotalVenda <= 0)
                        {
                            // Total comes from quantity x unit price when the automation sent
                            // none, e.g. 20.5 litres at 5.000 gives 102.50.
                            vlrTotalVenda = (decimal)qtdeVendida * vlrUnitario;

                            message.Append(string.Format("\nValor de Venda: {0} calculado pela SG.",
                                                         vlrTotalVenda.ToString("#,##0.00")));
                        }
                        else
                        {
                            message.Append(string.Format("\nValor de Venda: {0} retornado pela automação.",
                                                         vlrTotalVenda.ToString("#,##0.00")));
                        }

                        #endregion

                        #region REVALIDA OS VALORES, ENCERRANTE, QTDE E VALOR QUE PODEM TER VINDO ERRADO DA AUTORA.

                        // For nozzles with IsControlaEncerrante, the meter difference wins over
                        // the reported quantity when they differ by more than 0.03 litres, and the
                        // total is then recomputed if it drifts by more than 0.03. Example:
                        // readings 1,000.00 to 1,020.50 with 20.00 litres reported give 20.50
                        // litres, and at 5.000 a reported 100.00 becomes 102.50.
                        if (ObjectData.Bombas.IsControlaEncerrante)
                        {
                            if (Math.Abs(qtdeVendida - (vlrEncerranteFinal - vlrEncerranteInicial)) > 0.03)
                            {
                                message.Append("\nA quantidade vendida teve que ser recalculada.");
                                message.Append(string.Format("\nQuantidade Anterior: {0} - Quantidade Corrigida: {1}",
                                                             qtdeVendida.ToString("#,##0.00"), (vlrEncerranteFinal - vlrEncerranteInicial).ToString("#,##0.00")));
                                qtdeVendida = vlrEncerranteFinal - vlrEncerranteInicial;
                            }

                            if (Math.Abs(vlrTotalVenda - ((decimal)qtdeVendida * vlrUnitario)) > 0.03m)
                            {
                                message.Append("\nO valor de venda teve que ser recalculado: ");
                                message.Append(string.Format("\nValor Anterior: {0} - Valor Corrigido: {1}",
                                                             vlrTotalVenda.ToString("#,##0.00"), ((decimal)qtdeVendida * vlrUnitario).ToString("#,##0.00")));
                                vlrTotalVenda = (decimal)qtdeVendida * vlrUnitario;
                            }
                        }

                        // ENCERRANTE FINAL - FALHA NA LEITURA
                        if (Math.Abs(vlrEncerranteFinal) <= 0)
                        {
                            vlrEncerranteFinal = vlrEncerranteInicial + double.Parse(XAbasData.TotalLitros);

                            message.Append(string.Format("\nEncerrante: {0} calculado pelo SG.",
                                                         vlrEncerranteFinal));
                        }
                        else
                        {
                            message.Append(string.Format("\nEncerrante: {0} retornado pela automação.",
                                                         vlrEncerranteFinal));
                        }

                        #endregion

                        #region RECALCULAR QUANTIDADE VENDIDA

                        // With C027_SM_CalcularQtdeVendida set, the quantity is recomputed as
                        // total / unit price after all the checks above, overriding even a
                        // meter-based correction: 102.50 at 5.000 gives 20.5.
                        if (tabela.C027_SM_CalcularQtdeVendida)
                        {
                            qtdeVendida = (double)(vlrTotalVenda / vlrUnitario);

                            message.Append(string.Format("\nQuantidade: {0} calculada por divisão pelo S.G.",
                                                         qtdeVendida.ToString("#,##0.000")));
                        }

                        #endregion

                        #region PREENCHE DADOS

                        // FIM DA VENDA
                        ObjectData.ValorPorLitro = Math.Round(vlrUnitario, 3);

                        // TOTAL LITROS
                        ObjectData.Qtde = Math.Round(qtdeVendida, 3);

                        // TOTAL A PAGAR
                        ObjectData.ValorTotalDaVenda = Math.Round(vlrTotalVenda, 2);

                        // ENCERRANTE FINAL - LEITURA DO PREÇO UNITARIO
                        ObjectData.Encerrante = vlrEncerranteFinal;

                        // ENCERRANTE INICIAL - LEITURA DO PREÇO UNITARIO
                        ObjectData.EncerranteInicial = vlrEncerranteInicial;

                        // Data_Movimento keeps only the date and Hora_Movimento the full
                        // timestamp, both from the same value.
                        ObjectData.Data_Movimento = dataMovimento.Date;
                        ObjectData.Hora_Movimento = dataMovimento;

                        // Movements of a blocked nozzle are stored as buffer; CheckSupplie sets
                        // this flag again from the nozzle and skips the tank update for them.
                        ObjectData.IsBuffer = ObjectData.Bombas.IsBloqueado;

                        // INCONSISTENCIAS.
                        message.Append(CheckSupplie(dbModel));

                        #region VALIDAÇÃO SE TEM CUSTO CADASTRADO

                        // CheckSupplie set IDTanque just before, so the cost lookup follows the
                        // nozzle's tank to its fuel product. No match throws InvalidDataException,
                        // which SaveSupplie's outer catch logs after undoing the tank change.
                        var custoTank = (from t in dbModel.Tanques
                                         join p in dbModel.Produtos on t.IDCombustivel equals p.Código
                                         where t.Código == ObjectData.IDTanque
                                         select new { p.Valor_Custo, p.Valor_Custo_Médio }).ToList();

                        if (!custoTank.Any())
                        {
                            throw new InvalidDataException(string.Format("Custo para o combustível no tanque com código {0} não encontrado na base de dados!", ObjectData.IDTanque));
                        }

                        var custoTanque = custoTank.First();

                        // Purchase cost prefers Valor_Custo when it is set and positive, and
                        // otherwise uses Valor_Custo_Médio.
                        ObjectData.ValorCusto = custoTanque.Valor_Custo > 0 && custoTanque.Valor_Custo != null
                                                ? (decimal)custoTanque.Valor_Custo.Value 
                                                : (decimal)custoTanque.Valor_Custo_Médio.Value;

                        // These checks run on the rounded values after CheckSupplie, which may
                        // already have added the quantity to the tank, so an error here relies on
                        // the RevertTankChanges call below. Totals of 0.20 or less and quantities
                        // above 15000 or not above 0 are rejected.
                        if (ObjectData.ValorTotalDaVenda <= Convert.ToDecimal(0.20))
                        {
                            error.Append("Valor de venda abaixo do valor permitido.");
                        }

                        // EVITAR REALIZAR VENDAS MALUCAS
                        if (ObjectData.Qtde > 15000)
                        {
                            error.Append("Quantidade vendida acima de 15000, que não é permitido.");
                        }

                        if (ObjectData.Qtde <= 0)
                        {
                            error.Append("Quantidade vendida abaixo ou igual a 0, que não é permitido.");
                        }
                        #endregion

                        // CARTAO IDENTFID APROVADO!
                        ObjectData.IDIdentFID = XAbasData.IDIdentFID_1 == "0000000000000000" ? null : XAbasData.IDIdentFID_1;

                        #endregion
                    }
                }

                #endregion
            }

            // On any error, the pending tank quantity is undone and a movement already tracked as
            // Added is taken out of the set, so a later SaveChanges on this shared context neither
            // inserts it nor changes stock.
            if (error.Length > 0)
            {
                message.Append(string.Format("\nErros: {0}", error.ToString()));
                RevertTankChanges(dbModel);

                // ERRO EM CADASTRO! REMOVE
                if (dbModel.Entry(ObjectData).State == EntityState.Added)
                {
                    dbModel.Movimentações_em_Vendas___Automação.Remove(ObjectData);
                }
            }
            else
            {
                message.Append("\nErros: Nenhum");
            }

            // LOG DE INFORMAÇÃO.
            automacao.LogInfo.WriteEntry(message.ToString());

            return error.Length <= 0;
        }

        /// <summary>
        /// Método para verificar se excedeu a quantidade máxima de venda em aberto para um dependentes.
        /// </summary>
        /// <param name="dbModel"></param>
        /// <param name="IDIdentiFID"></param>
        /// <param name="iQtdLimit"></param>
        /// <returns></returns>
        public bool Check_IsSupplyLimit(Model dbModel, string IDIdentiFID, int iQtdLimit)
        {
            // A limit of zero or less, including a null limit passed through GetValueOrDefault,
            // means unlimited, so the card is never treated as blocked.
            if (iQtdLimit <= 0)
            {
                return false; // INFINITO
            }

            // Counts the card's movements that are neither accounted for (IsPrestadoConta) nor
            // used (IsUtilizado). The limit is reached when the count equals or exceeds it, e.g. 3
            // open movements against a limit of 3 returns true.
            return dbModel.Movimentações_em_Vendas___Automação.Count(m => !m.IsPrestadoConta && !m.IsUtilizado &&
                                                                           m.IDIdentFID == IDIdentiFID) >= iQtdLimit;
        }

        #endregion

        #region PRIVATE

        /// <summary>
        /// Obtém a lista de cartões que estão em uso, de acordo com os parametros da automação.
        /// </summary>
        /// <param name="dbModel"></param>
        /// <param name="tabela"></param>
        /// <returns></returns>
        private IEnumerable<C004_CartoesIdentFID> GetCardsIdentifid(Model dbModel,
                                                                    C027_Automacoes tabela)
        {
            // This list is filled only in the per-shift branch; the other branches return their
            // query result directly.
            var CardsLiberados = new List<C004_CartoesIdentFID>();

            #region VALIDAÇÃO PARA SABER A SEQUÊNCIA DE CARTÕES PARA CARREGAR

            // With per-shift control, only cards of employees linked to shifts whose cash register
            // is still open are loaded; open registers are the Movimentações rows with no closing
            // date and no closing time.
            if (tabela.C027_SM_IsControleCartoesIdentifidPorTurno)
            {
                // Recupera os caixas em aberto para carregar os cartões que serão utilizados apenas nesse caixa.
                var caixasAbertos = dbModel.Movimentações.Where(p => p.Data_Fechamento == null && p.Hora_Fechamento == null)
                                                          .Select(a => a.Caixa);

                // Com esses caixas, navega pelos turnos e recupera os CartoesIdentFID (C004) dos funcionários
                foreach (var turno in dbModel.Turnos.Where(a => caixasAbertos.Contains(a.Código)))
                {
                    // Employees come from the shift's Funcionários collection query. A deactivated
                    // employee gets no card, and their R013_ControleTurnoPorFuncionario rows are
                    // deleted at once by SQL, outside SaveChanges.
                    foreach (var func in dbModel.Entry(turno).Collection(c => c.Funcionários).Query())
                    {
                        if (!string.IsNullOrEmpty(func.IDIdentFID))
                        {
                            if (func.Desativado == true)
                            {
                                // Funcionário desativado
                                dbModel.Database.ExecuteSqlCommand(
                                "DELETE FROM [R013_ControleTurnoPorFuncionario] WHERE IDFuncionario=@p0", func.Código);
                            }
                            else
                            {
                                // A card id on an employee without a matching C004 row is skipped
                                // silently.
                                var card = dbModel.C004_CartoesIdentFID.FirstOrDefault(c => c.C004_ID == func.IDIdentFID);
                                if (card != null)
                                {
                                    CardsLiberados.Add(card);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Both filters keep cards that are not deactivated and whose open-fueling limit is
                // zero or positive. With C027_SM_PermiteIdentificadorSemFuncionario all such cards
                // are returned; otherwise only those whose id is set on some employee.
                if (tabela.C027_SM_PermiteIdentificadorSemFuncionario)
                {
                    // Quando permitido a leitura de cartões de dependentes sem funcionários.
                    // Todos serão carregados.
                    return dbModel.C004_CartoesIdentFID.Where(c => c.C004_QtdeDeAbastecimentosEmAberto > 0 && !(bool)c.C004_Desativado ||
                                                                    c.C004_QtdeDeAbastecimentosEmAberto == 0 && !(bool)c.C004_Desativado)
                                                        .ToList();
                }
                else
                {
                    // Atrela os cartões de identfid com os funcionários cadastrados apenas.
                    return (from C in dbModel.C004_CartoesIdentFID
                            join F in dbModel.Funcionários on C.C004_ID equals F.IDIdentFID
                            where C.C004_QtdeDeAbastecimentosEmAberto > 0 && !(bool)C.C004_Desativado ||
                                                  C.C004_QtdeDeAbastecimentosEmAberto == 0 && !(bool)C.C004_Desativado
                            select C).ToList();
                }
            }

            #endregion

            return CardsLiberados;
        }

        /// <summary>
        /// Valida os numeros dos cartões IdentFID
        /// </summary>
        /// <param name="IDIdentFID"></param>
        /// <returns></returns>
        private bool ValidateIdentFID(string IDIdentFID)
        {
            if (IDIdentFID.Equals("0000000000000000"))
            {
                return true;
            }
            else
            {
                return !string.IsNullOrEmpty(IDIdentFID);
            }
        }

        /// <summary>
        /// Checa as informações do abastecimento
        /// </summary>
        /// <param name="dbModel"></param>
        /// <returns></returns>
        private string CheckSupplie(Model dbModel)
        {
            // Completes ObjectData from the database and applies the sale to the tank stock,
            // returning the lines the caller appends to its log. It runs after GetDataSupplie has
            // set price, quantity, total and readings, and repeats some of those fallbacks.
            var strRetorno = new StringBuilder();
            // The nozzle is fetched again by code. Its tank and registered price fill IDBomba,
            // IDTanque, IsBuffer and ValorPorLitroOriginal; the last keeps the registered price
            // beside the price actually charged.
            var bombas = dbModel.Bombas.FirstOrDefault(b => b.Código == ObjectData.Bombas.Código);

            // SETANDO ...
            var idBicos = bombas.Código;
            ObjectData.IDBomba = bombas.IDBomba;
            ObjectData.IDTanque = dbModel.Tanques.FirstOrDefault(t => t.Código == bombas.Tanque).Código;
            ObjectData.IsBuffer = bombas.IsBloqueado;
            ObjectData.ValorPorLitroOriginal = Convert.ToDecimal(bombas.Valor);

            // BUSCA O CARTÃO
            if (!string.IsNullOrEmpty(XAbasData.IDIdentFID_1))
            {
                // PODE SER UM DEPENDENTE...
                var funcionario = dbModel.Funcionários.FirstOrDefault(f => f.IDIdentFID == XAbasData.IDIdentFID_1);
                // IDFuncionario is set only when the card read from the pump belongs to an
                // employee; a dependent's card or no card leaves it null.
                if (funcionario != null)
                {
                    ObjectData.IDFuncionario = funcionario.Código;
                }
                else
                {
                    ObjectData.IDFuncionario = null;
                }
            }
            else
            {
                ObjectData.IDFuncionario = null;
            }

            // PREÇO 0, DE CABEÇA NÃO TEM O QUE FAZER
            if (ObjectData.ValorPorLitro == 0) ObjectData.ValorPorLitro = Convert.ToDecimal(dbModel.Bombas
                                                                                                    .FirstOrDefault(b => b.Código == idBicos).Valor);

            // CASO A AUTOMACAO NÃO RETORNE O VALOR DA QTDE.
            if (ObjectData.ValorTotalDaVenda > 0 &&
                Math.Abs(Math.Round(Convert.ToDecimal(ObjectData.Qtde) * ObjectData.ValorPorLitro, 2) - ObjectData.ValorTotalDaVenda) > Convert.ToDecimal(0.05))
            {
                // When the total disagrees with quantity x price by more than 0.05 after rounding,
                // the quantity is rebuilt as total / price. Example: 20.5 litres at 5.000 rounds
                // to 102.50; against a total of 100.00 the gap is 2.50, so the quantity becomes
                // 20.000.
                ObjectData.Qtde = Convert.ToDouble(Math.Round(ObjectData.ValorTotalDaVenda / ObjectData.ValorPorLitro, 3));
            }

            // CALCULAR O VALOR, VALOR TOTAL.
            if (ObjectData.ValorTotalDaVenda <= 0) ObjectData.ValorTotalDaVenda = Math.Round(Convert.ToDecimal(ObjectData.Qtde) *
                                                                                    ObjectData.ValorPorLitro, 2);

            strRetorno.Append("\n\n*** ATUALIZAÇÃO DE ESTOQUE ***");

            // VALIDAÇÃO DE INCONSISTENCIAS NOS ENCERRANTES
            // (Quando não houver encerrante vindo da automação o sistema irá precisar assumir.)
            if (ObjectData.Encerrante <= 0)
            {
                // Without a final reading, the start is the nozzle's Último_Encerrante and the end
                // is start plus quantity. With a final reading but no start, the start becomes end
                // minus quantity, rounded to three places.
                ObjectData.EncerranteInicial = dbModel.Bombas.FirstOrDefault(b => b.Código == idBicos).Último_Encerrante;
                ObjectData.Encerrante = Convert.ToDouble(Math.Round(Convert.ToDecimal(ObjectData.EncerranteInicial + ObjectData.Qtde), 3));
            }
            else if (ObjectData.Encerrante > 0 && ObjectData.EncerranteInicial <= 0)
            {
                ObjectData.EncerranteInicial = Convert.ToDouble(Math.Round(Convert.ToDecimal(ObjectData.Encerrante - ObjectData.Qtde), 3));
            }

            strRetorno.Append(string.Format("\nEncerrantes: {0} - {1}",
                                            ((double)ObjectData.EncerranteInicial).ToString("#,##0.00"),
                                            ((double)ObjectData.Encerrante).ToString("#,##0.00")));

            // CASO A BOMBA SEJA EM BUFFER, NÃO ALTERA O TANQUE
            if (!ObjectData.IsBuffer.Value)
            {
                // TRANSFERE PARA TANQUE PARA SER LOSSEADO NO ESTOQUE DE ACORDO COM A CONFIGURAÇÃO
                var tanque = dbModel.Tanques.FirstOrDefault(t => t.Código == ObjectData.IDTanque);
                // For non-buffer movements, the quantity is added to the tank's Qtde_Vendida in
                // the tracked context without saving; RevertTankChanges undoes exactly this if the
                // record later fails. Example: 1,200.00 already sold plus 20.50 gives 1,220.50.
                var fVendaTotal = tanque.Qtde_Vendida + ObjectData.Qtde;

                strRetorno.Append(string.Format("\nTanque: {0} ", tanque.Código));
                strRetorno.Append(string.Format("\n( {0} + {1} ) = {2}",
                                                tanque.Qtde_Vendida.Value.ToString("#,##0.00"), ObjectData.Qtde.Value.ToString("#,##0.00"),
                                                ((double)fVendaTotal).ToString("#,##0.00")));

                tanque.Qtde_Vendida = fVendaTotal;
            }

            return strRetorno.ToString();
        }

        /// <summary>
        /// Desfaz alterações pendentes nos tanques do contexto.
        /// </summary>
        /// <param name="dbModel"></param>
        private void RevertTankChanges(Model dbModel)
        {
            // Walks only tanks already loaded in the context (Local). For those marked Modified it
            // copies original values back over current ones and marks them Unchanged, so the
            // Qtde_Vendida added by CheckSupplie is not saved; any other pending change on those
            // tanks is discarded as well.
            foreach (var tanque in dbModel.Tanques.Local.ToList())
            {
                var entry = dbModel.Entry(tanque);
                if (entry.State == EntityState.Modified)
                {
                    entry.CurrentValues.SetValues(entry.OriginalValues);
                    entry.State = EntityState.Unchanged;
                }
            }
        }

        #region FORMULAR

        /// <summary>
        /// Limpa e reseta as memórias de cartões e bloqueados
        /// A cada início de serviço, se necessário.
        /// </summary>
        /// <param name="automacao"></param>
        /// <returns></returns>
        private bool ClearMemoryAutomation(Automacao_Svc automacao)
        {
            // Makes up to three calls to IdentFID_ClearMemory, and the first success stops the
            // loop. Only ExcecaoAutomacao is retried; other exceptions propagate. When all three
            // fail, only the last error message is logged and false is returned.
            string erroAutomacao = string.Empty;
            bool retorno = false;

            // Tenta 3 vezes
            for (var i = 0; i < 3; i++)
            {
                try
                {
                    automacao.IdentFID_ClearMemory();
                    retorno = true;
                    break;
                }
                catch (ExcecaoAutomacao e)
                {
                    erroAutomacao = e.Message;
                }
            }

            if (!retorno)
            {
                automacao.LogInfo.WriteEntry("Limpeza Cartoes de Memoria:" + erroAutomacao, EventLogEntryType.Error);
            }

            return retorno;
        }

        /// <summary>
        /// Limpa e reseta as memórias de cartões e bloqueados
        /// A cada início de serviço, se necessário.
        /// </summary>
        /// <param name="automacao"></param>
        /// <returns></returns>
        private bool ClearBlackList(Automacao_Svc automacao)
        {
            // Same three-attempt pattern as ClearMemoryAutomation, applied to
            // IdentFID_ClearBlackList and logged under its own prefix.
            string erroAutomacao = string.Empty;
            bool retorno = false;

            // Tenta 3 vezes
            for (var i = 0; i < 3; i++)
            {
                try
                {
                    automacao.IdentFID_ClearBlackList();
                    retorno = true;
                    break;
                }
                catch (ExcecaoAutomacao e)
                {
                    erroAutomacao = e.Message;
                }
            }

            if (!retorno)
            {
                automacao.LogInfo.WriteEntry("Limpeza Cartões Lista Negra:" + erroAutomacao, EventLogEntryType.Error);
            }

            return retorno;
        }

        #endregion

        /// <summary>
        /// Altera preço de combustível da bomba de acordo com cartão do identfid passado na bomba.
        /// </summary>
        public void AlterPrice_IdentFIDClient_CustomPrice_VistaPrazo()
        {
            // verificando valor de retorno para efetuar alteração de preço de combustíveis.
            // Não é autêntico, precisa vir o preço a vista por referênciado atraves do valor personalizado.
            foreach (var aut in AutomacaoCtrl)
            {
                // Se não houver acesso aos Valores Personalizados o suporte a Alteração de preços, não verificar.
                using (var dbSM = new Model())
                {
                    // Runs for each automation that supports both price change and per-nozzle
                    // price personalization. The device reports the card just presented at a
                    // sensor and the nozzles tied to that sensor; the client's custom price is
                    // then sent to those nozzles and recorded on them, to be restored later by
                    // AlterPrice_IdentFIDClient_CustomStandard or
                    // AlterPrice_IdentFIDClient_WaitTimeout.
                    if (aut.Tabela.C027_SM_SuporteAlteracaoPreco && aut.Tabela.C027_SM_IsPersonalizacaoDePrecoNoBico)
                    {
                        try
                        {
                            string BicosAtrelados = string.Empty;
                            string ID_IdentFID = string.Empty;
                            // IdentFID_Read fills the card id and the sensor's nozzle list through
                            // ref and returns the raw string, which is only logged. With either
                            // value empty, nothing is done for this automation.
                            string strLstRetorno = aut.Controlador.IdentFID_Read(ref ID_IdentFID, 
                                                                                 ref BicosAtrelados);

                            if (!string.IsNullOrEmpty(ID_IdentFID) && !string.IsNullOrEmpty(BicosAtrelados))
                            {
                                #region DIFERENCIAÇÃO DE IDBICO POR AUTOMACAO

                                // For AutomacaoPrice models, the nozzle list is mapped through the
                                // protocol's channel strings. The first channel containing the
                                // reported value is taken, and active nozzles whose automation
                                // code, left-padded to two digits ('3' becomes '03'), occurs in it
                                // form the new comma list of unpadded codes.
                                if (EnumsAutomation.AutomacaoPrice.Contains(aut.Controlador.Protocolo.ModeloAutomacao))
                                {
                                    string BicosCanais = aut.Controlador.Protocolo
                                                                        .GetCanais()
                                                                        .FirstOrDefault(a => { return a.Contains(BicosAtrelados); });

                                    // tratando algumas inconsistências conhecidas e inicializando o bicos atrelados.
                                    var strCanais = new StringBuilder();
                                    foreach (var b in dbSM.Bombas.Where(
                                        w => (bool)!w.Desativado && BicosCanais.Contains(
                                            SqlFunctions.Replicate("0", 2 - w.Código_Automação.Length) + w.Código_Automação)))
                                    {
                                        strCanais.Append(string.Format("{0}{1}",
                                            string.IsNullOrEmpty(strCanais.ToString()) ? string.Empty : ",",
                                                                     b.Código_Automação));
                                    }

                                    BicosAtrelados = strCanais.ToString();
                                }

                                #endregion

                                var log = new StringBuilder();
                                log.AppendLine(string.Format("Informações do cartão passado na bomba."));
                                log.AppendLine(string.Format("String lida: {0}", strLstRetorno));
                                log.AppendLine();
                                log.AppendLine(string.Format("Cartão: {0}", ID_IdentFID));
                                log.AppendLine(string.Format("Bicos do Sensor (Cod.Aut.): {0}", BicosAtrelados));
                                log.AppendLine();

                                // VERIFICAR SE EXISTE O IDENTFID PARA ALTERAÇÃO DE VALOR.
                                var client = dbSM.Dependentes.FirstOrDefault(a => a.IDIdentFID == ID_IdentFID);
                                // The card must belong to a dependent, whose client owns the
                                // custom values. Without a match, only a warning is logged and
                                // nothing is saved.
                                if (client != null)
                                {
                                    log.AppendLine("Dados Cliente:");
                                    log.AppendLine(string.Format("* ID: {0}", client.Clientes.Código));
                                    log.AppendLine(string.Format("* Nome: {0}", client.Clientes.Nome));
                                    log.AppendLine();
                                    log.AppendLine("Dados Dependente:");
                                    log.AppendLine(string.Format("* Nome: {0}", client.Nome));
                                    log.AppendLine(string.Format("* Placa: {0}", client.Placa));
                                    log.AppendLine(string.Format("* Veiculo: {0}", client.Veículo));
                                    log.AppendLine(string.Format("* CPF/CNPJ: {0}", client.CPFCNPJ));
                                    log.AppendLine(string.Format("* IE: {0}", client.IE));
                                    log.AppendLine(string.Format("* RG: {0}", client.RG));
                                    log.AppendLine();

                                    // Selects this client's custom values for fuel products, and
                                    // only when the client has IsValorPersonalizadoSetaBico. They
                                    // are joined to the tanks holding that fuel and to their
                                    // nozzles, limited to active nozzles whose padded automation
                                    // code occurs in the sensor's list. Grouping by nozzle, value
                                    // and type gives one entry per distinct price rule on each
                                    // nozzle.
                                    var valorPersonalizados =
                                        dbSM.Clientes___Valores_Personalizados.Where(wv => wv.Produtos.IsCombustivel &&
                                                                                            wv.Clientes.IsValorPersonalizadoSetaBico &&
                                                                                            wv.Cliente == client.Cliente);

                                    var lstBicosValorPersonalizado = (from C in valorPersonalizados
                                                                      join T in dbSM.Tanques on C.Produto equals T.IDCombustivel
                                                                      select new { Personalizado = C, Tanque = T })
                                                                        .Join(dbSM.Bombas, g => g.Tanque.Código, b => b.Tanque,
                                                                        (p, b) => new { p.Personalizado, p.Tanque, Bico = b })
                                                                        .Where(w => !(bool)w.Bico.Desativado && 
                                                                               BicosAtrelados.Contains(SqlFunctions.Replicate("0", 2 - w.Bico.Código_Automação.Length) + 
                                                                                                                              w.Bico.Código_Automação))
                                                                        .GroupBy(g => new
                                                                        {
                                                                            g.Bico.Código_Automação,
                                                                            g.Bico.Código,
                                                                            g.Personalizado.Valor,
                                                                            g.Personalizado.TipoValor
                                                                        }).ToList();

                                    // When custom values exist, the sensor list is replaced by the
                                    // codes of the nozzles that got one; this list is what is
                                    // stored in BicosAtreladoSensor and later drives the restore
                                    // of the whole group.
                                    if (lstBicosValorPersonalizado.Any())
                                    {
                                        var strId = new StringBuilder();
                                        foreach (var i in lstBicosValorPersonalizado)
                                        {
                                            strId.Append(string.Format("{0}{1}", string.IsNullOrEmpty(strId.ToString()) ? 
                                                                                    string.Empty : ",", i.Key.Código_Automação));
                                        }
                                        BicosAtrelados = strId.ToString();
                                    }

                                    // The permission flag is tested first only to choose the log
                                    // text; the query above already returns nothing without it.
                                    if (!client.Clientes.IsValorPersonalizadoSetaBico)
                                    {
                                        log.AppendLine("Sem permissão para personalizar o valor na bomba acionada!!!");
                                    }
                                    // VERIFICAR SE EXISTE PREÇO DIFERENCIADO.
                                    else if (!lstBicosValorPersonalizado.Any())
                                    {
                                        log.AppendLine("Sem valor personalizado para bomba acionada!!!");
                                    }
                                    else
                                    {
                                        #region NOVO

                                        foreach (var custom in lstBicosValorPersonalizado)
                                        {
                                            string cmd = string.Empty;
                                            var supplies = dbSM.Bombas.FirstOrDefault(a => a.Código == custom.Key.Código);
                                            // A nozzle already fueling, as marked by GetPumpStates
                                            // through IsAbastecendo, is left alone.
                                            if ((bool)supplies.IsAbastecendo)
                                            {
                                                log.AppendLine("Em Abastecimento!!!");
                                            }
                                            else
                                            {
                                                string sInformation = string.Empty;
                                                try
                                                {
                                                    decimal newValor = new decimal();

                                                    // The new price comes from the registered price P
                                                    // and the custom value V according to TipoValor.
                                                    // Type 0 gives P + P x V / 100 (5.000 with V of -2
                                                    // gives 4.900), type 1 gives V itself, type 2 gives
                                                    // P + V (5.000 with V of -0.10 gives 4.900) and type
                                                    // 3 gives P. The result is rounded to three places.
                                                    switch (custom.Key.TipoValor)
                                                    {
                                                        case 0: // %
                                                            double? fator = (supplies.Valor * (custom.Key.Valor / 100));
                                                            newValor = (decimal)(supplies.Valor + fator);
                                                            break;

                                                        case 1: // A VISTA
                                                            newValor = (decimal)custom.Key.Valor;
                                                            break;

                                                        case 2: // DESCONTO
                                                            newValor = (decimal)(supplies.Valor + custom.Key.Valor);
                                                            break;

                                                        case 3: // ACRESCIMO VOLTA PADRÃO
                                                            newValor = (decimal)supplies.Valor;
                                                            break;
                                                    }

                                                    newValor = Math.Round(newValor, 3);

                                                    // The log labels the price as the nozzle's own (A
                                                    // PRAZO) when it equals the registered price at
                                                    // three places, and otherwise as the differentiated
                                                    // cash price.
                                                    sInformation = string.Format("Bico: {0} - {1} [{2}]\nValor Personalizado: {3}\nTipo: {4}",
                                                                        supplies.Código, supplies.Tanques.Descrição, supplies.Código_Automação, newValor,
                                                                                 (newValor == Math.Round((decimal)supplies.Valor, 3)) ?
                                                                                    "A PRAZO (ORIGINAL DA BOMBA)" : "A VISTA (DIFERENCIADO DA BOMBA)");

                                                    // ALTERA VALOR DO COMBUSTIVEL
                                                    aut.Controlador.AlterPrice(supplies.Código_Automação, newValor, supplies.QtdeCasasVpl, ref cmd);

                                                    // CASO O PREÇO CADASTRADO NA BOMBA SEJA DIFERENTE, A ALTERAÇÃO SEJA PERSONALIZADA!!!
                                                    if (newValor != Math.Round((decimal)supplies.Valor, 3))
                                                    {
                                                        // ** HISTORICO ***
                                                        supplies.ValorPersonalizado = (double)newValor;
                                                        // A differing price marks the nozzle as
                                                        // personalized. The price, the sensor's nozzle list,
                                                        // the card and the change time are kept so the
                                                        // restore methods can find the group and measure the
                                                        // wait, and an L035 row records the change.
                                                        supplies.BicosAtreladoSensor = BicosAtrelados;
                                                        supplies.IDIdentFID_Cliente = ID_IdentFID;
                                                        supplies.DateChangePrice = DateTime.Now;

                                                        dbSM.L035_PersonalizacaoDePrecoNoBico.Add(new L035_PersonalizacaoDePrecoNoBico()
                                                        {
                                                            L035_IDBico = supplies.Código,
                                                            L035_IDProduto = supplies.Tanques.Produtos.Código,
                                                            L035_Valor_Antigo = Math.Round(newValor, 3),
                                                            L035_Valor_Novo = (decimal)supplies.Valor,
                                                            L035_Historico = string.Format("Cliente: {0}-{1}\nIdentifid: {2}\n{3}\n{4}\n{5}",
                                                                                        client.Clientes.Código, client.Clientes.Nome, ID_IdentFID,
                                                                                        sInformation, string.Format(CONST_StrCmdExec, cmd),
                                                                                        string.Format(CONST_MsgSucesso, supplies.Código,
                                                                                                supplies.Código_Automação, supplies.ValorPersonalizado.ToString("#,##0.000")))
                                                        });
                                                    }
                                                    else
                                                    {
                                                        // A price equal to the registered one clears the
                                                        // personalization fields, so
                                                        // AlterPrice_IdentFIDClient_CustomStandard does not
                                                        // pick this nozzle up.
                                                        supplies.ValorPersonalizado = 0;
                                                        supplies.BicosAtreladoSensor = string.Empty;
                                                        supplies.IDIdentFID_Cliente = string.Empty;
                                                        supplies.DateChangePrice = null;
                                                    }

                                                    log.AppendLine(string.Format("{0}\nComandos:\n{1}\n",
                                                                                 sInformation, cmd));
                                                }
                                                catch (ExcecaoAutomacao e)
                                                {
                                                    // A device error on one nozzle is logged with the
                                                    // commands sent so far, and the loop moves to the
                                                    // next nozzle; the nozzle's fields are changed only
                                                    // after AlterPrice returns.
                                                    log.AppendLine(string.Format("{0}\nComandos:\n{1}\n{2}\n",
                                                                                 sInformation, cmd, e.Message));
                                                }
                                            }
                                        }

                                        #endregion
                                    }

                                    // Logging and saving happen once per card read, after all
                                    // nozzles, so field changes and L035 rows are persisted
                                    // together.
                                    aut.Controlador.LogInfo.WriteEntry(log.ToString(), EventLogEntryType.Information);
                                    dbSM.SaveChanges();
                                }
                                else
                                {
                                    log.AppendLine("Cartão sem vinculo!!!");
                                    aut.Controlador.LogInfo.WriteEntry(log.ToString(), EventLogEntryType.Warning);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Any other failure for this automation is logged, and the next
                            // automation is processed.
                            aut.Controlador.LogInfo.WriteEntry(string.Format("{0} - {1}",
                                                                             "AlterPrice_IdentFIDClient_CustomPrice_VistaPrazo",
                                                                              e.FullMessage()), EventLogEntryType.Error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refresh dos Bicos, alterando o valor para outro previamente selecionado e reverte o anterior.
        /// </summary>
        /// <param name="bicoAtual">
        /// Bico que iniciou o abastecimento; quando nulo verifica todos os bicos com tempo de espera excedido.
        /// </param>
        public void AlterPrice_IdentFIDClient_CustomStandard(Bombas bicoAtual = null)
        {
            // verificando valor de retorno para efetuar alteração de preço de combustíveis.
            // Não é autêntico, precisa vir o preço a vista por referênciado atraves do valor personalizado.
            foreach (var aut in AutomacaoCtrl)
            {
                using (var dbSM = new Model())
                {
                    // Requires forced price return as well as price change and personalization
                    // support. Nozzles are grouped by their stored sensor list, and a group is
                    // restored to registered prices only when every nozzle in it is active and
                    // idle and, on the timer path, past the wait time.
                    if (aut.Tabela.C027_SM_ForcarRetornoPrecoBomba && 
                        aut.Tabela.C027_SM_SuporteAlteracaoPreco &&
                        aut.Tabela.C027_SM_IsPersonalizacaoDePrecoNoBico)
                    {
                        try
                        {
                            // faz a leitura de um bico de cada sensor para verificar se o mesmo é supenso ou não.
                            var lstBicosPersonalizados = dbSM.Bombas.Where(a => !string.IsNullOrEmpty(a.BicosAtreladoSensor) && 
                                                                           (bool)!a.Desativado).ToList();
                            
                            // When called from SaveSupplie after a sale on a personalized nozzle,
                            // only nozzles with that automation code are grouped and the wait time
                            // is not applied, so their group is restored right after the sale.
                            if (bicoAtual != null)
                            {
                                lstBicosPersonalizados = lstBicosPersonalizados.Where(w => w.Código_Automação == bicoAtual.Código_Automação)
                                                                               .ToList();
                            }

                            var lstSensor = lstBicosPersonalizados.GroupBy(a => a.BicosAtreladoSensor)
                                                                  .Select(a => a.Key).ToList();
                            
                            foreach (var bicosSensor in lstSensor)
                            {
                                // Pegar a data antes de processar evita processar
                                // bicos acima do tempo processando desnecessariamente e
                                // na sequênia for estourar o limite
                                DateTime dtChecagem = DateTime.Now;
                                // The stored list is split back into automation codes; the query
                                // below is run again by Count and by the loop.
                                var idsAutomation = bicosSensor.Split(',').ToList();
                                var bicos = dbSM.Bombas.Where(w => idsAutomation.Contains(w.Código_Automação)  &&
                                                                   (bool)!w.IsAbastecendo && (bool)!w.Desativado);
                                // Verifica se está sendo atualizado via o INIT na Venda de Frente de caixa
                                if (bicoAtual == null)
                                {
                                    // On the timer path, nozzles changed no more than
                                    // C027_SM_TempoEsperaIdentitidBomba seconds ago are dropped,
                                    // which makes the count fall short and holds the group back.
                                    // Example: with codes 01 and 02, a 30-second wait, both
                                    // changed 45 seconds ago and both idle, both are restored; if
                                    // 02 is fueling, neither is.
                                    bicos = bicos.Where(w => DbFunctions.DiffSeconds(w.DateChangePrice.Value, dtChecagem) > 
                                                                                     aut.Tabela.C027_SM_TempoEsperaIdentitidBomba);
                                }

                                // Somente quando todos os bicos do sensor estiverem liberados
                                if (bicos.Count() == idsAutomation.Count)
                                {
                                    // Each nozzle gets its registered Valor with its own decimal
                                    // places. CreateHistoryL035 then writes the L035 row and
                                    // clears the personalization fields, which takes the nozzle
                                    // out of later groups.
                                    foreach (var b in bicos)
                                    {
                                        try
                                        {
                                            string cmd = string.Empty;
                                            // ALTERA VALOR DO COMBUSTIVEL
                                            aut.Controlador.AlterPrice(b.Código_Automação, (decimal)b.Valor.Value, b.QtdeCasasVpl, ref cmd);
                                            // AMARZENA O HISTORICO
                                            CreateHistoryL035(dbSM, aut.Controlador.LogInfo, b, cmd, dtChecagem);
                                        } 
                                        catch (ExcecaoAutomacao e1)
                                        {
                                            // A device error starting with 'ID Status : 8' is
                                            // treated as the nozzle fueling and logged as a
                                            // warning; the nozzle keeps its personalization and is
                                            // tried again on a later call.
                                            if (e1.Message.StartsWith("ID Status : 8")) // Abastecimento
                                            {
                                                aut.Controlador.LogInfo.WriteEntry($"Bico: {b.Código} encontra-se em Abastecimento!", EventLogEntryType.Warning);
                                            }
                                            else // Erro de verdade!
                                            {
                                                aut.Controlador.LogInfo.WriteEntry(string.Format("Não foi possível alterar o preço de venda para o bico {0} [{1}]!\n{2}",
                                                    b.Código, b.Código_Automação, e1.Message), EventLogEntryType.Error);
                                            }
                                        }
                                    }
                                }

                                // Saving happens once per sensor group, so restores already done
                                // are kept if a later group fails.
                                dbSM.SaveChanges();
                            }
                        }
                        catch (Exception e)
                        {
                            aut.Controlador.LogInfo.WriteEntry(string.Format("{0} - {1}",
                                                                             "AlterPrice_IdentFIDClient_CustomStandard",
                                                                              e.FullMessage()), EventLogEntryType.Error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Método responsável em verificar os bicos de um sensor e setar o preço original do banco de dados
        /// </summary>
        public void AlterPrice_IdentFIDClient_WaitTimeout()
        {
            // verificando valor de retorno para efetuar alteração de preço de combustíveis.
            // Não é autêntico, precisa vir o preço a vista por referênciado atraves do valor personalizado.
            foreach (var aut in AutomacaoCtrl)
            {
                using (var dbSM = new Model())
                {
                    if (aut.Tabela.C027_SM_SuporteAlteracaoPreco && aut.Tabela.C027_SM_ForcarRetornoPrecoBomba)
                    {
                        try
                        {
                            // Seconds to wait after a price change: the wait setting divided by
                            // 60, plus one minute. A setting of 120 gives 3 minutes, or 180
                            // seconds. The same formula appears in the history text of
                            // CreateHistoryL035.
                            var TimerChecking = TimeSpan.FromMinutes(aut.Tabela.C027_SM_TempoEsperaIdentitidBomba / 60 + 1).TotalSeconds;

                            // BicosPrecoAlterado lives on the controller and is built only while
                            // null, from active nozzles that had a change date at that moment;
                            // dtFindPrice starts at DateCheckPrice or one minute before the list
                            // is built. This method never adds entries to it afterwards.
                            if (aut.Controlador.BicosPrecoAlterado == null)
                            {
                                aut.Controlador.BicosPrecoAlterado = dbSM.Bombas.Where(w => (bool)!w.Desativado && w.DateChangePrice != null)
                                                                                .OrderBy(o => o.Código).ToList()
                                                                                .Select(s => new FenteDex.SuperManager.Automacao.Bicos()
                                                                                         {
                                                                                             idBico = s.Código,
                                                                                             idAutomacao = s.Código_Automação,
                                                                                             dtFindPrice = s.DateCheckPrice == null ?
                                                                                                           DateTime.Now.AddMinutes(-1) : 
                                                                                                           (DateTime)s.DateCheckPrice
                                                                                         }).ToList();
                            }

                            // Flags are recomputed on each call: nozzles still within the wait or
                            // currently fueling are marked and skipped.
                            aut.Controlador.BicosPrecoAlterado.ForEach(a => a.isAbastecendo = false);

                            var clausuleIn = dbSM.Bombas.Where(w => w.DateChangePrice != null && (bool)!w.Desativado &&
                                                                   ((bool)w.IsAbastecendo ||
                                                                   DbFunctions.DiffSeconds(w.DateChangePrice.Value,
                                                                                           DateTime.Now) < TimerChecking))
                                                            .OrderBy(o => o.Código).Select(a => a.Código).ToList();

                            aut.Controlador.BicosPrecoAlterado.Where(w => clausuleIn.Contains(w.idBico))?
                                                              .ToList()
                                                              .ForEach(a => a.isAbastecendo = true);
                            // Only one nozzle is checked per call, the unmarked one checked
                            // longest ago, so repeated calls rotate through the list. An entry
                            // whose nozzle no longer has a change date is never marked and stays
                            // in the rotation.
                            foreach (var item in aut.Controlador.BicosPrecoAlterado.Where(w => !w.isAbastecendo)
                                                                                    .OrderBy(a => a.dtFindPrice).Take(1))
                            {
                                var bico = dbSM.Bombas.FirstOrDefault(a => a.Código == item.idBico);
                                // A missing nozzle ends this call without updating any check time.
                                if (bico == null) break;

                                var strLstRetorno = string.Empty;
                                bool isVerificarPreco = true;
                                if (bico.DateChangePrice != null)
                                {
                                    isVerificarPreco = Datetime.DateDiff((DateTime)bico.DateChangePrice, DateInterval.Second,
                                                                         DateTime.Now) >= TimerChecking;
                                }

                                // When the price read from the pump differs from the registered
                                // one at three places, the registered price is sent again and the
                                // history row records the reset.
                                if (isVerificarPreco)
                                {
                                    try
                                    {
                                        aut.Controlador.ReadPriceLiter(item.idAutomacao, ref strLstRetorno);
                                        if (Math.Round((double)bico.Valor.Value, 3) != Math.Round(double.Parse(strLstRetorno), 3))
                                        {
                                            // RESET PRICEBICO
                                            string cmd = string.Empty;
                                            aut.Controlador.AlterPrice(item.idAutomacao, (decimal)bico.Valor.Value, bico.QtdeCasasVpl, ref cmd);
                                            CreateHistoryL035(dbSM, aut.Controlador.LogInfo, bico, cmd);
                                        }
                                    }
                                    catch (ExcecaoAutomacao e)
                                    {
                                        if (e.Message.StartsWith("ID Status : 8")) // Abastecimento
                                        {
                                            aut.Controlador.LogInfo.WriteEntry($"Bico: {item.idBico} encontra-se em Abastecimento!", EventLogEntryType.Warning);
                                        }
                                        else // Erro de verdade!
                                        {
                                            aut.Controlador.LogInfo.WriteEntry($"Não foi possível obter o preço de venda para o bico {item.idBico} [{item.idAutomacao}]!\n{e.Message}",
                                                                                    EventLogEntryType.Error);
                                        }
                                    }
                                }

                                // The check time is updated in memory and on the nozzle even after
                                // a device error, which moves the entry to the back of the
                                // rotation.
                                item.dtFindPrice = DateTime.Now;
                                bico.DateCheckPrice = DateTime.Now;
                                dbSM.SaveChanges();
                            }
                        }
                        catch (Exception e)
                        {
                            aut.Controlador.LogInfo.WriteEntry(string.Format("{0} - {1}",
                                                                             "AlterPrice_IdentFIDClient_WaitTimeout",
                                                                              e.FullMessage()), EventLogEntryType.Error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Busca a situação dos bicos (abastecendo ou não)
        /// </summary>
        public void GetPumpStates()
        {
            var supplyBicos = string.Empty;
            foreach (var aut in AutomacaoCtrl)
            {
                using (var dbModel = new Model())
                {
                    try
                    {
                        var strIdBicos = new StringBuilder();
                        // Hiro and VwTech models receive the list of active nozzle codes to poll,
                        // excluding empty codes and "0"; other models get an empty list. The list
                        // is built from every row in Bombas.
                        if (EnumsAutomation.AutomacaoHiro.Contains(aut.Controlador.Protocolo.ModeloAutomacao) ||
                            EnumsAutomation.AutomacaoVwTech.Contains(aut.Controlador.Protocolo.ModeloAutomacao))
                        {
                            foreach (var b in dbModel.Bombas.Where(a => (bool)a.Desativado == false && 
                                                                        !string.IsNullOrEmpty(a.Código_Automação) && 
                                                                         a.Código_Automação != "0").ToList())
                            {
                                strIdBicos.Append((string.IsNullOrEmpty(strIdBicos.ToString()) ? string.Empty : ",") + b.Código_Automação);
                            }
                        }

                        aut.Controlador.ViewSupplieInProgress(ref supplyBicos, strIdBicos.ToString(), false);

                        // The reply is split on commas, trimmed of spaces and single quotes, and
                        // each code becomes an int when it parses and otherwise stays a string:
                        // "'01', 'A3'" gives 1 and "A3". These values become SQL parameters.
                        var codigosAbastecendo = string.IsNullOrEmpty(supplyBicos)
                                                 ? new List<object>()
                                                 : supplyBicos.Split(',')
                                                              .Select(v => v.Trim().Trim('\''))
                                                              .Where(v => v.Length > 0)
                                                              .Select(v => int.TryParse(v, out int n) ? (object)n : v)
                                                              .ToList();

                        if (!codigosAbastecendo.Any())
                        {
                            // With no fueling codes, every nozzle of this automation (C027_ID) is
                            // marked idle.
                            dbModel.Database.ExecuteSqlCommand("UPDATE Bombas SET IsAbastecendo = 0 WHERE (C027_ID = @p0)", aut.Tabela.C027_ID);
                        }
                        else
                        {
                            // Builds one parameter slot per code after @p0, which holds the
                            // automation id: three codes give "@p1,@p2,@p3". The two updates then
                            // set IsAbastecendo to 1 for the listed codes and to 0 for the rest of
                            // this automation.
                            var marcadores = string.Join(",", Enumerable.Range(1, codigosAbastecendo.Count).Select(n => "@p" + n));
                            var parametros = new object[] { aut.Tabela.C027_ID }.Concat(codigosAbastecendo).ToArray();

                            dbModel.Database.ExecuteSqlCommand(string.Format("UPDATE Bombas SET IsAbastecendo = 1 WHERE (C027_ID = @p0) " +
                                                                             "AND (Código_Automação IN ({0}))", marcadores), parametros);

                            dbModel.Database.ExecuteSqlCommand(string.Format("UPDATE Bombas SET IsAbastecendo = 0 WHERE (C027_ID = @p0) " +
                                                                             "AND (Código_Automação NOT IN ({0}))", marcadores), parametros);
                        }
                    }
                    catch (InvalidOperationException) { continue; }
                    catch (Exception e) { aut.Controlador.LogInfo.WriteEntry(e.Message, EventLogEntryType.Error); }
                }
            }
        }

        /// <summary>
        /// Gravo o movimento de abastecimento efetuado no posto.
        /// </summary>
        public void SaveSupplie(Model dbModel, C027_Automacoes tabela, Automacao_Svc automacao = null)
        {
            // INICIA O OBJETO MOVIMENTAÇÕES EM VENDAS
            ObjectData = new Movimentações_em_Vendas___Automação();

            // ObjectData is replaced for each record. The record leaves the device queue in two
            // cases: after the movement is saved, or when GetDataSupplie rejects it. A failed save
            // keeps it in the queue, and an exception from GetDataSupplie is only logged.
            try
            {
                // PROTOCOLO RIGHT!
                if (GetDataSupplie(dbModel, automacao, tabela))
                {
                    // Informa que o encerrante está liberado pra bomba atual
                    if (!ObjectData.Bombas.IsBloqueado)
                    {
                        // The nozzle's last reading advances only when the nozzle is not blocked,
                        // matching the filter GetDataSupplie uses to find the previous reading.
                        ObjectData.Bombas.Último_Encerrante = ObjectData.Encerrante.Value;
                    }

                    ObjectData.Venda = false;
                    ObjectData.ECF = 0;
                    dbModel.Movimentações_em_Vendas___Automação.Add(ObjectData);
                    try
                    {
                        // The movement, the nozzle's last reading and the tank quantity are
                        // written in one SaveChanges. RemoveSupplie runs only after that succeeds
                        // and before XAbasData is cleared, because it reads XAbasData.Registro.
                        dbModel.SaveChanges();                        
                        RemoveSupplie(automacao);

                        // A sale on a nozzle with a personalized price triggers an immediate
                        // restore of that nozzle's sensor group.
                        if (ObjectData?.Bombas != null && ObjectData.Bombas.ValorPersonalizado > 0)
                        {
                            AlterPrice_IdentFIDClient_CustomStandard(ObjectData.Bombas);
                        }
                    }
                    catch (System.Data.Entity.Core.OptimisticConcurrencyException ex)
                    {
                        // Concurrency failures are logged with the nested exception messages; then
                        // the tank change is reverted and the movement detached, so the shared
                        // context stays usable for the next record.
                        var strMsg = new StringBuilder();
                        strMsg.Append(string.Format("{0}: {1}\n", ex.Source, ex.Message));
                        if (ex.InnerException != null)
                        {
                            var strMsgInner = ex.InnerException;
                            while (strMsgInner.InnerException != null)
                            {
                                strMsgInner = strMsgInner.InnerException;
                                strMsg.Append(string.Format("{0}: {1}\n", strMsgInner.Source, strMsgInner.Message));
                            }
                        }

                        automacao.LogInfo.WriteEntry(strMsg.ToString(), EventLogEntryType.Error);
                        RevertTankChanges(dbModel);
                        if (dbModel.Entry(ObjectData).State == EntityState.Added)
                        {
                            dbModel.Movimentações_em_Vendas___Automação.Remove(ObjectData);
                        }
                    }
                    catch (Exception ex)
                    {
                        var strMsg = new StringBuilder();
                        strMsg.Append(string.Format("{0}: {1}\n", ex.Source, ex.Message));
                        while (ex.InnerException != null)
                        {
                            ex = ex.InnerException;
                            strMsg.Append(string.Format("{0}: {1}\n", ex.Source, ex.Message));
                        }

                        automacao.LogInfo.WriteEntry(strMsg.ToString(), EventLogEntryType.Error);
                        RevertTankChanges(dbModel);
                        if (dbModel.Entry(ObjectData).State == EntityState.Added)
                        {
                            dbModel.Movimentações_em_Vendas___Automação.Remove(ObjectData);
                        }
                    }
                }
                else
                {
                    // A rejected record is logged and dropped from the device queue, so it is not
                    // read again.
                    automacao.LogInfo.WriteEntry(string.Format("ERRO AO LER STRING {0} DE ABASTECIMENTO.", XAbasData.StOriginal),
                                                 EventLogEntryType.Warning);
                    RemoveSupplie(automacao);
                }

                // Clearing XAbasData ends this record, which is why ReadFueling copies the card id
                // before calling here.
                XAbasData = default(Dados_Abastecimento);
            }
            catch (Exception e)
            {
                // Exceptions from GetDataSupplie, such as a missing price or cost, land here. The
                // movement is detached, tanks are reverted and the message chain is logged, while
                // XAbasData and the device queue are left as they are.
                var strMsg = new StringBuilder();
                strMsg.Append(string.Format("{0}: {1}\n", e.Source, e.Message));
                while (e.InnerException != null)
                {
                    e = e.InnerException;
                    strMsg.Append(string.Format("{0}: {1}\n", e.Source, e.Message));
                }

                if (dbModel.Entry(ObjectData).State == EntityState.Added)
                {
                    dbModel.Movimentações_em_Vendas___Automação.Remove(ObjectData);
                }

                RevertTankChanges(dbModel);
                automacao?.LogInfo.WriteEntry(strMsg.ToString(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Set date to computer sys date.
        /// </summary>
        public void SetDate(Automacao_Svc automacao, string date, string time)
        {
            try
            {
                // When parsing fails, dtRetorno holds DateTime.MinValue and that value is sent to
                // DefineDate; only ExcecaoAutomacao is caught.
                DateTime.TryParse(string.Format("{0} {1}", date, time), out DateTime dtRetorno);
                automacao.DefineDate(dtRetorno);
            }
            catch (ExcecaoAutomacao e)
            {
                automacao.LogInfo.WriteEntry(e.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Método responsável em sincronizar os cartões
        /// </summary>
        public void SynchCard()
        {
            try
            {
                // Card sync is driven by rows of Configurações_do_PDV___Automação with Comando
                // SYNCH. A pending row (0 to 10 tries, empty MsgRetorno) triggers a full reload of
                // every IdentFID automation's memory. Without one, a row for today is scheduled
                // once a day, and on days already handled the open-fueling limits are enforced
                // through SuppliesLimit.
                using (var dbModel = new Model())
                {
                    // VERIFICA SE EXISTE COMANDO DE SINCRONIZAÇÃO PENDENTE, LIMITE DE 10 TENTATIVAS
                    var comando = dbModel.Configurações_do_PDV___Automação.FirstOrDefault(c => c.Comando.Equals("SYNCH") &&
                                                                                                c.QtdeDeTentativas >= 0 &&
                                                                                                c.QtdeDeTentativas <= 10 &&
                                                                                                string.IsNullOrEmpty(c.MsgRetorno));

                    #region COMANDO SINCRONIZACAO CARTOES

                    // All stored memory positions are deleted at once by SQL before the reload,
                    // since each automation's memory is cleared below and its cards added again.
                    if (comando != null)
                    {
                        // REMOVENDO TODOS OS CARTOES ARMAZENADOS ANTERIORMENTE NO BANCO.
                        dbModel.Database.ExecuteSqlCommand($"DELETE FROM [R028_C027xC004]");

                        // Only IdentFID models are processed; resultado is a serial or Ethernet
                        // label built from the automation's row and used in the log.
                        foreach (var aut in AutomacaoCtrl.Where(a => EnumsAutomation.AutomacoesIdentifid.Contains(a.Controlador.Protocolo.ModeloAutomacao)))
                        {
                            string resultado = string.Empty;

                            if (aut.Tabela.C027_IdTipoComunicacao == 0) // Serial
                            {
                                resultado = $"ID: {aut.Tabela.C027_ID} Serial [COM:{aut.Tabela.C027_Porta}]";
                            }
                            else if (aut.Tabela.C027_IdTipoComunicacao == 1) // Ethernet
                            {
                                resultado =$"ID: {aut.Tabela.C027_ID} Ethernet [IP {aut.Tabela.C027_HostAddress}:{aut.Tabela.C027_Porta}]";
                            }

                            //Fecha transacao aberta no reset da automacao
                            aut.Controlador.IdentFID_FinishAutomaticSave();

                            // Limpa a memória dos cartões.
                            if (!ClearMemoryAutomation(aut.Controlador))
                            {
                                // If a memory cannot be cleared, the whole method returns: the
                                // command keeps its empty MsgRetorno and stays pending, and rows
                                // added for earlier automations are not saved, while the R028
                                // deletion above has already run.
                                return;
                            }

                            // Pegando apenas cartões que tem abastecimentos em aberto
                            // e não estejam setados para desativar o cartão.
                            // algoritimo default de envio..
                            foreach (var card in GetCardsIdentifid(dbModel, aut.Tabela))
                            {
                                string sMsg = string.Empty;
                                string codigoPosicao = string.Empty;
                                // Each eligible card gets up to three attempts. A deactivated
                                // card, or one at its open-fueling limit, ends at once with a
                                // warning; otherwise AddCards is tried, and the loop stops as soon
                                // as CheckCardDB finds the card's R028 row, including a row only
                                // added to the context.
                                int i = 0;

                                while (i < 3)
                                {
                                    i++; // limite de tentativas

                                    if ((bool)card.C004_Desativado)
                                    {
                                        i = 3;
                                        sMsg = "Automacao ({0}) => Cartão IdentFID Nº {1}, encontra-se desativado, contate o administrador do posto!";
                                    }
                                    else if (Check_IsSupplyLimit(dbModel, card.C004_ID, card.C004_QtdeDeAbastecimentosEmAberto.GetValueOrDefault()))
                                    {
                                        i = 3;
                                        sMsg = "Automacao ({0}) => Cartão IdentFID Nº {1}, excedeu a quantidade de abastecimentos que pode ficar em aberto, " +
                                               "contate o administrador do posto!";
                                    }
                                    else
                                    {
                                        // Adiciona cartões na memória de segurança, entrar em modo de programação.
                                        codigoPosicao = AddCards(dbModel, aut.Controlador, card, aut.Tabela);
                                        // Preset as the message for the case where all three
                                        // attempts end without a stored row.
                                        sMsg = "Automacao ({0}) => Cartão IdentFID Nº {1}, excedeu o número de tentativas de sincronização, contate o suporte!";
                                    }

                                    // Verifica se o cartão foi inserido com sucesso.
                                    // Colocado para acabar com o looping infinito.
                                    if (CheckCardDB(dbModel, aut.Tabela, card))
                                    {
                                        i = 3;
                                    }
                                }

                                // Atualizado no banco de dados gravando os cartões e status de sincronismo.
                                if (CheckCardDB(dbModel, aut.Tabela, card))
                                {
                                    // Logs the memory position returned by the last AddCards call.
                                    aut.Controlador.LogInfo.WriteEntry(string.Format("Automacao ({0}) => Cartão IdentFID Nº {1}, " +
                                                                            "sincronizado com sucesso na posição de memória nº:{2}.",
                                                                            resultado, card.C004_ID, codigoPosicao), 
                                                                                            EventLogEntryType.Information);
                                }
                                else if (i == 3)
                                {
                                    aut.Controlador.LogInfo.WriteEntry(string.Format(sMsg, resultado, card.C004_ID), 
                                                                                            EventLogEntryType.Warning);
                                }
                            }
                        }

                        // MsgRetorno and a try count of -1 take the command out of the pending
                        // filter; the R028 rows added by AddCards are saved here together with it.
                        comando.MsgRetorno = "Sucesso!!!";
                        comando.QtdeDeTentativas = -1;
                        dbModel.SaveChanges();
                    }
                    else
                    {
                        // BLOQUEANDO A SINCRONIZAÇÃO DE CARTÕES APÓS O DIA CORRENTE.
                        DateTime dtLast = Properties.Settings.Default.DateSynchronizationLast;
                        // Scheduling runs only when the stored last-sync date falls on a day
                        // before today. Otherwise limits are checked.
                        if (DateTime.Now.Date.Subtract(dtLast.Date).Days > 0)
                        {
                            // CASO GRAVE OS CARTOES 1x AO DIA, SE PASSAR DO DIA CORRENTE COMPARACAO VAI gravar novamente."
                            if (dbModel.Configurações_do_PDV___Automação.Count(c => c.Comando == "SYNCH" &&
                                                                                    c.DataHoraParaReajuste.Day == DateTime.Now.Day &&
                                                                                    c.DataHoraParaReajuste.Month == DateTime.Now.Month &&
                                                                                    c.DataHoraParaReajuste.Year == DateTime.Now.Year) == 0)
                            {
                                // A row for today at 05:00 is added only when none exists for
                                // today's date. With zero tries and an empty MsgRetorno it matches
                                // the pending filter, so a later call runs the sync. The settings
                                // date is stored only after that save.
                                dbModel.Configurações_do_PDV___Automação.Add(new Configurações_do_PDV___Automação()
                                {
                                    Bomba = string.Empty,
                                    Valor = 0,
                                    DataHoraAgendamento = DateTime.Now,
                                    DataHoraParaReajuste = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 5, 0, 0),
                                    QtdeDeTentativas = 0,
                                    MsgRetorno = string.Empty,
                                    Comando = "SYNCH"
                                });
                                dbModel.SaveChanges();

                                Properties.Settings.Default.DateSynchronizationLast = DateTime.Now;
                                Properties.Settings.Default.Save();
                            }
                        }
                        // CASO JÁ TENHA EXECUTADO A SYNCH HOJE VAI PARA CHECKAGEM DE BLOQUEIO.
                        else 
                        {
                            // When the stored sync date is today, calls check card limits instead
                            // of scheduling.
                            SuppliesLimit(dbModel);
                        }
                    }

                    #endregion
                }
            }
            catch (Exception e)
            {
                LogGeral.WriteEntry($"{"SynchCard"} - {e.FullMessage()}", EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Método responsável em ler os cartões que estourar o limite e bloquear os mesmos.
        /// </summary>
        public void SuppliesLimit(Model dbModel)
        {
            // Keeps each IdentFID automation's memory in step with card state. Each card row is
            // reloaded so changes made after the sync are seen. A stored card is removed when
            // deactivated or at its limit, and a card not stored is added when under its limit.
            // Example: limit 2 with 2 open movements removes a stored card; after one is accounted
            // for, a later call adds it back.
            foreach (var aut in AutomacaoCtrl)
            {
                // VALIDAÇÃO SE A AUTOMAÇÃO É IDENTFID.
                if (EnumsAutomation.AutomacoesIdentifid.Contains(aut.Controlador.Protocolo.ModeloAutomacao))
                {
                    // QUANTIDADE DE CARTOES QUE PODE ABASTECER E QUE NÃO PODE ABASTECER
                    foreach (var card in GetCardsIdentifid(dbModel, aut.Tabela))
                    {
                        //BLOQUEANDO CARTÕES QUE ALTERAM ATRIBUTO DEPOIS DA SINCRONIZAÇÃO.
                        dbModel.Entry(card).Reload();
                        
                        // SETADO PARA CARTÃO NÃO PODE MAIS ABASTECER!
                        if ((bool)card.C004_Desativado && card.R028_C027xC004.Any())
                        {
                            RemoveCards(dbModel, aut.Controlador, card);
                        }
                        // VALIDAR SE, O CARTÃO PODE ABASTECER OU NÃO
                        else if (!Check_IsSupplyLimit(dbModel, card.C004_ID, card.C004_QtdeDeAbastecimentosEmAberto.GetValueOrDefault()) &&
                                                                        !card.R028_C027xC004.Any())
                        {
                            // Apenas cartões que poderão ser liberados para conferência, serão adicionados.
                            AddCards(dbModel, aut.Controlador, card, aut.Tabela);
                        }
                        // VALIDAR SE, O CARTÃO NÃO PODE MAIS ABASTECER
                        else if (Check_IsSupplyLimit(dbModel, card.C004_ID, card.C004_QtdeDeAbastecimentosEmAberto.GetValueOrDefault()) &&
                                                                        card.R028_C027xC004.Any())
                        {
                            RemoveCards(dbModel, aut.Controlador, card);
                        }
                    }
                    // New R028 rows from AddCards are saved once per automation; removals were
                    // already done by SQL in RemoveCards.
                    dbModel.SaveChanges();
                }
            }
        }

        #region MEMORY CONTROLLER CARD IDENTFID

        /// <summary>
        /// Adiciona os cartões na ECF
        /// </summary>
        /// <param name="automacao"></param>
        /// <param name="card"></param>
        private string AddCards(Model dbModel, Automacao_Svc automacao, C004_CartoesIdentFID card, C027_Automacoes aut)
        {
            // Sends the card's permission, level and id to the device, which returns the memory
            // position through out. The R028 row is only added to the context, so the caller's
            // SaveChanges persists it; on a device error nothing is added and an empty position is
            // returned.
            try
            {
                string sPosicao = string.Empty;
                automacao.IdentFID_AddCard(card.C004_Permissao, card.C004_Nivel, card.C004_ID, out sPosicao);

                dbModel.R028_C027xC004.Add(new R028_C027xC004()
                {
                    C004_ID = card.C004_ID,
                    C027_ID = aut.C027_ID,
                    R028_PosicaoMemoria = sPosicao
                });

                return sPosicao;
            }
            catch (ExcecaoAutomacao e)
            {
                automacao.LogInfo.WriteEntry(e.Message, EventLogEntryType.Error);
                return string.Empty;
            }
        }

        /// <summary>
        /// Valida se os cartões foram gravados
        /// </summary>
        /// <param name="automacao"></param>
        /// <param name="card"></param>
        /// <returns></returns>
        private bool CheckCardDB(Model dbModel, C027_Automacoes automacao, C004_CartoesIdentFID card)
        {
            // Checks both the database and the context's Local set, because rows added by AddCards
            // exist only locally until the caller saves.
            return dbModel.R028_C027xC004.Any(a => a.C027_ID == automacao.C027_ID &&
                                                    a.C004_ID == card.C004_ID) ||
                                                    dbModel.R028_C027xC004.Local.Any(a => a.C027_ID == automacao.C027_ID &&
                                                                                        a.C004_ID == card.C004_ID);
        }

        /// <summary>
        /// Checa se os cartões estão armazenados na memória de segurança da automação
        /// </summary>
        /// <param name="automacao"></param>
        /// <param name="card"></param>
        /// <returns></returns>
        private bool CheckCard(Automacao_Svc automacao, C004_CartoesIdentFID card)
        {
            // Asks the device about each stored position of the card and stops at the first
            // confirmed one; an error on one position is logged and the next position is tried.
            bool retorno = false;
            foreach (var c in card.R028_C027xC004)
            {
                try
                {
                    retorno = automacao.IdentFID_CheckCard(c.R028_PosicaoMemoria);
                }
                catch (ExcecaoAutomacao e)
                {
                    automacao.LogInfo.WriteEntry(e.Message, EventLogEntryType.Error);
                }

                if (retorno) break;
            }

            return retorno;
        }

        /// <summary>
        /// Remove os cartões na ECF
        /// </summary>
        /// <param name="automacao"></param>
        /// <param name="card"></param>
        private void RemoveCards(Model dbModel, Automacao_Svc automacao, C004_CartoesIdentFID card)
        {
            // For each stored position, the owning controller is found by C027_ID, and positions
            // whose automation is not loaded are skipped. The device removal comes first; the row
            // is deleted by SQL only when it succeeds, at once and outside SaveChanges. Errors are
            // logged on the controller passed in.
            foreach (var c in card.R028_C027xC004)
            {
                try
                {
                    var ctrl = AutomacaoCtrl.FirstOrDefault(a => a.Tabela.C027_ID == c.C027_ID)?.Controlador;
                    if (ctrl == null) continue;
                    ctrl.IdentFID_RemoveCard(c.R028_PosicaoMemoria, c.C004_ID);
                    string _sDelete = "DELETE FROM [R028_C027xC004] WHERE (C027_ID = @p0) AND (C004_ID = @p1)";
                    dbModel.Database.ExecuteSqlCommand(_sDelete, c.C027_ID, c.C004_ID);
                }
                catch (ExcecaoAutomacao e)
                {
                    automacao.LogInfo.WriteEntry(e.Message, EventLogEntryType.Error);
                }
            }
        }

        #endregion

        /// <summary>
        /// Método responsável em criar histórico do bico o foi alterado ou revertido manualmente.
        /// </summary>
        /// <param name="dbModel"></param>
        /// <param name="logInf"></param>
        /// <param name="bico"></param>
        /// <param name="strCmd"></param>
        /// <param name="dtChecagem"></param>
        private void CreateHistoryL035(Model dbModel, EventLog logInf, Bombas bico, string strCmd, DateTime? dtChecagem = null)
        {
            // CASO O PREÇO CADASTRADO NA BOMBA SEJA DIFERENTE, A ALTERAÇÃO SEJA PERSONALIZADA!!!
            var l035 = new L035_PersonalizacaoDePrecoNoBico()
            {
                L035_IDBico = bico.Código,
                L035_IDProduto = bico.Tanques.Produtos.Código,
                L035_Valor_Antigo = Convert.ToDecimal(bico.ValorPersonalizado),
                L035_Valor_Novo = (decimal)bico.Valor,
                L035_Historico = dtChecagem != null ? "Retorno ao valor original do bico do SENSOR com mais de 1 bico. " +
                                                        "Após o inicio do 1º bico de abastecimento personalizado!!!" :
                                                        "Retorno ao valor original por diferir do preço da bomba com o preço " +
                                                        "adotado no banco de dados!!!"
            };

            // dtChecagem is passed only by AlterPrice_IdentFIDClient_CustomStandard, so its
            // presence selects the sensor-group text with start and end times; without it the text
            // describes the mismatch reset of AlterPrice_IdentFIDClient_WaitTimeout. Both texts
            // are built before the fields below are cleared, since they read DateChangePrice and
            // the personalized price.
            if (dtChecagem != null)
            {
                l035.L035_Historico = l035.L035_Historico + "\n" +
                                      string.Format(CONST_StrCmdExec, strCmd) + "\n\n" +
                                      string.Format(CONST_MsgSucesso, bico.Código, bico.Código_Automação,
                                                    ((decimal)bico.Valor).ToString("#,##0.00")) + "\n\n" +
                                      "Tempo de Alteração pra volta:\n" +
                                      "Dt. Inicio: " + bico.DateChangePrice.Value.ToString("dd/MM/yyyy HH:mm:ss") + "\n" +
                                      "Dt. Fim: " + ((DateTime)dtChecagem).ToString("dd/MM/yyyy HH:mm:ss");
            }
            else
            {
                l035.L035_Historico = l035.L035_Historico + "\n" +
                                      string.Format(CONST_StrCmdExec, strCmd) + "\n\n" +
                                      string.Format("Preço de venda para o bico {0} [{1}] difere do banco de dados " +
                                                    "e ultrapassou {2} segundos de checagem.\n" +
                                                    "Novo preço de venda {3}.",
                                                    bico.Código, bico.Código_Automação,
                                                    TimeSpan.FromMinutes(bico.C027_Automacoes.C027_SM_TempoEsperaIdentitidBomba / 60 + 1)
                                                            .TotalSeconds, ((decimal)bico.Valor).ToString("#,##0.00"));
            }

            logInf.WriteEntry(l035.L035_Historico, EventLogEntryType.Information);

            // RESET PERSONALIZAÇÃO DE PREÇO POR CARTÃO
            bico.ValorPersonalizado = 0;
            // Clearing these fields takes the nozzle out of the CustomStandard groups and out of
            // the change-date filters of WaitTimeout; the L035 row is saved by the caller.
            bico.BicosAtreladoSensor = null;
            bico.IDIdentFID_Cliente = string.Empty;
            bico.DateChangePrice = null;

            // SALVOU MENSAGEM DE LOG DE ALTERAÇÃO E RETORNO
            dbModel.L035_PersonalizacaoDePrecoNoBico.Add(l035);
        }

        #endregion

        #region CONSTRUTORES

        /// <summary>
        /// Cria uma nova instancia do serviço
        /// </summary>
        public override void Initialize(int IDAutomacao)
        {
            try
            {
                // The index on StringAbastecimento serves the exact and prefix duplicate lookups
                // in GetDataSupplie, and the IF NOT EXISTS guard lets this statement run on every
                // start.
                using (var dbModel = new Model())
                {
                    InitializeBaseAutomation(dbModel, IDAutomacao, "TSSM");

                    // CRIA O ÍNDICE DA STRING DE ABASTECIMENTO CASO NÃO EXISTA
                    dbModel.Database.ExecuteSqlCommand("IF NOT EXISTS (SELECT *  FROM sys.indexes  WHERE name='idxStringAbastecimento' " + 
                                                       "AND object_id = OBJECT_ID('Movimentações em Vendas - Automação')) " +
                                                       "CREATE NONCLUSTERED INDEX [idxStringAbastecimento] ON [dbo].[Movimentações em Vendas - Automação] ([StringAbastecimento] ASC)");
                }
            }
            catch (Exception e)
            {
                // Failures are written to LogGeral and not rethrown.
                LogGeral.WriteEntry(e.FullMessage(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Remove o abastecimento de prestação de contas
        /// </summary>
        /// <param name="automacao"></param>
        public override void RemoveSupplie(Automacao_Svc automacao)
        {
            // Uses XAbasData.Registro, so it must run before SaveSupplie resets XAbasData; a null
            // controller does nothing.
            automacao?.RemoveSupplie(XAbasData.Registro);
        }

        /// <summary>
        /// Método responsável em alterar o preço do combustível da bomba
        /// </summary>
        /// <param name="automacao">automacao</param>
        /// <param name="bico">bico</param>
        /// <param name="value">valor</param>
        /// <returns>Retorno</returns>
        protected override bool SetAlteraPreco(Automacao_Svc automacao, string bico, decimal value, int QtdeCasasDecimaisVpl = 3)
        {
            // Device errors from AlterPrice propagate to the caller; when the call returns, the
            // reply text is discarded and true is returned.
            string lstRetorno = string.Empty;

            // ALTERA VALOR DO COMBUSTIVEL
            automacao.AlterPrice(bico, value, QtdeCasasDecimaisVpl, ref lstRetorno);

            return true;
        }

        /// <summary>
        /// Método para ler a quantidade de litros.
        /// </summary>
        /// <param name="automacao">automacao</param>
        /// <param name="bico">bico</param>
        /// <returns>retorno</returns>
        protected override bool GetEncerrante(Automacao_Svc automacao, string bico, out decimal leitura)
        {
            string strInformacao = string.Empty;
            // leitura stays 0 unless the reply parses as a decimal. False is returned for a parse
            // failure or a device error, and any other exception propagates.
            leitura = default(decimal);

            try
            {
                automacao.ReadEncerrante(bico, ref strInformacao, true);

                if (decimal.TryParse(strInformacao, out leitura))
                {
                    automacao.LogInfo.WriteEntry($"Encerrante para o bico {bico} obtido com sucesso ({strInformacao})!", 
                                                          EventLogEntryType.Information);
                    return true;
                }
            }
            catch (ExcecaoAutomacao e)
            {
                automacao.LogInfo.WriteEntry($"Não foi possível obter o encerrante para o bico {bico}!\n{e.Message}",
                                                      EventLogEntryType.Error);
            }

            return false;
        }

        #endregion
    }
}
