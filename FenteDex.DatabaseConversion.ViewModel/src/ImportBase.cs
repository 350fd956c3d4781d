/*
 * Copies groups, subgroups, employees, suppliers, customers, units of measure and products from an
 * external source database into the application's own database inside one Entity Framework
 * transaction. ImportaBase opens a single DBEntities context and calls the per-table importers in
 * a fixed order, committing only when every one of them finishes and rolling all of them back when
 * any throws. Each importer resets the shared progress state, reads its source rows through FillDt
 * using the SQL text held in model_Db, maps and normalises each row, skips records that already
 * exist, and saves new ones one at a time. Progress and the final outcome reach the bound view
 * through Info_Linha1 and Info_Linha2 via AtualizaMensagem and OnPropertyChanged.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using FenteDex.DatabaseConversion.Library;
using FenteDex.DatabaseConversion.Model;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.Infra;
using FirebirdSql.Data.FirebirdClient;
using Npgsql;

namespace FenteDex.DatabaseConversion.ViewModel
{
    /// <summary>
    /// Builds on Base, whose bEmExecucao, model_Db, dbCnn, Info_Linha1, Info_Linha2 and
    /// OnPropertyChanged it uses. The importers share the dt and iCount fields, so they must run
    /// one after another on the same instance and not at the same time.
    /// </summary>
    public class ImportBase:Base
    {
        public int iStep = 0;
        private Thread threadDTW = null;

        /// <summary>
        /// Holds the source rows of the table currently being imported. Each importer assigns
        /// FillDt's result to it, and _resetCamposImportacao calls Reset on it before the next
        /// table is read.
        /// </summary>
        private DataTable dt = new DataTable();

        /// <summary>
        /// Running row position shown in the "Registro X de Y" progress text.
        /// _resetCamposImportacao sets it back to 0 at the start of every table, so the count
        /// restarts for each table instead of running across the whole import.
        /// </summary>
        private int iCount = 0;

        /// <summary>
        /// Runs the whole import as one unit of work. The importers all receive the same context,
        /// so their SaveChanges calls and raw SQL commands run inside the transaction opened here.
        /// A failure in Produtos therefore also undoes the groups, employees, suppliers, customers
        /// and units already written in this run. Outcome messages are set in the catch blocks and
        /// published in finally, so the view always receives a final status.
        /// </summary>
        public void ImportaBase()
        {
            // Marks the import as running. The finally block clears it, so it returns to false
            // whether the run commits or rolls back.
            bEmExecucao = true;

            using (var tsContext = new Model.DBEntities())
            {
                // The connection is opened explicitly so it stays open for the life of the
                // context. The session-level SET IDENTITY_INSERT statements in Grupo_E_SubGrupo
                // only affect later INSERTs issued on that same open connection.
                tsContext.Database.Connection.Open();

                using (var tsTransaction = tsContext.Database.BeginTransaction())
                {
                    try
                    {
                        // The order matters. Subgroups look up their group by description in
                        // Grupos, and products resolve both a group and a subgroup. Products also
                        // take their unit from the Units list that UnidadeMedida fills. Moving
                        // UnidadeMedida after Produtos would leave Units empty, and every product
                        // would then get "UN".
                        Grupo_E_SubGrupo(tsContext);

                        Funcionarios(tsContext);

                        Fornecedores(tsContext);

                        Clientes(tsContext);

                        UnidadeMedida(tsContext);

                        Produtos(tsContext);

                        // Commit is reached only when all six importers return without throwing.
                        // Until then, nothing written in this run is permanent.
                        tsTransaction.Commit();

                        Info_Linha1 = "Processo concluído com sucesso...";
                        Info_Linha2 = string.Empty;
                    }
                    catch (System.Data.Entity.Infrastructure.DbUpdateException dben)
                    {
                        // Rolls back every row written by every importer in this run, including
                        // tables that finished before the failing one.
                        tsTransaction.Rollback();

                        Info_Linha1 = "Ocorreram erros no processo de importação...";
                        Info_Linha2 = dben.FullMessage();
                    }
                    catch (DbEntityValidationException dev)
                    {
                        // Validation failures are rolled back the same way. The details are
                        // gathered from EntityValidationErrors because the exception text alone
                        // does not name the offending properties.
                        tsTransaction.Rollback();
                    
                        // Produces one header per failing entity, such as its type name and its
                        // state (for example Added), followed by one "- Propriedade" line for each
                        // failing property and its message.
                        StringBuilder sb = new StringBuilder();

                        // Retrieve the error messages as a list of strings.
                        foreach (DbEntityValidationResult result in dev.EntityValidationErrors)
                        {                            
                            sb.AppendLine(string.Format("Entidade do tipo \"{0}\" no estado \"{1}\" tem os seguintes erros de validação:",
                                                        result.Entry.Entity.GetType().Name, result.Entry.State));

                            foreach (DbValidationError e in result.ValidationErrors)
                            {
                                sb.AppendLine(string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"",
                                                            e.PropertyName, e.ErrorMessage));
                            }
                        }

                        Info_Linha1 = "Ocorreram erros no processo de importação...";
                        Info_Linha2 = dev.FullMessage() + Environment.NewLine + sb.ToString();
                    }
                    catch (Exception ex)
                    {
                        // Catches every other failure, such as a failed Int32.Parse on a source
                        // code or a null group lookup. It must come after the two specific
                        // catches, because C# rejects a general catch placed before a more
                        // specific one.
                        tsTransaction.Rollback();

                        Info_Linha1 = "Ocorreram erros no processo de importação...";
                        Info_Linha2 = ex.FullMessage();
                    }
                    finally
                    {
                        // Info_Linha1 and Info_Linha2 are assigned directly in the try and catch
                        // blocks above, not through AtualizaMensagem. These notifications are what
                        // make the final message appear in the view.
                        OnPropertyChanged("Info_Linha1");
                        OnPropertyChanged("Info_Linha2");

                        bEmExecucao = false;
                    }

                }
            }
        }

        /// <summary>
        /// Runs one SELECT against the source database and returns all its rows in a new DataTable.
        /// The adapter type is chosen from FileCommon.Tipo_BancoDados, and dbCnn is cast to the
        /// matching connection class. The importers only read columns by name from the result, so
        /// the same mapping code works for PostgreSQL, Firebird, SQL Server and Oracle sources.
        /// </summary>
        private DataTable FillDt(string comando)
        {
            DbDataAdapter dataAdapter = null;

            DataTable dtRetorno = new DataTable();

            // Each case pairs a provider's data adapter with its own connection type. When dbCnn
            // is not of the matching type, the "as" cast yields null and the adapter gets no
            // connection.
            switch (FileCommon.Tipo_BancoDados)
            {
                case (int)Enumeradores.BancoDados.PostgreSql:
                    dataAdapter = new NpgsqlDataAdapter(comando, dbCnn as NpgsqlConnection);
                    break;

                case (int)Enumeradores.BancoDados.Firebird:
                    dataAdapter = new FbDataAdapter(comando, dbCnn as FbConnection);
                    break;

                case (int)Enumeradores.BancoDados.SqlServer:
                    dataAdapter = new SqlDataAdapter(comando, dbCnn as SqlConnection);
                    break;

                case (int)Enumeradores.BancoDados.Oracle:
                    dataAdapter = new OracleDataAdapter(comando, dbCnn as OracleConnection);    
                    break;
            }


            // Fill loads every row into memory at once. DbDataAdapter opens a closed connection
            // for the call and closes it again afterwards, but leaves an already open connection
            // open.
            dataAdapter.Fill(dtRetorno);

            return dtRetorno;
        }

        /// <summary>
        /// Builds a readable wrapper for a DbUpdateException. It names the entity type of each
        /// entry involved in the failure and keeps the original exception as InnerException, so the
        /// stack and provider details are not lost.
        /// </summary>
        private Exception HandleDbUpdateException(DbUpdateException dbu)
        {
            var builder = new StringBuilder("A DbUpdateException was caught while saving changes. ");

            // Reading Entries can itself throw. In that case the text of that second error is
            // appended, and a message is still returned instead of a new exception escaping.
            try
            {
                foreach (var result in dbu.Entries)
                {
                    builder.AppendFormat("Type: {0} was part of the problem. ", result.Entity.GetType().Name);
                }
            }
            catch (Exception e)
            {
                builder.Append("Error parsing DbUpdateException: " + e.ToString());
            }

            string message = builder.ToString();
            return new Exception(message, dbu);
        }

        /// <summary>
        /// Unit codes seen in the source unit table during the current run. UnidadeMedida replaces
        /// the list each time it runs, and Produtos checks each product's unit against it.
        /// </summary>
        public List<string> Units
        {
            get;
            set;
        }

        /// <summary>
        /// Imports groups, then subgroups, using raw SQL with explicit key values. Both queries
        /// must be configured, or neither table is touched. Source rows whose upper-cased
        /// description already exists are skipped. A source code is kept only when it is numeric
        /// and not yet used; otherwise the next free code is assigned.
        /// </summary>
        private void Grupo_E_SubGrupo(DBEntities tsContext)
        {
            _resetCamposImportacao();

            // Both SQL texts are required because subgroups reference groups. With only one of
            // them set, the method does nothing beyond resetting the progress state.
            if (!string.IsNullOrEmpty(model_Db.Grupos) &&
                !string.IsNullOrEmpty(model_Db.SubGrupos))
            {
                string szCodigo;

                // Assigning to both dataTable and dt makes the loop below read the shared field.
                // The using block disposes that same table when the group import ends.
                using (DataTable dataTable = dt = FillDt(model_Db.Grupos))
                {
                    AtualizaMensagem("Importando registros de Grupos...",string.Empty);

                    // IDENTITY_INSERT lets explicit values be written into the identity column
                    // Código. SQL Server allows it to be ON for only one table per session at a
                    // time.
                    tsContext.Database.ExecuteSqlCommand("SET IDENTITY_INSERT Grupos ON");

                    foreach (DataRow dr in dt.Rows)
                    {
  						iCount++;

                        AtualizaMensagem(string.Empty, string.Format("Registro {0} de {1}", iCount, dt.Rows.Count));

                        // The description is trimmed, passed through SubstringLenght with 25 and
                        // upper-cased before the duplicate check. Two source rows that differ only
                        // in case or trailing spaces therefore map to the same group, and only the
                        // first is inserted.
                        string szNome = dr["nome"].ToString().Trim().SubstringLenght(25, false, Strings.Alignment.Left);
                        szNome = szNome.ToUpper();

                        if (!tsContext.Grupos.Any(e => e.Descrição == szNome))
                        {
                            bool bNewCodigo = false;
                            int idGrupo = 0;

                            szCodigo = dr["codigo"].ToString();

                            // Code choice, traced. Source code "7" is numeric, but if group 7
                            // already exists, bNewCodigo becomes true and a new code is taken.
                            // Source code "A1" is not numeric, so it always gets a new code.
                            // Source code "7" with no existing group 7 is kept as 7.
                            if (Strings.IsNumeric(szCodigo))
                            {
                                idGrupo = int.Parse(szCodigo);
                                bNewCodigo = tsContext.Grupos.Any(e => e.Código == idGrupo);
                            }
                            else
                            {
                                bNewCodigo = true;
                            }

                            if (bNewCodigo)
                            {
                                // Pega o próximo código disponível para os registros a serem incluídos
                                int iCodigo = tsContext.Database.SqlQuery<int>("SELECT Código FROM Grupos ORDER BY Código DESC").FirstOrDefault() + 1;

                                szCodigo = iCodigo.ToString();
                                idGrupo = int.Parse(szCodigo);
                            }

                            // ExecuteSqlCommand turns the {0} to {4} placeholders into parameters,
                            // so the name is never spliced into the SQL text. The three
                            // account-plan values are fixed strings written identically for every
                            // group.
                            tsContext.Database.ExecuteSqlCommand("INSERT INTO Grupos(Código, Descrição, Plano_Conta_Custo, Plano_Conta_Estoque, Plano_Conta_Venda) VALUES ({0}, {1}, {2}, {3}, {4})"
                                                                                    , idGrupo
                                                                                    , szNome
                                                                                    , "300.001.0009"
                                                                                    , "110.001.0009"
                                                                                    , "400.001.0009");
                        }
                    }

                    // Must be switched off before SubGrupos is switched on below, because only one
                    // table per session may have IDENTITY_INSERT ON at a time.
                    tsContext.Database.ExecuteSqlCommand("SET IDENTITY_INSERT Grupos OFF");
                }

                // Restarts the progress counter and clears dt before the subgroup rows are loaded.
                _resetCamposImportacao();

                string szSubGrupo;

                using (DataTable dataTable = dt = FillDt(model_Db.SubGrupos))
                {
                    AtualizaMensagem("Importando registros de Sub-Grupos...", string.Empty);

                    tsContext.Database.ExecuteSqlCommand("SET IDENTITY_INSERT SubGrupos ON");

                    foreach (DataRow dr in dt.Rows)
                    {
  						iCount++;

                        AtualizaMensagem(string.Empty, string.Format("Registro {0} de {1}", iCount, dt.Rows.Count));

                        string szNome = dr["nome"].ToString().Trim().SubstringLenght(25, false, Strings.Alignment.Left);
                        szNome = szNome.ToUpper();

                        // Subgroups are deduplicated by the same normalised description,
                        // independently of which group they belong to. A subgroup name already
                        // used under any group is skipped.
                        if (!tsContext.SubGrupos.Any(e => e.Descrição == szNome))
                        {
                            szSubGrupo = dr["codigo"].ToString();

                            bool bNewSubGrupo = false;
                            string szGrupo = string.Empty;
                            int idSubGrupo = 0;

                            if (Strings.IsNumeric(szSubGrupo))
                            {
                                idSubGrupo = int.Parse(szSubGrupo);

                                bNewSubGrupo = tsContext.SubGrupos.Any(e => e.Código == idSubGrupo);
                            }
                            else
                            {
                                bNewSubGrupo = true;
                            }

                            if (bNewSubGrupo)
                            {
                                // Pega o próximo código disponível para os registros a serem incluídos
                                int iCodigo = tsContext.Database.SqlQuery<int>("SELECT Código FROM SubGrupos ORDER BY Código DESC").FirstOrDefault() + 1;

                                szSubGrupo = iCodigo.ToString();
                                idSubGrupo = int.Parse(szSubGrupo);
                            }

                            szGrupo = dr["grupo"].ToString();

                            // A non-numeric "grupo" value is treated as a group description and
                            // resolved to its code as text. When no group has that description,
                            // FirstOrDefault returns null, and the INSERT below receives a null
                            // group parameter.
                            if (!Strings.IsNumeric(szGrupo))
                            {
                                szGrupo = tsContext.Database.SqlQuery<string>("SELECT CAST(Código AS VARCHAR(10)) FROM Grupos WHERE Descrição = {0}", szGrupo).FirstOrDefault();
                            }

                            // Re-reads the final code from szSubGrupo, which holds either the
                            // numeric source code or the freshly computed one.
                            idSubGrupo = int.Parse(szSubGrupo);

                            // A second existence check by code, just before the insert, keeps a
                            // code already present in SubGrupos from being inserted twice.
                            if (tsContext.SubGrupos.Count(s => s.Código == idSubGrupo) <= 0)
                            {
                                tsContext.Database.ExecuteSqlCommand("INSERT INTO SubGrupos(Código, Grupo, Descrição) VALUES ({0}, {1}, {2})"
                                                                     ,idSubGrupo
                                                                     ,szGrupo
                                                                     ,szNome);
                            }
                        }
                    }

                    tsContext.Database.ExecuteSqlCommand("SET IDENTITY_INSERT SubGrupos OFF");
                }
            }
        }

        /// <summary>
        /// Imports employees through the EF model instead of raw SQL. Each row's code is padded to
        /// six digits. Only rows whose CPF is recognised as a CPF and whose code is not already in
        /// Funcionários, or already added in this run, are inserted. Each insert is saved
        /// immediately, so a later row's existence check sees it.
        /// </summary>
        private void Funcionarios(DBEntities tsContext)
        {
            string szCodigo = string.Empty;

            string szCPF = string.Empty,
                   szCEP = string.Empty,
                   szCidade = string.Empty,
                   szUF = string.Empty,
                   szTelefone = string.Empty,
                   szCelular = string.Empty;

            List<string> lstCodigo = new List<string>();

            _resetCamposImportacao();

            if (!string.IsNullOrEmpty(model_Db.Funcionarios))
            {
                using (DataTable dataTable = dt = FillDt(model_Db.Funcionarios))
                {
                    AtualizaMensagem("Importando registros de Funcionários...", string.Empty);

                    foreach (DataRow dr in dt.Rows)
                    {
  						iCount++;

                        AtualizaMensagem(string.Empty, string.Format("Registro {0} de {1}", iCount, dt.Rows.Count));
                    

                        // The source code must parse as Int32; otherwise Int32.Parse throws and
                        // the whole import rolls back. Example: "42" becomes "000042", and "0042"
                        // gives the same result, so both map to one employee.
                        szCodigo = Int32.Parse(dr["codigo"].ToString()).ToString("000000");
                        szCPF = (dr["cpf"] == DBNull.Value ? string.Empty : dr["cpf"].ToString()).RemoveIlegalChars();
                        szCEP = (dr["cep"] == DBNull.Value ? string.Empty : dr["cep"].ToString().Trim()).RemoveIlegalChars();
                        szCidade = dr["cidade"] == DBNull.Value ? string.Empty : dr["cidade"].ToString().Trim();
                        szUF = dr["uf"] == DBNull.Value ? string.Empty : dr["uf"].ToString().Trim();
                        // The raw phone is passed through RemoveIlegalChars and then through
                        // SubstringLenght with 12. An empty result is kept as an empty string so
                        // the formatting step below is skipped.
                        szTelefone = (string.IsNullOrEmpty(dr["fone"].ToString().RemoveIlegalChars())) ? string.Empty : dr["fone"].ToString().RemoveIlegalChars().SubstringLenght(12, false, Strings.Alignment.Left);
                        szCelular = (string.IsNullOrEmpty(dr["celular"].ToString().RemoveIlegalChars())) ? string.Empty : dr["celular"].ToString().RemoveIlegalChars().SubstringLenght(12, false, Strings.Alignment.Left);

                        // With both city and UF present, the first municipality whose name
                        // contains the city and whose UF contains the UF supplies the stored
                        // spelling. Without a match, the source values are kept as they are.
                        if (!string.IsNullOrEmpty(szCidade) && !string.IsNullOrEmpty(szUF))
                        {
                            var rMunicipio = tsContext.C002_Municipios.FirstOrDefault(a => a.C002_Nome.Contains(szCidade) && a.C002_UF.Contains(szUF));

                            if (rMunicipio != null)
                            {
                                szCidade = rMunicipio.C002_Nome;
                                szUF = rMunicipio.C002_UF;
                            }
                        }

                        // An existing employee with the same padded code is left untouched; source
                        // data never updates existing records.
                        if (!tsContext.Funcionários.Any(f => f.Código == szCodigo))
                        {
                            // lstCodigo records the codes added in this run. KindOfDocument must
                            // report Strings.CPFCNPJ.CPF, so an employee without a CPF recognised
                            // as such is not imported at all.
                            if (!lstCodigo.Any(a => a == szCodigo) && szCPF.KindOfDocument() == Strings.CPFCNPJ.CPF)
                            {
                                Funcionários regFuncionario = new Funcionários();
                                regFuncionario.Código = szCodigo;
                                regFuncionario.Bairro = dr["bairro"] == DBNull.Value ? string.Empty : dr["bairro"].ToString().Trim();
                                // The CEP is kept only if it is numeric, then converted to a
                                // number and masked. Example: "01310100" gives 1310100, formatted
                                // as "01.310-100". The leading zero is restored by the mask.
                                regFuncionario.CEP = (string.IsNullOrEmpty(szCEP)) ? string.Empty : !Strings.IsNumeric(szCEP) ? string.Empty : string.Format("{0:00\\.000\\-000}", Convert.ToInt64(szCEP.RemoveCaracterCodigo().SubstringLenght(8, false, Strings.Alignment.Left)));
                                regFuncionario.Cidade = szCidade;
                                regFuncionario.Cliente = string.Empty;
                                regFuncionario.Comissão = 0;
                                // An 11-digit CPF such as "12345678901" is masked as
                                // "123.456.789-01". A non-numeric value is stored as an empty
                                // string.
                                regFuncionario.CPF = (string.IsNullOrEmpty(szCPF)) ? string.Empty : !Strings.IsNumeric(szCPF) ? string.Empty : string.Format("{0:000\\.000\\.000\\-00}", Convert.ToInt64(szCPF));
                                regFuncionario.Data_Cadastro = dr["data_cad"] == DBNull.Value ? DateTime.Now : Convert.ToDateTime(dr["data_cad"]);
                                // The birth date falls back to the registration date, and to the
                                // current time when the registration date is also null.
                                // Convert.ToDateTime throws on unparseable text, which aborts the
                                // import.
                                regFuncionario.Data_Nascimento = dr["data_nasc"].ToString() != string.Empty ? Convert.ToDateTime(dr["data_nasc"]) : dr["data_cad"] == DBNull.Value ? DateTime.Now : Convert.ToDateTime(dr["data_cad"]);
                                regFuncionario.Data_Última_Venda = null;
                                regFuncionario.EMail = dr["email"] == DBNull.Value ? string.Empty : dr["email"].ToString().Trim();
                                // Street and number are joined with a space and passed through
                                // SubstringLenght with 60. When both are null, the result is just
                                // the single space.
                                regFuncionario.Endereço = ((dr["logradouro"] == DBNull.Value ? string.Empty : dr["logradouro"].ToString().Trim()) + " " +
                                                           (dr["numero"] == DBNull.Value ? string.Empty : dr["numero"].ToString().Trim())).SubstringLenght(60, false, Strings.Alignment.Left);
                                regFuncionario.Nome = dr["nome"].ToString().Trim();
                                regFuncionario.Plano_Conta = "310.001.0002";
                                regFuncionario.OBS = dr["obs"] == DBNull.Value ? string.Empty : dr["obs"].ToString().Trim();
                                regFuncionario.RG = dr["rg"] == DBNull.Value ? string.Empty : dr["rg"].ToString().Trim();
                                regFuncionario.Salário = 0;
                                // A 10-digit phone such as "1133334444" is masked as
                                // "(11)3333-4444". Non-numeric values are stored as an empty
                                // string.
                                regFuncionario.Telefone1 = (string.IsNullOrEmpty(szTelefone)) ? string.Empty : !Strings.IsNumeric(szTelefone) ? string.Empty : string.Format("{0:\\(00\\)0000\\-0000}", Convert.ToInt64(szTelefone));
                                regFuncionario.Telefone2 = (string.IsNullOrEmpty(szCelular)) ? string.Empty : !Strings.IsNumeric(szCelular) ? string.Empty : string.Format("{0:\\(00\\)0000\\-0000}", Convert.ToInt64(szCelular));
                                regFuncionario.UF = szUF;
                                regFuncionario.Valor_Última_Venda = 0;
                                regFuncionario.Cargo = (int)Enumeradores.TipoDeCargoDoFuncionario.Vendedor;
                                regFuncionario.Desativado = false;
                                regFuncionario.CaixaPostal = string.Empty;
                                regFuncionario.OutrasFormasDeContato = string.Empty;
                                regFuncionario.Complemento = dr["complemento"] == DBNull.Value ? string.Empty : dr["complemento"].ToString().Trim();

                                tsContext.Funcionários.Add(regFuncionario);

                                lstCodigo.Add(szCodigo);

                                // Saving after each row lets the next row's Any query see this
                                // employee. A validation or update failure surfaces here and
                                // reaches the catch blocks in ImportaBase.
                                tsContext.SaveChanges();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports suppliers following the same flow as Funcionarios. The differences are that the
        /// "cpf" column is split into CPF with RG or CNPJ with state registration, that no CPF
        /// check is required, and that most text fields go through SubstringLenght with fixed sizes
        /// instead of Trim.
        /// </summary>
        private void Fornecedores(DBEntities tsContext)
        {
            string szCodigo = string.Empty;

            string szCPF = string.Empty,
                   szCNPJ = string.Empty,
                   szRG = string.Empty,
                   szIE = string.Empty,
                   szCEP = string.Empty,
                   szEndereco = string.Empty,
                   szCidade = string.Empty,
                   szUF = string.Empty,
                   szTelefone = string.Empty,
                   szCelular = string.Empty;

            List<string> lstCodigo = new List<string>();

            _resetCamposImportacao();

            if (!string.IsNullOrEmpty(model_Db.Fornecedores))
            {
                using (DataTable dataTable = dt = FillDt(model_Db.Fornecedores))
                {
                    AtualizaMensagem("Importando registros de Fornecedores...",string.Empty);

                    foreach (DataRow dr in dt.Rows)
                    {
  						iCount++;

                        AtualizaMensagem(string.Empty, string.Format("Registro {0} de {1}", iCount, dt.Rows.Count));
                    
                        szCodigo = Int32.Parse(dr["codigo"].ToString()).ToString("000000");

                        szEndereco = ((dr["logradouro"] == DBNull.Value ? string.Empty : dr["logradouro"].ToString().Trim()) + " " +
                                      (dr["Numero"] == DBNull.Value ? string.Empty : dr["numero"].ToString().Trim()));

                        // The raw "cpf" text decides the document type. More than 11 characters is
                        // treated as a CNPJ: "12345678000195" has 14 characters and fills szCNPJ
                        // and szIE. "12345678901" has 11 and fills szCPF and szRG. The fields of
                        // the other kind are cleared, so no value carries over from the previous
                        // row.
                        if (dr["cpf"].ToString().Length > 11)
                        {
                            szCPF = string.Empty;
                            szRG = string.Empty;

                            szCNPJ = dr["cpf"] == DBNull.Value ? string.Empty : dr["cpf"].ToString().RemoveIlegalChars();
                            szIE = dr["inscr_est"] == DBNull.Value ? string.Empty : dr["inscr_est"].ToString().Trim();
                        }
                        else
                        {
                            szCNPJ = string.Empty;
                            szIE = string.Empty;

                            szCPF = dr["cpf"] == DBNull.Value ? string.Empty : dr["cpf"].ToString().RemoveIlegalChars();
                            szRG = dr["rg"] == DBNull.Value ? string.Empty : dr["rg"].ToString().Trim();
                        }

                        szCEP = dr["cep"] == DBNull.Value ? string.Empty : dr["cep"].ToString().RemoveIlegalChars();
                        szCidade = dr["cidade"] == DBNull.Value ? string.Empty : dr["cidade"].ToString().Trim();
                        szUF = dr["uf"] == DBNull.Value ? string.Empty : dr["uf"].ToString().Trim();

                        szTelefone = (string.IsNullOrEmpty(dr["fone"].ToString().RemoveIlegalChars())) ? string.Empty : dr["fone"].ToString().RemoveIlegalChars().SubstringLenght(12, false, Strings.Alignment.Left);
                        szCelular = (string.IsNullOrEmpty(dr["celular"].ToString().RemoveIlegalChars())) ? string.Empty : dr["celular"].ToString().RemoveIlegalChars().SubstringLenght(12, false, Strings.Alignment.Left);

                        if (!string.IsNullOrEmpty(szCidade) && !string.IsNullOrEmpty(szUF))
                        {
                            var rMunicipio = tsContext.C002_Municipios.FirstOrDefault(a => a.C002_Nome.Contains(szCidade) && a.C002_UF.Contains(szUF));

                            if (rMunicipio != null)
                            {
                                szCidade = rMunicipio.C002_Nome;
                                szUF = rMunicipio.C002_UF;
                            }
                        }

                        // The supplier is added only when its padded code exists neither in the
                        // database nor in lstCodigo.
                        if (!tsContext.Fornecedores.Any(f => f.Código == szCodigo))
                        {
                            if (!lstCodigo.Any(a => a == szCodigo))
                            {
                                Fornecedores regFornecedor = new Fornecedores();
                                regFornecedor.Código = szCodigo;
                                regFornecedor.Área = null;
                                regFornecedor.Bairro = dr["bairro"] == DBNull.Value ? string.Empty : dr["bairro"].ToString().SubstringLenght(60, false, Strings.Alignment.Left);
                                regFornecedor.CEP = (string.IsNullOrEmpty(szCEP)) ? string.Empty : !Strings.IsNumeric(szCEP) ? string.Empty : string.Format("{0:00\\.000\\-000}", Convert.ToInt64(szCEP.RemoveCaracterCodigo().SubstringLenght(8, false, Strings.Alignment.Left)));
                                // A 14-digit CNPJ such as "12345678000195" is masked as
                                // "12.345.678/0001-95". Convert.ToInt64 drops leading zeros, and
                                // the mask puts them back.
                                regFornecedor.CGC = (string.IsNullOrEmpty(szCNPJ)) ? string.Empty : !Strings.IsNumeric(szCNPJ) ? string.Empty : string.Format("{0:00\\.000\\.000\\/0000\\-00}", Convert.ToInt64(szCNPJ));
                                regFornecedor.Cidade = szCidade;
                                regFornecedor.Contato = dr["contato"] == DBNull.Value ? string.Empty : dr["contato"].ToString().SubstringLenght(60, false, Strings.Alignment.Left);
                                regFornecedor.CPF = (string.IsNullOrEmpty(szCPF)) ? string.Empty : !Strings.IsNumeric(szCPF) ? string.Empty : string.Format("{0:000\\.000\\.000\\-00}", Convert.ToInt64(szCPF));
                                regFornecedor.Data_Cadastro = dr["data_cad"] == DBNull.Value ? DateTime.Now : Convert.ToDateTime(dr["data_cad"]);
                                regFornecedor.EMail = dr["email"] == DBNull.Value ? string.Empty : dr["email"].ToString().Trim();
                                regFornecedor.Endereço = szEndereco.SubstringLenght(60, false, Strings.Alignment.Left);
                                regFornecedor.IE = szIE;
                                regFornecedor.Nome = dr["nome"] == DBNull.Value ? string.Empty : dr["nome"].ToString().SubstringLenght(60, false, Strings.Alignment.Left);
                                regFornecedor.NomeFantasia = dr["nome_reduzido"] == DBNull.Value ? string.Empty : dr["nome_reduzido"].ToString().SubstringLenght(60, false, Strings.Alignment.Left);
                                regFornecedor.OBS = dr["obs"] == DBNull.Value ? string.Empty : dr["obs"].ToString().Trim();
                                regFornecedor.RG = szRG;
                                regFornecedor.Telefone1 = (string.IsNullOrEmpty(szTelefone)) ? string.Empty : !Strings.IsNumeric(szTelefone) ? string.Empty : string.Format("{0:\\(00\\)0000\\-0000}", Convert.ToInt64(szTelefone));
                                regFornecedor.Telefone2 = string.Empty;
                                regFornecedor.Telefone3 = (string.IsNullOrEmpty(szCelular)) ? string.Empty : !Strings.IsNumeric(szCelular) ? string.Empty : string.Format("{0:\\(00\\)0000\\-0000}", Convert.ToInt64(szCelular)); 
                                regFornecedor.FAX = dr["fax"] == DBNull.Value ? string.Empty : dr["fax"].ToString().SubstringLenght(15, false, Strings.Alignment.Left);
                                regFornecedor.UF = szUF;
                                regFornecedor.Plano_Conta = "210.001.0002";
                                regFornecedor.HP = string.Empty;
                                regFornecedor.Saldo = 0;
                                regFornecedor.Valor_Último_Movimento = 0;
                                regFornecedor.Desativado = false;
                                regFornecedor.CaixaPostal = string.Empty;
                                regFornecedor.OutrasFormasDeContato = string.Empty;
                                regFornecedor.Complemento = dr["complemento"] == DBNull.Value ? string.Empty : dr["complemento"].ToString().SubstringLenght(60, false, Strings.Alignment.Left);
                                regFornecedor.Numero = dr["numero"] == DBNull.Value ? string.Empty : dr["numero"].ToString().SubstringLenght(10, false, Strings.Alignment.Left);

                                tsContext.Fornecedores.Add(regFornecedor);

                                lstCodigo.Add(szCodigo);

                                // Per-row save, so each new supplier is visible to the existence
                                // check on the following rows.
                                tsContext.SaveChanges();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports customers with the same flow as Fornecedores, plus the blocked flag, a fax
        /// number and a large set of fixed defaults for the credit and reference fields.
        /// Municipality matching here uses case-insensitive equality instead of Contains.
        /// </summary>
        private void Clientes(DBEntities tsContext)
        {
            string szCodigo = string.Empty;

            string szCPF = string.Empty,
                   szCNPJ = string.Empty,
                   szRG   = string.Empty,
                   szIE = string.Empty,
                   szCEP = string.Empty,
                   szEndereco = string.Empty,
                   szCidade = string.Empty,
                   szUF = string.Empty,
                   szTelefone = string.Empty,
                   szCelular = string.Empty,
                   szFax = string.Empty;

            bool bBloqueado = false;

            List<string> lstCodigo = new List<string>();

            _resetCamposImportacao();

            if (!string.IsNullOrEmpty(model_Db.Clientes))
            {
                using (DataTable dataTable = dt = FillDt(model_Db.Clientes))
                {
                    AtualizaMensagem("Importando registros de Clientes...",String.Empty);

                    foreach (DataRow dr in dt.Rows)
                    {
  						iCount++;
                        AtualizaMensagem(string.Empty, string.Format("Registro {0} de {1}",iCount,dt.Rows.Count));

                        // Convert.ToBoolean throws on a DBNull "bloqueado" value, which stops the
                        // import and rolls back everything.
                        bBloqueado = Convert.ToBoolean(dr["bloqueado"]);

                        // RemoveCaracterCodigo is applied to the code before parsing, and the
                        // result is padded to six digits, so a code such as "42" becomes "000042".
                        szCodigo = Int32.Parse(dr["codigo"].ToString().RemoveCaracterCodigo()).ToString("000000");

                        szEndereco = ((dr["logradouro"] == DBNull.Value ? string.Empty : dr["logradouro"].ToString()) + " " +
                                      (dr["numero"] == DBNull.Value ? string.Empty : dr["numero"].ToString()));

                        if (dr["cpf"].ToString().Length > 11)
                        {
                            szCPF = string.Empty;
                            szRG = string.Empty;

                            szCNPJ = dr["cpf"] == DBNull.Value ? string.Empty : dr["cpf"].ToString().RemoveIlegalChars();
                            szIE = dr["inscr_est"] == DBNull.Value ? string.Empty : dr["inscr_est"].ToString().Trim();
                        }
                        else
                        {
                            szCNPJ = string.Empty;
                            szIE = string.Empty;

                            szCPF = dr["cpf"] == DBNull.Value ? string.Empty : dr["cpf"].ToString().RemoveIlegalChars();
                            szRG = dr["rg"] == DBNull.Value ? string.Empty : dr["rg"].ToString().Trim();
                        }

                        // Unlike the other importers, the CEP is passed through SubstringLenght
                        // with 8 here, before the numeric check, rather than at formatting time.
                        szCEP = dr["cep"] == DBNull.Value || dr["cep"].ToString() == string.Empty ? string.Empty : dr["cep"].ToString().RemoveIlegalChars().SubstringLenght(8, false, Strings.Alignment.Left);
                        szCidade = dr["cidade"] == DBNull.Value ? string.Empty : dr["cidade"].ToString().Trim();
                        szUF = dr["uf"] == DBNull.Value ? string.Empty : dr["uf"].ToString().Trim();

                        szTelefone = (string.IsNullOrEmpty(dr["fone"].ToString().RemoveIlegalChars())) ? string.Empty : dr["fone"].ToString().RemoveIlegalChars().SubstringLenght(12, false, Strings.Alignment.Left);
                        szFax = (string.IsNullOrEmpty(dr["fax"].ToString().RemoveIlegalChars())) ? string.Empty : dr["fax"].ToString().RemoveIlegalChars().SubstringLenght(12, false, Strings.Alignment.Left);
                        szCelular = (string.IsNullOrEmpty(dr["celular"].ToString().RemoveIlegalChars())) ? string.Empty : dr["celular"].ToString().RemoveIlegalChars().SubstringLenght(12, false, Strings.Alignment.Left);

                        if (!string.IsNullOrEmpty(szCidade) && !string.IsNullOrEmpty(szUF))
                        {
                            // Requires the name and UF to match in full, ignoring case. For
                            // example "sao paulo" matches "SAO PAULO" but not "SAO PAULO CAPITAL".
                            // With Contains, as in the other importers, the longer name would also
                            // match.
                            var rMunicipio = tsContext.C002_Municipios.FirstOrDefault(a => a.C002_Nome.ToUpper() == szCidade.ToUpper() && a.C002_UF.ToUpper() == szUF.ToUpper());

                            if (rMunicipio != null)
                            {
                                szCidade = rMunicipio.C002_Nome;
                                szUF = rMunicipio.C002_UF;
                            }
                        }

                        if (!tsContext.Clientes.Any(f => f.Código == szCodigo))
                        {
                            if (!lstCodigo.Any(a => a == szCodigo))
                            {
                                Clientes regCliente = new Clientes();
                                regCliente.Código = szCodigo;
                                regCliente.Área = string.Empty;
                                regCliente.Arquivo_Morto = false;
                                regCliente.Bairro = dr["bairro"] == DBNull.Value ? string.Empty : dr["bairro"].ToString().SubstringLenght(30, false, Strings.Alignment.Left);
                                regCliente.Bloqueado = bBloqueado;
                                regCliente.Bloqueio_Automático = false;
                                regCliente.CaixaPostal = string.Empty;
                                regCliente.Carência = 0;
                                // The masked CEP follows the same example as for employees:
                                // "01310100" becomes "01.310-100".
                                regCliente.CEP = (string.IsNullOrEmpty(szCEP)) ? string.Empty : !Strings.IsNumeric(szCEP) ? string.Empty : string.Format("{0:00\\.000\\-000}", Convert.ToInt64(szCEP.RemoveCaracterCodigo()));
                                regCliente.CGC = (string.IsNullOrEmpty(szCNPJ)) ? string.Empty : !Strings.IsNumeric(szCNPJ) ? string.Empty : string.Format("{0:00\\.000\\.000\\/0000\\-00}", Convert.ToInt64(szCNPJ));
                                regCliente.Cheque = false;
                                regCliente.Cidade = szCidade;
                                regCliente.ClienteEspecial = false;
                                regCliente.Complemento = dr["complemento"] == DBNull.Value ? string.Empty : dr["complemento"].ToString().Trim().SubstringLenght(60, false, Strings.Alignment.Left);
                                regCliente.Contato = dr["contato"] == DBNull.Value ? string.Empty : dr["contato"].ToString().Trim().SubstringLenght(20, false, Strings.Alignment.Left);
                                regCliente.CPF = (string.IsNullOrEmpty(szCPF)) ? string.Empty : !Strings.IsNumeric(szCPF) ? string.Empty : string.Format("{0:000\\.000\\.000\\-00}", Convert.ToInt64(szCPF));
                                regCliente.Data_Cadastro = dr["data_cad"] == DBNull.Value ? DateTime.Now : Convert.ToDateTime(dr["data_cad"]);
                                regCliente.Data_Nascimento = dr["data_nasc"].ToString() != string.Empty ? Convert.ToDateTime(dr["data_nasc"]) : dr["data_cad"] == DBNull.Value ? DateTime.Now : Convert.ToDateTime(dr["data_cad"]);
                                regCliente.EMail = dr["email"] == DBNull.Value ? string.Empty : dr["email"].ToString().Trim();
                                regCliente.Endereço = szEndereco.Trim().SubstringLenght(60, false, Strings.Alignment.Left);
                                regCliente.Estado_Civil = "SOLTEIRO(A)";
                                regCliente.HP = string.Empty;
                                // An empty state registration is stored as "ISENTO"; otherwise the
                                // value is passed through SubstringLenght with 18.
                                regCliente.IE = (string.IsNullOrEmpty(szIE) ? "ISENTO" : (szIE as string).SubstringLenght(18, false, Strings.Alignment.Left));
                                regCliente.Limite = 0;
                                regCliente.Nome = dr["nome"] == DBNull.Value ? string.Empty : dr["nome"].ToString().Trim().SubstringLenght(60, false, Strings.Alignment.Left);
                                regCliente.Nome_Mãe = string.Empty;
                                regCliente.Nome_Pai = string.Empty;
                                regCliente.Nacionalidade = string.Empty;
                                regCliente.Naturalidade = string.Empty;
                                regCliente.Numero = dr["numero"] == DBNull.Value ? string.Empty : dr["numero"].ToString().Trim().SubstringLenght(10, false, Strings.Alignment.Left);
                                regCliente.OBS = dr["obs"] == DBNull.Value ? string.Empty : dr["obs"].ToString().Trim();
                                regCliente.OutrasFormasDeContato = string.Empty;
                                regCliente.Prazo = "V";
                                regCliente.Renda_Mensal = 0;
                                regCliente.Referência_Financeira_Agência = string.Empty;
                                regCliente.Referência_Financeira_Banco = string.Empty;
                                regCliente.Referência_Financeira_Conta_Corrente = string.Empty;
                                regCliente.Referência_Financeira_Estabelecimento1 = string.Empty;
                                regCliente.Referência_Financeira_Estabelecimento2 = string.Empty;
                                regCliente.Referência_Financeira_Telefone1 = string.Empty;
                                regCliente.Referência_Financeira_Telefone2 = string.Empty;
                                regCliente.Referência_Financeira_Telefone3 = string.Empty;
                                regCliente.Referência_Financeira_Telefone4 = string.Empty;
                                regCliente.Referência_Financeira_Telefone5 = string.Empty;
                                regCliente.Referência_Pessoal_Nome1 = string.Empty;
                                regCliente.Referência_Pessoal_Nome2 = string.Empty;
                                regCliente.Referência_Pessoal_Telefone1 = string.Empty;
                                regCliente.Referência_Pessoal_Telefone2 = string.Empty;
                                regCliente.Referência_Pessoal_Telefone3 = string.Empty;
                                regCliente.Referência_Pessoal_Telefone4 = string.Empty;
                                // Only RGs longer than 18 characters go through SubstringLenght;
                                // shorter values are stored unchanged.
                                regCliente.RG = (szRG.Length > 18) ? szRG.SubstringLenght(18, false, Strings.Alignment.Left)  : szRG;
                                regCliente.Requisição = false;
                                regCliente.Telefone1 = (string.IsNullOrEmpty(szTelefone)) ? string.Empty : !Strings.IsNumeric(szTelefone) ? string.Empty : string.Format("{0:\\(00\\)0000\\-0000}", Convert.ToInt64(szTelefone));
                                regCliente.Telefone2 = (string.IsNullOrEmpty(szFax)) ? string.Empty : !Strings.IsNumeric(szFax) ? string.Empty : string.Format("{0:\\(00\\)0000\\-0000}", Convert.ToInt64(szFax));
                                regCliente.Telefone3 = (string.IsNullOrEmpty(szCelular)) ? string.Empty : !Strings.IsNumeric(szCelular) ? string.Empty : string.Format("{0:\\(00\\)0000\\-0000}", Convert.ToInt64(szCelular));
                                regCliente.UF = szUF;
                                regCliente.Vale_Cliente = false;
                                regCliente.Vale_Frete = false;
                                regCliente.Valor_Último_Movimento = 0;
                                regCliente.Valor_Último_Pagto = 0;
                                regCliente.Vecto_Até_Dia1 = 0;
                                regCliente.Vecto_Até_Dia2 = 0;
                                regCliente.Vecto_Dia1 = 0;
                                regCliente.Vecto_Dia2 = 0;
                                regCliente.Vecto_Todo_Dia = 0;
                                regCliente.Vem_Pagar = false;

                                tsContext.Clientes.Add(regCliente);

                                lstCodigo.Add(szCodigo);

                                tsContext.SaveChanges();
                            }
                        }
                    }
                }                
            }
        }

        /// <summary>
        /// Imports units of measure and records every source unit code in Units, including codes
        /// that already existed in C003_UnidadesDeMedida. Produtos relies on this list to decide
        /// which unit a product keeps.
        /// </summary>
        private void UnidadeMedida(DBEntities tsContext)
        {
            string szCodigo = string.Empty;

            // A new list is created even when no unit query is configured. In that case Units
            // stays empty, and every product is given the unit "UN".
            Units = new List<string>();

            _resetCamposImportacao();

            if (!string.IsNullOrEmpty(model_Db.UnidadesMedida))
            {
                using (DataTable dataTable = dt = FillDt(model_Db.UnidadesMedida))
                {
                    AtualizaMensagem("Importando registros de Unidade de Medidas...",string.Empty);

                    foreach (DataRow dr in dt.Rows)
                    {
  						iCount++;

                        AtualizaMensagem(string.Empty, string.Format("Registro {0} de {1}", iCount, dt.Rows.Count));
                      
                        szCodigo = dr["codigo"].ToString().Trim();

                        // A unit code already in the table is not added again. Its description
                        // also stays as it was, since existing records are never updated.
                        if (!tsContext.C003_UnidadesDeMedida.Any(u => u.C003_Unidade == szCodigo))
                        {
                            Model.C003_UnidadesDeMedida regUnidadeMedida = new Model.C003_UnidadesDeMedida();
                            regUnidadeMedida.C003_Unidade = szCodigo;
                            regUnidadeMedida.C003_Descricao = (dr["descricao"] == DBNull.Value) ? szCodigo.Trim() : dr["descricao"].ToString().Trim();

                            tsContext.C003_UnidadesDeMedida.Add(regUnidadeMedida);
                        }

                        // Keeps Units free of duplicates when the source repeats a code.
                        if (!Units.Any(a => a == szCodigo))
                        {
                            Units.Add(szCodigo);
                        }

                        // Runs for every row, even when nothing was added, so a unit added by this
                        // row is found by the Any check on the next row.
                        tsContext.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Imports products. The product code is built from the barcode or the source code, and the
        /// unit, tax situation, CST and CFOP links are derived from each row. Group and subgroup
        /// are resolved to numeric codes. Each new product is saved together with its CFOP links. A
        /// product is skipped when its description or its code already exists in the database or
        /// earlier in this run.
        /// </summary>
        private void Produtos(DBEntities tsContext)
        {
            string szCodigo = string.Empty;

            List<string> lstCodigo = new List<string>();
            List<string> lstDescricao = new List<string>();

            _resetCamposImportacao();

            if (!string.IsNullOrEmpty(model_Db.Produtos))
            {
                using (DataTable dataTable = dt = FillDt(model_Db.Produtos))
                {
                    AtualizaMensagem("Importando registros de Produtos...", string.Empty);

                    foreach (DataRow dr in dt.Rows)
                    {
   						iCount++;

                        AtualizaMensagem(string.Empty, string.Format("Registro {0} de {1}", iCount, dt.Rows.Count));

                        // Holds up to two CFOP links for this product, one for within the state
                        // and one for outside it. It is attached to the product below, so the
                        // links are saved together with it.
                        EntityCollection<Model.R001_ProdutosComercializados_CFOP> colCFOP = new EntityCollection<Model.R001_ProdutosComercializados_CFOP>();

                        // Atribuições de campos
                        // Código de Barra e Código do Produto
                        string szCodigoBarra = dr["codigo_barra"].ToString().RemoveCaracterCodigo();
                        string SzCodigoProd = dr["codigo"].ToString().RemoveCaracterCodigo();

						// Code selection, traced. An empty barcode with source code "123" gives
						// "00000000000123". A 13-character barcode is shorter than 14, so the
						// padded source code is used instead. A barcode of 14 or more characters
						// is used as the code unchanged.
						szCodigo = string.IsNullOrEmpty(szCodigoBarra) ? Convert.ToInt32(SzCodigoProd).ToString("00000000000000") : (szCodigoBarra.Length < 14) ? Convert.ToInt64(SzCodigoProd).ToString("00000000000000") : szCodigoBarra;
                        // The unit falls back to "UN" when the column is null or blank, or when
                        // its trimmed value is not in Units. A product with unit "KG" keeps it
                        // only if UnidadeMedida saw "KG" in the source.
                        string szUnidadeMedida = dr["unid_med"] == DBNull.Value ? "UN" : (string.IsNullOrEmpty(dr["unid_med"].ToString().Trim()) ? "UN" : (!Units.Any(a => a == dr["unid_med"].ToString().Trim())? "UN" : dr["unid_med"].ToString().Trim()));
                        string szNome = dr["nome"].ToString();
                        
                        
                        // Situação Tributária, Substituição e Isento
                        string szSituacaoTributaria = string.Empty;

                        //Pegar o valor do codigo de tributação
                        string szCodigoTributacao = string.IsNullOrEmpty(dr["cst_tributacao"].ToString()) ? "60" : Convert.ToInt32(dr["cst_tributacao"]).ToString("00");
                        
                        // Mapping from the two flags: neither set gives "TT"; substituicao only
                        // gives "FF"; both set gives "II". isento set without substituicao matches
                        // no branch, so the situation stays an empty string.
                        if (!Convert.ToBoolean(dr["substituicao"]) && !Convert.ToBoolean(dr["isento"]))
                        {
                            szSituacaoTributaria = "TT";
                        }
                        else if (!Convert.ToBoolean(dr["isento"]) && Convert.ToBoolean(dr["substituicao"]))
                        {
                            szSituacaoTributaria = "FF";
                        }
                        else if (Convert.ToBoolean(dr["isento"]) && Convert.ToBoolean(dr["substituicao"]))
                        {
                           szSituacaoTributaria = "II";
                        }

                        // Verifica se o CFOP existe na tabela S010
                        string szCfop_Dentro = string.IsNullOrEmpty(dr["cfop_dentro"].ToString().RemoveIlegalChars()) ? "5.102" : string.Format("{0:0\\.000}", Convert.ToInt64(dr["cfop_dentro"].ToString().RemoveIlegalChars()));

                        // The source CFOP is passed through RemoveIlegalChars and masked. For
                        // example "5102" becomes 5102, formatted as "5.102". An empty value
                        // defaults to "5.102", or to "6.102" for the out-of-state one. A link is
                        // added only when that CFOP exists in S010_CFOP; otherwise it is left out
                        // without any message.
                        if (tsContext.S010_CFOP.Any(s => s.S010_ID == szCfop_Dentro))
                        {
                            colCFOP.Add(new Model.R001_ProdutosComercializados_CFOP() { IDProduto = szCodigo, R001_IsDentroUF = true, S010_ID = szCfop_Dentro });
                        }

                        string szCfop_Fora = string.IsNullOrEmpty(dr["cfop_fora"].ToString().RemoveIlegalChars()) ? "6.102" : string.Format("{0:0\\.000}", Convert.ToInt64(dr["cfop_fora"].ToString().RemoveIlegalChars()));

                        if (tsContext.S010_CFOP.Any(s => s.S010_ID == szCfop_Fora))
                        {
                            colCFOP.Add(new Model.R001_ProdutosComercializados_CFOP() { IDProduto = szCodigo, R001_IsDentroUF = false, S010_ID = szCfop_Fora });
                        }

                        // Buscar o Grupo
                        string szGrupo = dr["grupo"].ToString();

                        // A numeric group value is used as the code directly. A text value is
                        // looked up by description, and when nothing matches the result is null.
                        if (!Strings.IsNumeric(szGrupo))
                        {
                            szGrupo = tsContext.Database.SqlQuery<string>("SELECT CAST(Código AS VARCHAR(10)) FROM Grupos WHERE Descrição = {0}", szGrupo).FirstOrDefault();
                        }

                        // Buscar sub-grupo
                        string szSubGrupo = dr["grupo"].ToString();

                        if (!Strings.IsNumeric(szSubGrupo))
                        {
                            szSubGrupo = tsContext.Database.SqlQuery<string>("SELECT CAST(Código AS VARCHAR(10)) FROM SubGrupos WHERE Descrição = {0}", szSubGrupo).FirstOrDefault();
                        }

                        // A product matching an existing one by description or by code is skipped
                        // entirely. Its CFOP links are built but never saved.
                        if (!tsContext.Produtos.Any(e => e.Descrição == szNome || e.Código == szCodigo))
                        {
                            if (!lstCodigo.Contains(szCodigo) && !lstDescricao.Contains(szNome))
                            {
                                Model.Produtos regProduto = new Model.Produtos();
                                regProduto.Aplicação = string.Empty;
                                regProduto.Comissão = false;
                                regProduto.Composto = false;
                                regProduto.OBS = string.Empty;
                                regProduto.Percentual_Desconto = 0;
                                regProduto.Qtde_Máxima = 0;
                                regProduto.Qtde_Mínima = 0;
                                regProduto.Serviço = false;
                                regProduto.Valor_Custo_Médio = 0;
                                regProduto.Venda_Média_Trimestral = 0;
                                regProduto.Arquivo_Morto = false;
                                regProduto.QtdeMaximaPorItemECF = 0;
                                regProduto.Qtde_Almoxarifado = 0;
                                regProduto.QtdeFixaPrateleira = 0;

                                regProduto.Código = szCodigo;
                                regProduto.CodigoDeBarra = szCodigoBarra;
                                regProduto.Alíquota = dr["tributacao"] == DBNull.Value ? 0 : Convert.ToDouble(dr["tributacao"]);
                                regProduto.Decimais = false;
                                regProduto.Desconto = false;
                                regProduto.Descrição = szNome.Trim().SubstringLenght(60, false, Strings.Alignment.Left);
                                // int.Parse throws when the group lookup returned null or any
                                // non-numeric text, and that failure rolls back the whole import.
                                // The same applies to SubGrupo below.
                                regProduto.Grupo = int.Parse(szGrupo);
                                regProduto.Qtde_Atual = 0;
                                regProduto.Qtde_Vendida = 0;
                                regProduto.Situação_Tributária = szSituacaoTributaria;
                                regProduto.Unidade = szUnidadeMedida;
                                regProduto.Valor_Custo = dr["preco_custo"] == DBNull.Value ? 0 : Convert.ToDouble(dr["preco_custo"]);
                                regProduto.Valor_Venda = dr["preco_unit"] == DBNull.Value ? 0 : Convert.ToDecimal(dr["preco_unit"]);
                                // An empty CST column was already turned into "60" above, and a
                                // numeric one was formatted with two digits, for example 0 becomes
                                // "00". Entrada and Saida are both set from this same value.
                                regProduto.CST_Entrada = szCodigoTributacao.ToString() == string.Empty ? "60" : ((string)(szCodigoTributacao)).SubstringLenght(2, false, Strings.Alignment.Left);
                                regProduto.CST_Saida = szCodigoTributacao.ToString() == string.Empty ? "60" : ((string)(szCodigoTributacao)).SubstringLenght(2, false, Strings.Alignment.Left);
                                regProduto.OrigemDaCompra = 0;
                                regProduto.MargemDeLucro = 0;
                                regProduto.IsCombustivel = false;
                                regProduto.TipoDeItemParaSPEDFISCAL = "00";
                                regProduto.IAT = "A";
                                regProduto.IPPT = "T";
                                regProduto.TipoTributacao_PISCOFINS = "N";
                                regProduto.PISCOFINS_CST_Entrada = "60";
                                regProduto.PISCOFINS_CST_Saida = "01";
                                // An NCM longer than 8 characters is stored as an empty string
                                // instead of being shortened.
                                regProduto.NCM = dr["codigo_ncm"] == DBNull.Value ? string.Empty : (dr["codigo_ncm"].ToString().Length > 8 ? string.Empty : dr["codigo_ncm"].ToString());
                                regProduto.BonificacaoBrinde_Tipo = "U";
                                regProduto.BonificacaoBrinde_IsPermitir = false;
                                regProduto.BonificacaoBrinde_Pontos = 0;
                                regProduto.BonificacaoBrinde_Qtde = 0;
                                regProduto.TaxaDoICMSDePauta = 0;
                                regProduto.ValorDePauta = 0;
                                regProduto.COFINS_CST_Entrada = "60";
                                regProduto.COFINS_CST_Saida = "01";
                                regProduto.SubGrupo = int.Parse(szSubGrupo);
                                // Attaching the collection makes SaveChanges insert the product
                                // and its CFOP link rows together. Each link already carries the
                                // product code as IDProduto.
                                regProduto.R001_ProdutosComercializados_CFOP = colCFOP;

                                tsContext.Produtos.Add(regProduto);

                                lstCodigo.Add(szCodigo);
                                lstDescricao.Add(szNome);

                                // Per-row save, so the database duplicate check on the next row
                                // sees this product.
                                tsContext.SaveChanges();
                            }
                        }
                    }
                }
            }
        }

        #region Interface

        /// <summary>
        /// Updates the two progress lines independently. An empty or null argument leaves that line
        /// unchanged, which is why the importers pass string.Empty for the line they are not
        /// updating. Each line that changes raises its own notification.
        /// </summary>
        protected void AtualizaMensagem(string szMessage1, string szMessage2)
        {
            if (!string.IsNullOrEmpty(szMessage1))
            {
                Info_Linha1 = szMessage1;
                
                OnPropertyChanged("Info_Linha1");
            }

            if (!string.IsNullOrEmpty(szMessage2))
            {
                Info_Linha2 = szMessage2;

                OnPropertyChanged("Info_Linha2");
            }
        }

        #endregion

        /// <summary>
        /// Prepares the shared state before each table: the progress counter restarts at 0, and the
        /// shared dt is reset so no rows or columns carry over from the previous table.
        /// </summary>
        protected void _resetCamposImportacao()
        {
            iCount = 0;

            dt.Reset();
        }
    }
}
