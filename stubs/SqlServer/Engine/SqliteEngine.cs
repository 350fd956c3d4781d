// Stand-in for Microsoft SQL Server (engine part): runs T-SQL batches, parsed with ScriptDom, on SQLite.
// Each database is a SQLite file <name>.sqlite in the data folder (master too). dbo.T is the SQLite table
// "T", schema.T is "schema.T"; identity columns are kept in __tsql_identity, catalog views are TEMP views.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace FenteDex.Stubs.SqlServer
{
    public sealed partial class SqliteEngine : ISqlEngine
    {
        public const string ProductVersion = "16.0.1000.6";
        public const string Version = "Microsoft SQL Server 2022 (RTM) - " + ProductVersion + " (X64) Developer Edition (stand-in on SQLite)";
        readonly string folder;
        static readonly object FileLock = new object();
        // Identity values handed out by this process, per database file and table: sessions whose transactions
        // do not see each other's rows yet still get distinct values, as SQL Server's identity does.
        static readonly Dictionary<string, long> Issued = new Dictionary<string, long>();
        // The open client sessions (sysprocesses, KILL).
        static readonly System.Collections.Concurrent.ConcurrentDictionary<int, Session> Sessions = new System.Collections.Concurrent.ConcurrentDictionary<int, Session>();
        static string IdentityKey(State st, string table) => (st.Conn.DataSource + "|" + table).ToLowerInvariant();

        /// <summary>Forgets the identity values handed out for a table (null: all tables of the database).</summary>
        static void ForgetIdentity(State st, string table, string path = null)
        {
            var prefix = ((path ?? st.Conn.DataSource) + "|" + table).ToLowerInvariant();
            lock (Issued) foreach (var k in Issued.Keys.Where(k => table == null ? k.StartsWith(prefix) : k == prefix).ToList()) Issued.Remove(k);
        }

        public SqliteEngine(string dataFolder)
        {
            folder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(folder);
            if (DbPath("msdb") == null)
            {
                // msdb: the backup history (written by BACKUP) and the policy objects that server-management clients read.
                CreateDatabase("msdb");
                var session = new Session { Database = "msdb", Internal = true };
                try { foreach (var _ in Execute(session, MsdbScript, null)) { } }
                finally { Close(session); }
            }
        }

        const string MsdbScript = @"CREATE TABLE dbo.backupset (backup_set_id INT IDENTITY(1,1) PRIMARY KEY, name NVARCHAR(128), database_name NVARCHAR(128), server_name NVARCHAR(128),
    machine_name NVARCHAR(128), type CHAR(1), backup_start_date DATETIME, backup_finish_date DATETIME, backup_size NUMERIC(20,0), compressed_backup_size NUMERIC(20,0),
    is_copy_only BIT, has_backup_checksums BIT, recovery_model NVARCHAR(60), database_creation_date DATETIME, physical_device_name NVARCHAR(260));
CREATE TABLE dbo.syspolicy_system_health_state (health_state_id BIGINT IDENTITY(1,1) PRIMARY KEY, policy_id INT, last_run_date DATETIME, target_query_expression_with_id NVARCHAR(400),
    target_query_expression NVARCHAR(MAX), result BIT);
GO
CREATE FUNCTION dbo.fn_syspolicy_is_automation_enabled() RETURNS BIT AS BEGIN RETURN (SELECT CAST(0 AS BIT)) END";

        /// <summary>What the engine keeps per client connection (Session.EngineState).</summary>
        internal sealed class State
        {
            public SqliteConnection Conn;
            public string Database;
            public Session Session;
            public bool CatalogReady;
            public readonly HashSet<string> NoCheck = new HashSet<string>(StringComparer.OrdinalIgnoreCase);   // ALTER TABLE ... NOCHECK CONSTRAINT
            public ICollection<string> Updated;   // columns of the UPDATE whose trigger runs (UPDATE(col))
            public readonly Dictionary<string, (object Value, string Type)> Vars = new Dictionary<string, (object, string)>(StringComparer.OrdinalIgnoreCase);
            public readonly Dictionary<string, long> NextId = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
            public readonly Dictionary<string, long> IdIncrement = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);

            public string VariableType(string name) => Vars.TryGetValue(name, out var v) ? v.Type : null;

            public List<(string Name, string Type)> Columns(string local)
            {
                var list = new List<(string, string)>();
                using var cmd = Conn.CreateCommand();
                cmd.CommandText = "SELECT name, type FROM pragma_table_info(@t)";
                cmd.Parameters.AddWithValue("@t", local);
                using var r = cmd.ExecuteReader();
                while (r.Read()) list.Add((r.GetString(0), r.GetString(1)));
                return list;
            }

            public string ColumnType(string local, string col) =>
                Columns(local).FirstOrDefault(c => c.Name.Equals(col, StringComparison.OrdinalIgnoreCase)).Type;
        }

        // ---------- databases and connections ----------

        string DbPath(string name)
        {
            var file = Directory.EnumerateFiles(folder, "*.sqlite")
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals(name, StringComparison.OrdinalIgnoreCase));
            return file ?? (name.Equals("master", StringComparison.OrdinalIgnoreCase) ? Path.Combine(folder, "master.sqlite") : null);
        }

        IEnumerable<string> DatabaseNames() =>
            new[] { "master" }.Concat(Directory.EnumerateFiles(folder, "*.sqlite").Select(Path.GetFileNameWithoutExtension)
                .Where(n => !n.Equals("master", StringComparison.OrdinalIgnoreCase)).OrderBy(n => n, StringComparer.OrdinalIgnoreCase));

        State GetState(Session session)
        {
            if (session.EngineState is State st && st.Database.Equals(session.Database, StringComparison.OrdinalIgnoreCase)) return st;
            var previous = session.EngineState as State;
            previous?.Conn.Dispose();
            var path = DbPath(session.Database) ?? throw new SqlServerException(4060, $"Cannot open database \"{session.Database}\" requested by the login. The login failed.", 11);
            st = new State { Database = Path.GetFileNameWithoutExtension(path), Session = session };
            if (st.Database.Equals("master", StringComparison.OrdinalIgnoreCase)) st.Database = "master";
            st.Conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false, DefaultTimeout = 30 }.ToString());
            st.Conn.Open();
            Exec(st, "PRAGMA journal_mode = WAL; PRAGMA foreign_keys = ON; CREATE TABLE IF NOT EXISTS __tsql_identity(tbl TEXT PRIMARY KEY COLLATE NOCASE, col TEXT, seed INTEGER, incr INTEGER, last INTEGER);"
                + " CREATE TABLE IF NOT EXISTS __tsql_schema(name TEXT PRIMARY KEY COLLATE NOCASE);"
                + " CREATE TABLE IF NOT EXISTS __tsql_module(name TEXT PRIMARY KEY COLLATE NOCASE, type TEXT, parent TEXT COLLATE NOCASE, sql TEXT, disabled INTEGER);"
                + " CREATE TABLE IF NOT EXISTS __tsql_dbinfo(name TEXT PRIMARY KEY, value TEXT);");   // the database's own settings (user access, last good CHECKDB)
            if (!session.Internal && Convert.ToString(Scalar(st, "SELECT value FROM __tsql_dbinfo WHERE name = 'user_access'")) == "1"
                && Sessions.Values.Any(s => s != session && !s.Internal && s.Database.Equals(st.Database, StringComparison.OrdinalIgnoreCase)))
            {
                st.Conn.Dispose();
                throw new SqlServerException(924, $"Database '{st.Database}' is already open and can only have one user at a time.", 14);
            }
            // Only these nine options exist, far fewer than the rows SQL Server's
            // sys.configurations holds.
            if (st.Database == "master")   // the server's configuration (sp_configure, sys.configurations), kept in master
                Exec(st, "CREATE TABLE IF NOT EXISTS __tsql_config(configuration_id INTEGER PRIMARY KEY, name TEXT COLLATE NOCASE, value INTEGER, minimum INTEGER, maximum INTEGER,"
                    + " value_in_use INTEGER, description TEXT, is_dynamic INTEGER, is_advanced INTEGER);"
                    + " INSERT OR IGNORE INTO __tsql_config VALUES (518, 'show advanced options', 0, 0, 1, 0, 'show advanced options', 1, 0),"
                    + " (1734, 'user options', 0, 0, 32767, 0, 'user options', 1, 0), (115, 'nested triggers', 1, 0, 1, 1, 'Allow triggers to be invoked within triggers', 1, 0),"
                    + " (124, 'default language', 0, 0, 9999, 0, 'default language', 1, 0), (1126, 'default full-text language', 1033, 0, 2147483647, 1033, 'default full-text language', 1, 1),"
                    + " (1127, 'two digit year cutoff', 2049, 1753, 9999, 2049, 'two digit year cutoff', 1, 1), (1555, 'transform noise words', 0, 0, 1, 0, 'Transform noise words for full-text query', 1, 1),"
                    + " (1543, 'min server memory (MB)', 0, 0, 2147483647, 0, 'Minimum size of server memory (MB)', 1, 1),"
                    + " (1544, 'max server memory (MB)', 2147483647, 128, 2147483647, 2147483647, 'Maximum size of server memory (MB)', 1, 1)");
            SqlValues.Register(st.Conn, session, n => ObjectId(st, n), n => SchemaId(st, n), folder);
            // master is 1 and every other database is its place in the alphabetical list plus 4,
            // so msdb gets 5 or more rather than SQL Server's fixed 4. Ids also shift when
            // database files are added or removed, while SQL Server keeps the id given at
            // creation.
            st.Conn.CreateFunction("t_db_id", () => DatabaseNames().Select((d, i) => (d, i)).Where(x => x.d.Equals(st.Database, StringComparison.OrdinalIgnoreCase)).Select(x => (long?)(x.i == 0 ? 1 : x.i + 4)).FirstOrDefault());
            st.Conn.CreateFunction("t_db_id", (string n) => DatabaseNames().Select((d, i) => (d, i)).Where(x => x.d.Equals(n, StringComparison.OrdinalIgnoreCase)).Select(x => (long?)(x.i == 0 ? 1 : x.i + 4)).FirstOrDefault());
            // Any existing database gives 1; no login rights are checked, unlike SQL Server, which
            // gives 0 when the login has no access.
            st.Conn.CreateFunction("t_has_dbaccess", (string n) => DbPath(n) == null ? (long?)null : 1);
            st.Conn.CreateFunction("t_databasepropertyex", (string n, string p) => DatabaseProperty(n, p));
            st.Conn.CreateFunction("t_db_name", (long? id) => DatabaseNames().Where((d, i) => (i == 0 ? 1 : i + 4) == id).FirstOrDefault());
            RegisterCatalogFunctions(st);
            st.Conn.CreateFunction("t_udf", (object[] args) => CallFunction(st, args));
            st.Conn.CreateFunction("t_updated", (string col) => st.Updated == null || st.Updated.Contains(col) ? 1L : 0L);
            st.Conn.CreateFunction("t_next", (string t) =>
            {
                lock (Issued)
                {
                    var key = IdentityKey(st, t);
                    var next = Math.Max(st.NextId[t], Issued.TryGetValue(key, out var i) ? i : long.MinValue) + st.IdIncrement[t];
                    return Issued[key] = st.NextId[t] = next;
                }
            });
            if (previous != null) foreach (var kv in previous.Vars) st.Vars[kv.Key] = kv.Value;   // variables outlive USE
            session.EngineState = st;
            session.Database = st.Database;
            Sessions[session.Id] = session;
            return st;
        }

        static void Exec(State st, string sql, params (string, object)[] ps)
        {
            using var cmd = st.Conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (var (n, v) in ps) cmd.Parameters.AddWithValue(n, v ?? DBNull.Value);
            cmd.ExecuteNonQuery();
        }

        static object Scalar(State st, string sql, params (string, object)[] ps)
        {
            using var cmd = st.Conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (var (n, v) in ps) cmd.Parameters.AddWithValue(n, v ?? DBNull.Value);
            var r = cmd.ExecuteScalar();
            return r is DBNull ? null : r;
        }

        // ---------- ISqlEngine ----------

        public IEnumerable<Result> Execute(Session session, string sql, IReadOnlyList<SqlParam> parameters)
        {
            var st = GetState(session);
            var script = Parse(sql);
            var outputs = parameters?.Where(p => p.IsOutput).ToList();
            st.Vars.Clear();
            foreach (var p in parameters ?? Array.Empty<SqlParam>())
            {
                var token = TypeTokenOf(p.SqlType);
                if (!token.Contains('_') && (SqlValues.IsString(token) || token.EndsWith("binary"))) token += "_max";
                st.Vars[p.Name.StartsWith("@") ? p.Name : "@" + p.Name] = (SqlValues.ToStorage(p.Value), token);
            }
            foreach (var batch in script.Batches)
            {
                var tableVars = new List<string>();
                foreach (var stmt in batch.Statements)
                {
                    List<Result> results;
                    try { results = Run(GetState(session), stmt, tableVars).ToList(); }
                    catch (ReturnSignal) { break; }
                    catch (SqliteException e) { throw Map(e, stmt); }
                    foreach (var r in results) yield return r;
                }
                foreach (var t in tableVars) Exec(GetState(session), $"DROP TABLE IF EXISTS temp.{SqlGen.Q(t)}");
                if (batch != script.Batches.Last()) st.Vars.Clear();
            }
            if (outputs != null && outputs.Count > 0)
            {
                st = GetState(session);
                yield return new Result
                {
                    OutputParams = outputs.ToDictionary(p => p.Name, p =>
                    {
                        var name = p.Name.StartsWith("@") ? p.Name : "@" + p.Name;
                        var v = st.Vars.TryGetValue(name, out var x) ? x.Value : DBNull.Value;
                        return SqlValues.FromStorage(v, SqlValues.Column(name, TypeTokenOf(p.SqlType)));
                    }),
                };
            }
        }

        static string TypeTokenOf(string sqlType) => (sqlType ?? "nvarchar").ToLowerInvariant().Replace("(", "_").Replace(")", "").Replace(",", "_").Replace(" ", "");

        /// <summary>SQL Server's transaction holds locks only on what it writes, and its reads see what others
        /// committed: so the SQLite transaction (which locks the whole file) begins only at the session's first
        /// write (WriteBegins), as BEGIN IMMEDIATE (a deferred one could not upgrade later in WAL mode).</summary>
        public void BeginTransaction(Session session)
        {
            GetState(session);
            session.TransactionDepth++;
        }

        static bool InSqliteTransaction(State st) => SQLitePCL.raw.sqlite3_get_autocommit(st.Conn.Handle) == 0;

        void WriteBegins(State st, TSqlStatement s)
        {
            if (st.Session.TransactionDepth > 0 && !InSqliteTransaction(st)
                && !(s is SelectStatement { Into: null } or TransactionStatement or PredicateSetStatement or DeclareVariableStatement or SetVariableStatement))
                Exec(st, "BEGIN IMMEDIATE");
        }

        public void Commit(Session session)
        {
            if (session.TransactionDepth == 0) throw new SqlServerException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (--session.TransactionDepth == 0 && InSqliteTransaction(GetState(session))) Exec(GetState(session), "COMMIT");
        }

        public void Rollback(Session session)
        {
            if (session.TransactionDepth == 0) throw new SqlServerException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            session.TransactionDepth = 0;
            if (InSqliteTransaction(GetState(session))) Exec(GetState(session), "ROLLBACK");
        }

        public void Close(Session session)
        {
            var previous = session.EngineState as State;
            previous?.Conn.Dispose();
            session.EngineState = null;
            session.TransactionDepth = 0;
            Sessions.TryRemove(session.Id, out _);
        }

        // ---------- parsing and errors ----------

        static TSqlScript Parse(string sql)
        {
            var parser = new TSql160Parser(true);
            var fragment = parser.Parse(new StringReader(sql ?? ""), out var errors);
            if (errors.Count > 0)
                throw new SqlServerException(102, $"Incorrect syntax near line {errors[0].Line}: {errors[0].Message}", 15);
            return (TSqlScript)fragment;
        }

        /// <summary>SQL Server names the child table that still references the rows of a DELETE; SQLite does not,
        /// so the first referencing table whose key values still match a parent row is looked up.</summary>
        static SqlServerException ReferenceConflict(State st, string parent)
        {
            foreach (var (schema, table) in TableNames(st))
            {
                var child = schema == "dbo" ? table : schema + "." + table;
                var fks = new List<(string From, string To)>();
                using (var cmd = st.Conn.CreateCommand())
                {
                    cmd.CommandText = $"SELECT \"from\", \"to\" FROM pragma_foreign_key_list({SqlGen.Lit(child)}) WHERE \"table\" = {SqlGen.Lit(parent)} COLLATE NOCASE";
                    using var r = cmd.ExecuteReader();
                    while (r.Read()) fks.Add((r.GetString(0), r.IsDBNull(1) ? null : r.GetString(1)));
                }
                // The constraint name below is built as FK_child_parent, not read from the schema.
                // It can differ from the declared name, which SQL Server reports.
                foreach (var (from, to) in fks.Where(f => f.To != null))
                    if (Scalar(st, $"SELECT 1 FROM {SqlGen.Q(child)} WHERE {SqlGen.Q(from)} IN (SELECT {SqlGen.Q(to)} FROM {SqlGen.Q(parent)}) LIMIT 1") != null)
                        return new SqlServerException(547, $"The DELETE statement conflicted with the REFERENCE constraint \"FK_{table}_{SqlGen.SplitLocal(parent).name}\". " +
                            $"The conflict occurred in database \"{st.Database}\", table \"{schema}.{table}\", column '{from}'.");
            }
            return null;
        }

        static SqlServerException Map(SqliteException e, TSqlStatement stmt)
        {
            var msg = e.Message.Replace("SQLite Error " + e.SqliteErrorCode + ": ", "").Trim('.', '\'');
            var kind = stmt switch { InsertStatement => "INSERT", UpdateStatement => "UPDATE", DeleteStatement => "DELETE", MergeStatement => "MERGE", _ => "" };
            // These messages carry SQLite's text in place of the constraint name, object and
            // duplicate key value that SQL Server's messages name.
            switch (e.SqliteExtendedErrorCode)
            {
                case 787:
                    return new SqlServerException(547, kind == "DELETE" ? "The DELETE statement conflicted with the REFERENCE constraint. " + msg
                        : $"The {kind} statement conflicted with the FOREIGN KEY constraint. " + msg);
                case 275: return new SqlServerException(547, $"The {kind} statement conflicted with the CHECK constraint. " + msg);
                case 1555: return new SqlServerException(2627, "Violation of PRIMARY KEY constraint. Cannot insert duplicate key in object. " + msg, 14);
                case 2067: return new SqlServerException(2601, "Cannot insert duplicate key row in object with unique index. " + msg, 14);
                case 1299: return new SqlServerException(515, "Cannot insert the value NULL into column; column does not allow nulls. " + msg);
            }
            var m = System.Text.RegularExpressions.Regex.Match(msg, @"no such table: (?:\w+\.)?(.+?)'?$");
            if (m.Success) return new SqlServerException(208, $"Invalid object name '{m.Groups[1].Value}'.");
            m = System.Text.RegularExpressions.Regex.Match(msg, @"no such column: (?:.+\.)?""?([^""]+?)""?(?: - should.*)?$");
            if (m.Success) return new SqlServerException(207, $"Invalid column name '{m.Groups[1].Value}'.");
            m = System.Text.RegularExpressions.Regex.Match(msg, @"(?:table|index) (.+) already exists");
            if (m.Success) return new SqlServerException(2714, $"There is already an object named {m.Groups[1].Value} in the database.");
            if (msg.Contains("syntax error")) return new SqlServerException(102, "Incorrect syntax: " + msg, 15);
            // Any other SQLite error becomes number 50000, the number SQL Server uses for
            // RAISERROR with ad hoc text. Clients cannot tell these errors apart by number.
            return new SqlServerException(50000, msg);
        }

        sealed class ReturnSignal : Exception { public object Value; }
    }
}
