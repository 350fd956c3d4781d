/*
 * Static helpers over the TechAdmin Entity Framework context and raw ADO.NET. Save, Delete and
 * ExecuteQuery each open a fresh DBModel_TechAdmin with its own ReadCommitted transaction and
 * commit on success. On other failures they roll back and rethrow, and they turn a validation
 * failure into a plain Exception that names the first bad property. The remaining methods read the
 * server clock, return readers or a DataTable, and log errors to C011_ErrorManager. One also
 * deletes a C042_RecursosTPPlus tree by collecting ids child-first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public static class DbFenteDex
    {
        public static void Save<T>(T model) where T : class
        {
            using (var oDb = new DBModel_TechAdmin())
            using (var transaction = oDb.Database.BeginTransaction(IsolationLevel.ReadCommitted))
                try
                {
                    // AddOrUpdate matches on the primary key: it inserts when no row has the
                    // model's key and otherwise updates the existing row.
                    oDb.Set<T>().AddOrUpdate(model);
                    oDb.SaveChanges();
                    transaction.Commit();
                }
                catch (DbEntityValidationException ex)
                {
                    // Only the first validation error is reported, because the throw inside the
                    // loops leaves at the first item.
                    foreach (var eve in ex.EntityValidationErrors)
                        foreach (var error in eve.ValidationErrors)
                            throw new Exception("Entity error property: " + error.PropertyName + " error: " + error.ErrorMessage);
                }

                catch
                {
                    // The transaction is rolled back explicitly before the rethrow, and a bare
                    // throw keeps the original stack trace.
                    transaction.Rollback();
                    throw;
                }
        }
        /// <summary>
        /// Removes the model in its own ReadCommitted transaction; the model is attached to this new
        /// context first, so it must not be tracked by another one.
        /// </summary>
        public static void Delete<T>(T model) where T : class
        {
            using (var oDb = new DBModel_TechAdmin())
            using (var transaction = oDb.Database.BeginTransaction(IsolationLevel.ReadCommitted))
                try
                {
                    // Attach marks the detached model as Unchanged so that Remove can mark it
                    // Deleted; Remove on an untracked entity would throw.
                    oDb.Set<T>().Attach(model);
                    oDb.Set<T>().Remove(model);
                    oDb.SaveChanges();
                    transaction.Commit();
                }
                catch (DbEntityValidationException ex)
                {
                    foreach (var eve in ex.EntityValidationErrors)
                        foreach (var error in eve.ValidationErrors)
                            throw new Exception("Entity error property: " + error.PropertyName + " error: " + error.ErrorMessage);
                }

                catch
                {
                    transaction.Rollback();
                    throw;
                }
        }
        public static void ExecuteQuery(string query)
        {
            using (var oDb = new DBModel_TechAdmin())
            using (var transaction = oDb.Database.BeginTransaction(IsolationLevel.ReadCommitted))
                try
                {
                    oDb.Database.ExecuteSqlCommand(query, new object[] { });
                    transaction.Commit();
                }
                catch (DbEntityValidationException ex)
                {
                    foreach (var eve in ex.EntityValidationErrors)
                        foreach (var error in eve.ValidationErrors)
                            throw new Exception("Entity error property: " + error.PropertyName + " error: " + error.ErrorMessage);
                }

                catch
                {
                    transaction.Rollback();
                    throw;
                }
        }
        public static DateTime GetDateTimeDb()
        {
            using (var oDb = new DBModel_TechAdmin())
            {
                oDb.Database.Connection.Open();
                DbCommand command = oDb.Database.Connection.CreateCommand();
                // GETDATE() returns the database server's local clock, so the result follows that
                // host's time zone, not this machine's.
                command.CommandText = "SELECT GETDATE()";
                return (DateTime)command.ExecuteScalar();
            }
        }
        public static SqlDataReader GetSqlresult(string connection, string query)
        {
            var conn = new SqlConnection(connection);
            var cmd = new SqlCommand(query, conn);
            cmd.Connection.Open();
            // With CloseConnection, disposing the returned reader closes the connection, so
            // callers must dispose it.
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }
        public static DbDataReader GetSqlresult(DbCommand command, string query)
        {
            // Open throws if the command's connection is already open, so it must arrive closed;
            // as above, closing the reader closes it.
            command.Connection.Open();
            command.CommandText = query;
            return command.ExecuteReader(CommandBehavior.CloseConnection);
        }
        public static void GravarErroDb
            (int iUserId, string szUserName, string szMachineIp,
             string szMensagem, string szErroOrigem, string szStackTrace,
             string versao)
        {
            using (var oDb = new DBModel_TechAdmin())
                try
                {
                    // C003_ID receives the user id, and the timestamp is this machine's
                    // DateTime.Now, not the database clock.
                    var errorDb = new C011_ErrorManager
                    {
                        C003_ID = iUserId,
                        C011_DataHora_Reportado = DateTime.Now,
                        C011_IP = szMachineIp,
                        C011_Mensagem = szMensagem,
                        C011_NomeComputador = Environment.MachineName,
                        C011_NomeDoSistema = "FenteDex.Admin",
                        C011_NomeUsuario = szUserName,
                        C011_Origem = szErroOrigem,
                        C011_SO = Environment.OSVersion.VersionString,
                        C011_StackTrace = szStackTrace,
                        C011_VersaoDoSistema = versao
                    };

                    // Failures inside the try, including a failed SaveChanges, are swallowed so
                    // that logging an error does not raise a second one.
                    oDb.C011_ErrorManager.Add(errorDb);
                    oDb.SaveChanges();
                }
                catch
                {
                    //ignored
                }
        }
        public static DataTable SqlConnectinResult(string query, string dataBase, string server)
        {
            // A null server or database becomes an empty string before the connection string is
            // built.
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = server ?? string.Empty,
                InitialCatalog = dataBase ?? string.Empty,
                UserID = "sa",
                Password = "<password>"
            };
            using (var conn = new SqlConnection(builder.ConnectionString))
            {
                using (var command = new SqlCommand(query, conn))
                {
                    command.Connection.Open();
                    var reader = command.ExecuteReader();
                    var dataTable = new DataTable();
                    // Load reads every row into memory before the using blocks dispose the
                    // connection, so the returned table stays usable afterwards.
                    dataTable.Load(reader);
                    return dataTable;
                }
            }
        }

        /// <summary>
        /// Walks the child tree depth-first and returns ids in post-order: each child's descendants
        /// come before the child, and the root passed in is left out. For root R with children A
        /// (whose child is B) and C, the queue is B, A, C.
        /// </summary>
        public static Queue<Guid> ForDelete(C042_RecursosTPPlus c042Recursos)
        {
            var guidQueueForDelete = new Queue<Guid>();

            foreach (C042_RecursosTPPlus filho in c042Recursos.C042_RecursosTpPlusFilhos)
            {
                foreach (Guid guid in ForDelete(filho))
                    guidQueueForDelete.Enqueue(guid);

                guidQueueForDelete.Enqueue(filho.C042_Id);
            }

            return guidQueueForDelete;
        }

        public static void DeleteDependenceObjects(C042_RecursosTPPlus recurso)
        {
            Queue<Guid> guidQueueForDelete = ForDelete(recurso);
            guidQueueForDelete.Enqueue(recurso.C042_Id);

            using (var oDb = new DBModel_TechAdmin())
            {
                // Select is lazy, so each Find runs as the foreach enumerates and loads the row
                // into this context so Remove can track it. All removals then go out in the single
                // SaveChanges.
                IEnumerable<C042_RecursosTPPlus> recursos = guidQueueForDelete.Select(guid => oDb.C042_RecursosTpPlus.Find(guid));
                foreach (C042_RecursosTPPlus rec in recursos)
                    oDb.C042_RecursosTpPlus.Remove(rec);
                oDb.SaveChanges();
            }
        }
    }
}
