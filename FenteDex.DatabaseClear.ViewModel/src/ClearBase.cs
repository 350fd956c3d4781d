/*
 * Holds the table lists and the clearing routine behind the wizard. ApagaBase empties every table
 * in Tabelas whose IsSelected is false, inside one transaction, by calling ClearTable for each in
 * name order. ClearTable counts rows and picks DELETE or TRUNCATE. When a foreign-key conflict
 * names a referencing table, it clears that table first by recursion and then retries. Progress
 * goes to Info_Linha1 and Info_Linha2 through AtualizaMensagem, and each cleared table is appended
 * to TabelasClear on the UI thread. Tabelas must be filled, as CanConnect_Origem does, before
 * ApagaBase runs.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Windows;
using FenteDex.DatabaseClear.ViewModel.Properties;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.Infra.Security;


namespace FenteDex.DatabaseClear.ViewModel
{
    public class ClearBase : Base
    {
        public int iStep;

        /// <summary>
        /// Every table found in the database except those in Tabelas_Basicas; IsSelected true means
        /// the table is kept, false means ApagaBase clears it.
        /// </summary>
        public List<objTables> Tabelas { get; set; }
        
        /// <summary>
        /// Sorted names of the tables that will be cleared, built for the summary page.
        /// </summary>
        public List<string> TabelasResume { get; set; }

        /// <summary>
        /// Log of cleared tables, replaced at the start of each ApagaBase run; its items are added
        /// only through the UI dispatcher.
        /// </summary>
        public ObservableCollection<objTablesExec> TabelasClear { get; set; }

        /// <summary>
        /// Tables preselected (IsSelected true) when Tabelas is built, so they are kept unless the
        /// user unselects them. Names are bracketed to match the '[' + name + ']' text read from
        /// sys.tables, and matching uses exact, case-sensitive comparison. A new list is built on
        /// every read.
        /// </summary>
        public List<string> Tabelas_Cadastros
        {
            get
            {
                return new List<String>
                {
                        "[Bombas]"
                        , "[C001_Clientes_DiasDeFaturamento]"
                        , "[C003_UnidadesDeMedida]"
                        , "[C004_CartoesIdentFID]"
                        , "[C007_Brindes]"
                        , "[C008_Brindes_ProdutosAssociados]"
                        , "[C010_Produtos_TabelaDePara_UnidadesDeMedida]"
                        , "[C011_Clientes_AutorizadosDownloadXML]"
                        , "[C012_ModeloNF_Memoria]"
                        , "[C013_CartoesFidelidade]"
                        , "[C014_GrupoCliente]"
                        , "[C015_PrecoPersonalizado]"
                        , "[C016_AutorizacaoDownloadXML]"
                        , "[C017_DiasDeFaturamento]"
                        , "[C018_PersonalizacaoVectoCliente]"
                        , "[C019_GrupoFiscalProduto]"
                        , "[C020_DocsDigitalizados]"
                        , "[Cartões de Crédito]"
                        , "[Clientes]"
                        , "[Clientes - Valores Personalizados]"
                        , "[Contas Correntes]"
                        , "[Créditos]"
                        , "[Créditos Recebidos]"
                        , "[CreditosRecebidos_CC]"
                        , "[CreditosRecebidos_ID]"
                        , "[Cupons Nominais]"
                        , "[Dependentes]"
                        , "[Descontos Automáticos em Combustíveis no PDV]"
                        , "[Factory]"
                        , "[Fornecedores]"
                        , "[Funcionários]"
                        , "[Grupos]"
                        , "[Impressoras Cheques]"
                        , "[Impressoras Fiscais]"
                        , "[Impressoras Fiscais - SCHEDULE]"
                        , "[Modelo - Boletos Bancários]"
                        , "[Modelo - Notas Fiscais]"
                        , "[Produtos]"
                        , "[ProdutosCompostos]"
                        , "[R001_ProdutosComercializados_CFOP]"
                        , "[R007_C007_Clientes]"
                        , "[R008_C007_FP]"
                        , "[R011_Cartao_TEF]"
                        , "[R013_ControleTurnoPorFuncionario]"
                        , "[R014_Biometria]"
                        , "[R015_C014XClientes]"
                        , "[R019_C015xC014]"
                        , "[R020_C016xC014]"
                        , "[R021_C017xC014]"
                        , "[R022_C019xProdutos]"
                        , "[R023_CartaoSysXCartaoTef]"
                        , "[R024_S001Grupo]"
                        , "[R025_BicoXFormaPgto]"
                        , "[S001_LoginInfo]"
                        , "[S002_HorarioDeLogin]"
                        , "[S005_PermissoesParaRecursos]"
                        , "[S006_PermissoesParaModulos]"
                        , "[S009_MediaDeConsumoPorPlaca]"
                        , "[S042_RelatoriosPersonalizados]"
                        , "[S048_ParametrizacaoCartao]"
                        , "[S065_PrintClientSetup]"
                        , "[SubGrupos]"
                        , "[T034_StatusBico]"
                        , "[TabelaReguaMedicao]"
                        , "[TabelaReguaMedicao_Valores]"
                        , "[Tanques]"
                        , "[Terceiros]"
                        , "[Terceiros - Estoque]"
                        , "[Turnos]"
                };
            }
        }

        /// <summary>
        /// Tables left out of Tabelas altogether, so they are never offered and ApagaBase doesn't
        /// clear them directly; ClearTable can still reach one through a foreign-key conflict.
        /// [C017_DiasDeFaturamento] is also in Tabelas_Cadastros, but this list is checked first,
        /// so it is excluded.
        /// </summary>
        public List<string> Tabelas_Basicas
        {
            get
            {
                return new List<String>
                {
                        "[Bancos]"
                        ,"[C002_Municipios]"
                        ,"[C005_UF]"
                        ,"[C006_BoletoCobranca_Carteiras]"
                        ,"[C009_TabelasEFD_PISCOFINS]"
                        ,"[C017_DiasDeFaturamento]"
                        ,"[C021_TipoDeDocumentos]"
                        ,"[Cargos]"
                        ,"[Configurações do PDV]"
                        ,"[Configurações do BeltaDex]"
                        ,"[Empresa]"
                        ,"[Feriados]"
                        ,"[Plano de Contas]"
                        ,"[S003_Modulos]"
                        ,"[S004_Recursos]"
                        ,"[S008_MotivosDeDevolucaoDeCheques]"
                        ,"[S010_CFOP]"
                        ,"[S012_RelacaoMD5]"
                        ,"[S024_ECF_INI]"
                        ,"[S037_TipoEventos]"
                        ,"[S038_FormasPagto]"
                        , "[S039_FormasPagto_TipoUso]"
                        , "[S040_UsersOnLine]"
                        , "[S051_BandeirasCartaoParaNFCe]"
                        , "[S066_CtaReceber_Tipos]"
                };
            }
        }
        
        /// <summary>
        /// Runs on the background thread started from the Execution page. One ReadCommitted
        /// transaction spans all tables, so either every unselected table is emptied and committed,
        /// or everything is rolled back on the first ClearTable failure. bEmExecucao is true only
        /// while the run lasts.
        /// </summary>
        public void ApagaBase()
        {
            bEmExecucao = true;

            try
            {
            using (SqlConnection conn = new SqlConnection(ConnectionStr))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        DateTime dtInicio = DateTime.Now;

                        TabelasClear = new ObservableCollection<objTablesExec>();

                        // Same filter and order as TabelasResume, so the summary lists tables in
                        // the order they are cleared.
                        foreach (objTables table in this.Tabelas
                            .Where(a => !a.IsSelected)
                            .OrderBy(a => a.Table))
                        {
                            // A false result becomes an exception so the catch below rolls the
                            // whole transaction back.
                            if (!ClearTable(conn, trans, table.Table))
                                throw new Exception("Erro ao tentar apagar tabelas!!!");
                        }

                        trans.Commit();

                        Info_Linha1 = "Processo concluído com sucesso...";
                        Info_Linha2 = "Dt. Inicio: " + dtInicio.ToString("dd/MM/yyyy HH:mm:ss") + " Dt. Fim: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                    }
                    catch (Exception ex)
                    {
                        // Rollback errors are swallowed so the original error message is the one
                        // shown.
                        try
                        { trans.Rollback(); }
                        catch { }

                        Info_Linha1 = "Ocorreram erros no processo de limpeza...";
                        Info_Linha2 = ex.FullMessage();
                    }
                    finally
                    {
                        OnPropertyChanged("Info_Linha1");
                        OnPropertyChanged("Info_Linha2");

                        bEmExecucao = false;
                    }
                }
            }
            }
            catch (Exception ex)
            {
                // Reached mainly when opening the connection or beginning the transaction fails,
                // before the inner handlers exist.
                Info_Linha1 = "Ocorreram erros no processo de limpeza...";
                Info_Linha2 = ex.FullMessage();
                OnPropertyChanged("Info_Linha1");
                OnPropertyChanged("Info_Linha2");

                bEmExecucao = false;
            }
        }

        /// <summary>
        /// Empties one table and returns true, or false when it can't. A table with no rows is left
        /// untouched and counts as success. On a SqlException, Exceptions.FullTable looks for the
        /// table whose foreign key blocks the delete. That table is cleared by a recursive call
        /// with IsFK true, and the loop starts over and recounts this table. For example, clearing
        /// [A] blocked by a key in [B] clears [B], then retries [A]. The referencing table is
        /// emptied whatever its IsSelected value. An exception thrown by FullTable itself leaves
        /// this method and aborts ApagaBase.
        /// </summary>
        private bool ClearTable(SqlConnection tsContext, SqlTransaction tsTransaction, string table, bool IsFK = false)
        {
            DateTime dtInicio = DateTime.Now;

            while (true)
            {
                try
                {
                    int iCount = int.Parse(Functions.ExecuteCommand(tsContext, tsTransaction, $"SELECT COUNT(*) FROM {table}", true));
                    if (iCount > 0)
                    {
                        // A top-level table replaces line one and blanks line two; an FK table
                        // writes only line two, so the table that led to it stays on line one.
                        if (!IsFK)
                            AtualizaMensagem(String.Format("Tabela {0} Total: {1}", table, iCount), String.Empty);
                        else
                            AtualizaMensagem(String.Empty, String.Format("Tabela FK {0} Total: {1}", table, iCount));

                        Thread.Sleep(1000);

                        // TableHasForeignRef is 1 when another table's foreign key references this
                        // one, and SQL Server refuses TRUNCATE TABLE on such tables, so DELETE is
                        // used instead. Brackets are stripped because Object_ID receives the name
                        // as a string literal.
                        int hasForeignKey = int.Parse(Functions.ExecuteCommand(tsContext, tsTransaction, $"SELECT ObjectProperty(Object_ID('{table.Replace("[", String.Empty).Replace("]", String.Empty).Replace("'", "''")}'), 'TableHasForeignRef')", true));

                        // Functions.ExecuteCommand splits this text on each standalone GO, so the
                        // five sp_MSForEachTable calls run as separate commands in the same
                        // transaction. {0} is filled with the table name, with quotes doubled
                        // because it sits inside a quoted argument.
                        string strConsulta = @"EXEC sp_MSForEachTable 'DISABLE TRIGGER ALL ON {0}' " +
                                                                "GO EXEC sp_MSForEachTable 'ALTER TABLE {0} NOCHECK CONSTRAINT ALL' " +
                                                                "GO EXEC sp_MSForEachTable 'SET QUOTED_IDENTIFIER ON; " +
                                                                    ((hasForeignKey == 1) ? "DELETE FROM" : "TRUNCATE TABLE") + " {0}' " +
                                                                "GO EXEC sp_MSForEachTable 'ALTER TABLE {0} CHECK CONSTRAINT ALL' " +
                                                                "GO EXEC sp_MSForEachTable 'ENABLE TRIGGER ALL ON {0}' " +
                                             "GO ";

                        Functions.ExecuteCommand(tsContext, tsTransaction, string.Format(strConsulta, table.Replace("'", "''")), false);

                        try
                        {
                            // Failures of the identity reseed and of the reindex are ignored, so a
                            // table without an identity column, or one that can't be reindexed,
                            // still counts as cleared.
                            Functions.ExecuteCommand(tsContext, tsTransaction, $"DBCC CHECKIDENT({table})", false);
                        }
                        catch { }

                        try
                        {
                            Functions.ExecuteCommand(tsContext, tsTransaction, $"DBCC DBREINDEX({table})", false);
                        }
                        catch { }

                        // BeginInvoke is asynchronous, so the log row may appear after this method
                        // has moved on.
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            TabelasClear.Add(new objTablesExec()
                            {
                                Table = table,
                                Qtde = iCount,
                                dtInicio = dtInicio.ToString("dd/MM/yy HH:mm:ss"),
                                dtFim = DateTime.Now.ToString("dd/MM/yy HH:mm:ss"),
                                Tipo = (IsFK ? "Tab FK" : String.Empty)
                            });
                            OnPropertyChanged("TabelasClear");
                        });

                        Thread.Sleep(500);
                    }

                    return true;
                }
                catch (SqlException ex)
                {
                    // An empty name means no referencing table was found, and the table is
                    // reported as failed.
                    string nextFKTable = ex.FullTable(tsContext, tsTransaction, table);
                    if (!string.IsNullOrEmpty(nextFKTable))
                        if (ClearTable(tsContext, tsTransaction, nextFKTable, true))
                            continue;

                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Posts status text to the UI thread. A null or empty argument leaves that line alone,
        /// except that a non-empty first message also clears line two. Example: ("Tabela [X] Total:
        /// 5", "") shows that text on line one and empties line two.
        /// </summary>
        protected void AtualizaMensagem(string szMessage1, string szMessage2)
        {
            if (!String.IsNullOrEmpty(szMessage1))
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
               {
                   Info_Linha1 = szMessage1;
                   OnPropertyChanged("Info_Linha1");
                   Info_Linha2 = string.Empty;
                   OnPropertyChanged("Info_Linha2");
               });

            }

            if (!String.IsNullOrEmpty(szMessage2))
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
               {
                   Info_Linha2 = szMessage2;
                   OnPropertyChanged("Info_Linha2");
               });

            }
        }
    }
}
