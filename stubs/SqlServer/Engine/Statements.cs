// Stand-in for Microsoft SQL Server (engine part): runs each kind of T-SQL statement on SQLite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace FenteDex.Stubs.SqlServer
{
    public sealed partial class SqliteEngine
    {
        static readonly Result[] None = Array.Empty<Result>();
        static string Q(string s) => SqlGen.Q(s);

        IEnumerable<Result> Run(State st, TSqlStatement s, List<string> tableVars)
        {
            var session = st.Session;
            WriteBegins(st, s);
            switch (s)
            {
                case SelectStatement sel: return Select(st, sel);
                case InsertStatement ins: return new[] { Insert(st, ins.InsertSpecification, ins.WithCtesAndXmlNamespaces) };
                case UpdateStatement upd: return new[] { Update(st, upd.UpdateSpecification) };
                case DeleteStatement del: return new[] { Delete(st, del.DeleteSpecification) };
                case MergeStatement mer: return new[] { Merge(st, mer.MergeSpecification) };
                case PredicateSetStatement ps:
                    // SET NOCOUNT is the only predicate SET option that is recorded here; SQL
                    // Server also applies the others, such as ANSI_NULLS or QUOTED_IDENTIFIER,
                    // which this stub ignores.
                    if ((ps.Options & SetOptions.NoCount) != 0) session.NoCount = ps.IsOn;
                    return None;
                case SetVariableStatement sv:
                    {
                        // Compound forms such as SET @v += 1, which SQL Server accepts, are
                        // refused here with error 40000.
                        if (sv.AssignmentKind != AssignmentKind.Equals || sv.Expression == null) throw new SqlServerException(40000, "Only SET @variable = expression is supported.");
                        Assign(st, sv.Variable.Name, Eval(st, sv.Expression));
                        return None;
                    }
                case DeclareVariableStatement dv:
                    foreach (var d in dv.Declarations)
                    {
                        st.Vars[d.VariableName.Value] = (null, SqlGen.TypeToken(d.DataType));
                        if (d.Value != null) Assign(st, d.VariableName.Value, Eval(st, d.Value));
                    }
                    return None;
                case DeclareTableVariableStatement tv:
                    {
                        var name = tv.Body.VariableName.Value;
                        Exec(st, $"DROP TABLE IF EXISTS temp.{Q(name)}");
                        Exec(st, CreateTableSql(st, "temp." + Q(name), name, tv.Body.Definition, name));
                        tableVars.Add(name);
                        return None;
                    }
                case IfStatement ifs:
                    {
                        var branch = Test(st, ifs.Predicate) ? ifs.ThenStatement : ifs.ElseStatement;
                        return branch == null ? None : Run(st, branch, tableVars).ToList();
                    }
                case WhileStatement ws:
                    {
                        var all = new List<Result>();
                        for (int guard = 0; Test(st, ws.Predicate); guard++)
                        {
                            // SQL Server puts no cap on WHILE iterations; this stub throws once
                            // the body has run 100001 times and the condition is still true.
                            if (guard > 100000) throw new SqlServerException(40000, "WHILE loop ran too long.");
                            all.AddRange(Run(st, ws.Statement, tableVars));
                        }
                        return all;
                    }
                case BeginEndBlockStatement be:
                    {
                        var all = new List<Result>();
                        foreach (var x in be.StatementList.Statements) all.AddRange(Run(GetState(session), x, tableVars));
                        return all;
                    }
                case TryCatchStatement tc:
                    {
                        var all = new List<Result>();
                        try { foreach (var x in tc.TryStatements.Statements) all.AddRange(Run(st, x, tableVars)); }
                        catch (Exception e) when (e is SqlServerException || e is SqliteException)
                        {
                            foreach (var x in tc.CatchStatements.Statements) all.AddRange(Run(st, x, tableVars));
                        }
                        return all;
                    }
                case ReturnStatement ret: throw new ReturnSignal { Value = ret.Expression == null ? null : Eval(st, ret.Expression) };
                // PRINT sends nothing to the client here, unlike SQL Server, which returns the
                // text as an informational message.
                case PrintStatement: return None;
                case ThrowStatement th:
                    throw new SqlServerException(th.ErrorNumber == null ? 50000 : Convert.ToInt32(Eval(st, th.ErrorNumber)), Convert.ToString(Eval(st, th.Message)));
                case RaiseErrorStatement re:
                    // RAISERROR ignores the state and any substitution arguments here, and a
                    // numeric first argument is used as the message text rather than being looked
                    // up in sys.messages as SQL Server does.
                    if (Convert.ToInt32(Eval(st, re.SecondParameter)) <= 10) return None;   // severity 0-10: a message, not an error
                    throw new SqlServerException(50000, Convert.ToString(Eval(st, re.FirstParameter)));
                case BeginTransactionStatement: BeginTransaction(session); return None;
                case CommitTransactionStatement: Commit(session); return None;
                case RollbackTransactionStatement: Rollback(session); return None;
                // SAVE TRANSACTION sets no savepoint in this stub, whereas in SQL Server a later
                // ROLLBACK TRANSACTION with that name undoes work back to it.
                case SaveTransactionStatement: return None;
                case ExecuteStatement ex: return Exec(st, ex.ExecuteSpecification);
                case UseStatement use:
                    {
                        if (session.TransactionDepth > 0) throw new SqlServerException(226, "USE is not allowed within a transaction.");
                        var old = session.Database;
                        session.Database = use.DatabaseName.Value;
                        try { GetState(session); }
                        catch { session.Database = old; throw new SqlServerException(911, $"Database '{use.DatabaseName.Value}' does not exist. Make sure that the name is entered correctly."); }
                        return new[] { new Result { NewDatabase = session.Database } };
                    }
                case CreateDatabaseStatement cd: CreateDatabase(cd.DatabaseName.Value); return None;
                case DropDatabaseStatement dd:
                    foreach (var d in dd.Databases) DropDatabase(st, d.Value, dd.IsIfExists);
                    return None;
                case AlterDatabaseSetStatement ads when ads.Options.Any(o => o.OptionKind is DatabaseOptionKind.SingleUser or DatabaseOptionKind.MultiUser or DatabaseOptionKind.RestrictedUser):
                    {
                        var kind = ads.Options.Last(o => o.OptionKind is DatabaseOptionKind.SingleUser or DatabaseOptionKind.MultiUser or DatabaseOptionKind.RestrictedUser).OptionKind;
                        var db = ads.UseCurrent ? st.Database : ads.DatabaseName.Value;
                        var value = kind == DatabaseOptionKind.SingleUser ? "1" : kind == DatabaseOptionKind.RestrictedUser ? "2" : "0";
                        if (db.Equals(st.Database, StringComparison.OrdinalIgnoreCase)) Exec(st, "INSERT OR REPLACE INTO __tsql_dbinfo VALUES ('user_access', @v)", ("@v", value));
                        else
                        {
                            var other = new Session { Database = db, UserName = session.UserName, Internal = true };
                            try { Exec(GetState(other), "INSERT OR REPLACE INTO __tsql_dbinfo VALUES ('user_access', @v)", ("@v", value)); }
                            catch (SqlServerException e) when (e.Number == 4060) { throw new SqlServerException(5011, $"User does not have permission to alter database '{db}', the database does not exist, or the database is not in a state that allows access checks."); }
                            finally { Close(other); }
                        }
                        return None;
                    }
                // Any ALTER DATABASE that does not set SINGLE_USER, MULTI_USER or RESTRICTED_USER
                // is accepted and changes nothing here; SQL Server applies the options.
                case AlterDatabaseStatement: return None;
                case KillStatement kill:
                    {
                        var spid = Convert.ToInt32(Eval(st, kill.Parameter));
                        if (spid == session.Id) throw new SqlServerException(6104, "Cannot use KILL to kill your own process.");
                        if (!Sessions.TryRemove(spid, out var victim)) throw new SqlServerException(6106, $"Process ID {spid} is not an active process ID.");
                        victim.Killed = true;   // its connection ends at its next request
                        return None;
                    }
                case CreateSchemaStatement cs:
                    Exec(st, "INSERT OR IGNORE INTO __tsql_schema(name) VALUES (@n)", ("@n", cs.Name.Value));
                    return None;
                case AlterSchemaStatement als: MoveTable(st, als); return None;
                case CreateTableStatement ct:
                    {
                        var local = new SqlGen(st).LocalName(ct.SchemaObjectName);
                        var temp = local.StartsWith("#");
                        Exec(st, CreateTableSql(st, (temp ? "temp." : "") + Q(local), local, ct.Definition, local));
                        return None;
                    }
                case AlterTableAddTableElementStatement add: AlterAdd(st, add); return None;
                case AlterTableAlterColumnStatement alc: AlterColumn(st, alc); return None;
                case AlterTableDropTableElementStatement drp: AlterDrop(st, drp); return None;
                // SET IDENTITY_INSERT has no effect here: an INSERT that lists the identity column
                // is accepted regardless, where SQL Server rejects explicit identity values unless
                // the option is ON for that table.
                case SetIdentityInsertStatement: return None;
                case AlterTableConstraintModificationStatement cm:
                    {
                        // NOCHECK CONSTRAINT: SQLite checks foreign keys per connection, so while any table has them
                        // switched off the connection checks none (only outside a transaction, as SQLite allows).
                        var local = new SqlGen(st).LocalName(cm.SchemaObjectName);
                        if (cm.ConstraintEnforcement == ConstraintEnforcement.NoCheck) st.NoCheck.Add(local); else st.NoCheck.Remove(local);
                        if (session.TransactionDepth == 0) Exec(st, $"PRAGMA foreign_keys = {(st.NoCheck.Count == 0 ? "ON" : "OFF")}");
                        return None;
                    }
                case AlterTableTriggerModificationStatement atm:
                    EnableTriggers(st, new SqlGen(st).LocalName(atm.SchemaObjectName), atm.All, atm.TriggerNames.Select(n => n.Value), atm.TriggerEnforcement == TriggerEnforcement.Enable);
                    return None;
                case EnableDisableTriggerStatement ed:
                    EnableTriggers(st, ed.TriggerObject?.Name == null ? null : new SqlGen(st).LocalName(ed.TriggerObject.Name), ed.All,
                        ed.TriggerNames.Select(n => SqlGen.LocalName(n.SchemaIdentifier?.Value, n.BaseIdentifier.Value)), ed.TriggerEnforcement == TriggerEnforcement.Enable);
                    return None;
                case DropProcedureStatement: case DropFunctionStatement: case DropTriggerStatement:
                    DropModules(st, (DropObjectsStatement)s);
                    return None;
                case DropTableStatement dt:
                    foreach (var o in dt.Objects)
                    {
                        var gen = new SqlGen(st);
                        var local = gen.LocalName(o);
                        var schema = local.StartsWith("#") ? "temp" : "main";
                        if (Scalar(st, $"SELECT count(*) FROM {schema}.sqlite_master WHERE type='table' AND name = @n COLLATE NOCASE", ("@n", local)) is long n && n == 0)
                        {
                            if (dt.IsIfExists) continue;
                            throw new SqlServerException(3701, $"Cannot drop the table '{o.BaseIdentifier.Value}', because it does not exist or you do not have permission.", 11);
                        }
                        Exec(st, $"DROP TABLE {schema}.{Q(local)}");
                        Exec(st, "DELETE FROM __tsql_identity WHERE tbl = @t", ("@t", local));
                        ForgetIdentity(st, local);
                    }
                    return None;
                case TruncateTableStatement tt:
                    {
                        var local = new SqlGen(st).LocalName(tt.TableName);
                        Exec(st, $"DELETE FROM {new SqlGen(st).Table(tt.TableName)}");
                        Exec(st, "UPDATE __tsql_identity SET last = NULL WHERE tbl = @t", ("@t", local));
                        ForgetIdentity(st, local);
                        return None;
                    }
                case CreateIndexStatement ci:
                    {
                        var gen = new SqlGen(st);
                        var local = gen.LocalName(ci.OnName);
                        var cols = string.Join(", ", ci.Columns.Select(c => Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value) + (c.SortOrder == SortOrder.Descending ? " DESC" : "")));
                        Exec(st, $"CREATE {(ci.Unique ? "UNIQUE " : "")}INDEX {Q(local + "@" + ci.Name.Value)} ON {gen.Table(ci.OnName)} ({cols})"
                            + (ci.FilterPredicate != null ? " WHERE " + gen.B(ci.FilterPredicate) : ""));
                        return None;
                    }
                case DropIndexStatement di:
                    foreach (var c in di.DropIndexClauses.OfType<DropIndexClause>())
                        Exec(st, $"DROP INDEX {(di.IsIfExists ? "IF EXISTS " : "")}{Q(new SqlGen(st).LocalName(c.Object) + "@" + c.Index.Value)}");
                    return None;
                case CreateViewStatement cv:
                    {
                        var gen = new SqlGen(st);
                        var sql = gen.Query(cv.SelectStatement.QueryExpression, null);
                        Exec(st, $"CREATE VIEW {Q(gen.LocalName(cv.SchemaObjectName))}" + (cv.Columns.Count > 0 ? "(" + string.Join(", ", cv.Columns.Select(c => Q(c.Value))) + ")" : "") + " AS " + sql);
                        return None;
                    }
                case DropViewStatement dv2:
                    foreach (var o in dv2.Objects) Exec(st, $"DROP VIEW {(dv2.IsIfExists ? "IF EXISTS " : "")}{Q(new SqlGen(st).LocalName(o))}");
                    return None;
                case AlterIndexStatement ai:
                    {
                        // REBUILD/REORGANIZE: SQLite rebuilds the table's indexes (or the one named); other options change nothing here.
                        var gen = new SqlGen(st);
                        var local = gen.LocalName(ai.OnName);
                        if (ai.AlterIndexType == AlterIndexType.Rebuild || ai.AlterIndexType == AlterIndexType.Reorganize)
                            Exec(st, "REINDEX " + (ai.All ? gen.Table(ai.OnName) : Q(local + "@" + ai.Name.Value)));
                        return None;
                    }
                case ReconfigureStatement: Exec(st, $"UPDATE {MasterSchema(st)}.__tsql_config SET value_in_use = value WHERE is_dynamic = 1"); return None;
                case CheckpointStatement: Scalar(st, "PRAGMA wal_checkpoint(FULL)"); return None;   // the WAL's pages go into the database file
                case UpdateStatisticsStatement us: Exec(st, "ANALYZE " + new SqlGen(st).Table(us.SchemaObjectName)); return None;
                case BackupDatabaseStatement bk: return Backup(st, bk);
                case RestoreStatement rs: return Restore(st, rs);
                case DbccStatement dbcc: return Dbcc(st, dbcc);
                default:
                    // Other SET statements (for example XACT_ABORT or LOCK_TIMEOUT) are accepted
                    // and ignored, while SQL Server applies them to the session.
                    if (s.GetType().Name.StartsWith("Set") && !(s is SetVariableStatement)) return None;   // SET options: accepted, no effect
                    if (DefineModule(st, s)) return None;
                    throw new SqlServerException(40000, $"The SQL Server stand-in does not support {s.GetType().Name} (line {s.StartLine}).");
            }
        }

        // ---------- variables and expressions ----------

        void Assign(State st, string name, object value)
        {
            if (!st.Vars.TryGetValue(name, out var v)) throw new SqlServerException(137, $"Must declare the scalar variable \"{name}\".", 15);
            st.Vars[name] = (value, v.Type);
        }

        SqliteCommand Command(State st, SqlGen gen, string sql)
        {
            Prepare(st, gen);
            var cmd = st.Conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (var v in gen.Variables)
            {
                if (!st.Vars.TryGetValue(v, out var x)) throw new SqlServerException(137, $"Must declare the scalar variable \"{v}\".", 15);
                cmd.Parameters.AddWithValue(v, x.Value ?? DBNull.Value);
            }
            return cmd;
        }

        object Eval(State st, ScalarExpression e)
        {
            var gen = new SqlGen(st);
            using var cmd = Command(st, gen, "SELECT " + gen.E(e));
            var v = cmd.ExecuteScalar();
            return v is DBNull ? null : v;
        }

        bool Test(State st, BooleanExpression b)
        {
            var gen = new SqlGen(st);
            using var cmd = Command(st, gen, $"SELECT CASE WHEN {gen.B(b)} THEN 1 ELSE 0 END");
            return (long)cmd.ExecuteScalar() == 1;
        }

        // ---------- queries ----------

        IEnumerable<Result> Select(State st, SelectStatement sel)
        {
            var gen = new SqlGen(st);
            var cols = new List<GenColumn>();
            var sql = gen.Ctes(sel.WithCtesAndXmlNamespaces) + gen.Query(sel.QueryExpression, cols);
            if (sel.Into != null)
            {
                var local = gen.LocalName(sel.Into);
                Exec2(st, gen, $"CREATE {(local.StartsWith("#") ? "TEMP " : "")}TABLE {Q(local)} AS {sql}");
                return None;
            }
            if (cols.Any(c => c.Variable != null))
            {
                var rows = Read(st, gen, sql, out _);
                if (rows.Count > 0)
                    for (int i = 0; i < cols.Count; i++) Assign(st, cols[i].Variable.Name, rows[^1][i] is DBNull ? null : rows[^1][i]);
                st.Session.LastRowCount = rows.Count;
                return None;
            }
            var r = Query(st, gen, sql, cols);
            st.Session.LastRowCount = r.Rows.Count;
            return new[] { r };
        }

        int Exec2(State st, SqlGen gen, string sql)
        {
            using var cmd = Command(st, gen, sql);
            return cmd.ExecuteNonQuery();
        }

        List<object[]> Read(State st, SqlGen gen, string sql, out List<(string Name, string Decl)> meta)
        {
            using var cmd = Command(st, gen, sql);
            using var r = cmd.ExecuteReader();
            meta = new List<(string, string)>();
            for (int i = 0; i < r.FieldCount; i++)
            {
                string decl = null;
                try { decl = r.GetDataTypeName(i); } catch (InvalidOperationException) { }
                if (decl is "INTEGER" or "REAL" or "TEXT" or "BLOB" || string.IsNullOrEmpty(decl)) decl = null;
                meta.Add((r.GetName(i), decl));
            }
            var rows = new List<object[]>();
            while (r.Read())
            {
                var vals = new object[r.FieldCount];
                r.GetValues(vals);
                rows.Add(vals);
            }
            return rows;
        }

        Result Query(State st, SqlGen gen, string sql, List<GenColumn> cols)
        {
            var rows = Read(st, gen, sql, out var meta);
            bool named = cols != null && cols.Count == meta.Count && cols.All(c => c.Name != "*");
            var result = new Result { Columns = new List<ResultColumn>() };
            for (int i = 0; i < meta.Count; i++)
            {
                var token = meta[i].Decl ?? (named ? cols[i].Type : null)
                    ?? SqlValues.TypeOfValue(rows.Select(x => x[i]).FirstOrDefault(v => !(v is DBNull)));
                result.Columns.Add(SqlValues.Column(named ? cols[i].Name : meta[i].Name, token));
            }
            foreach (var row in rows)
                result.Rows.Add(row.Select((v, i) => SqlValues.FromStorage(v, result.Columns[i])).ToArray());
            return result;
        }

        // ---------- DML ----------

        internal static (string Col, long Seed, long Incr)? Identity(State st, string local)
        {
            using var cmd = st.Conn.CreateCommand();
            cmd.CommandText = "SELECT col, seed, incr FROM __tsql_identity WHERE tbl = @t";
            cmd.Parameters.AddWithValue("@t", local);
            using var r = cmd.ExecuteReader();
            return r.Read() ? (r.GetString(0), r.GetInt64(1), r.GetInt64(2)) : null;
        }

        (string Sql, string Local) Target(SqlGen gen, TableReference t) => t switch
        {
            NamedTableReference n => (gen.Table(n.SchemaObject), gen.LocalName(n.SchemaObject)),
            VariableTableReference v => ("temp." + Q(v.Variable.Name), v.Variable.Name),
            _ => throw new SqlServerException(40000, $"The SQL Server stand-in does not support {t.GetType().Name} as a DML target."),
        };

        Result Dml(State st, SqlGen gen, string sql, List<GenColumn> output, OutputIntoClause into, string idTable)
        {
            Result result;
            if (output != null)
            {
                result = Query(st, gen, sql, output);
                result.RecordsAffected = result.Rows.Count;
            }
            else result = new Result { RecordsAffected = Exec2(st, gen, sql) };
            if (idTable != null && result.RecordsAffected > 0)
            {
                var last = st.NextId[idTable];
                Exec(st, "UPDATE __tsql_identity SET last = @l WHERE tbl = @t", ("@l", last), ("@t", idTable));
                st.Session.LastIdentity = last;
            }
            st.Session.LastRowCount = result.RecordsAffected;
            if (into != null)
            {
                var g2 = new SqlGen(st);
                var (target, _) = Target(g2, into.IntoTable);
                var cols = into.IntoTableColumns.Count > 0 ? "(" + string.Join(", ", into.IntoTableColumns.Select(c => Q(c.MultiPartIdentifier.Identifiers.Last().Value))) + ")" : "";
                foreach (var row in result.Rows)
                {
                    using var cmd = Command(st, g2, $"INSERT INTO {target} {cols} VALUES ({string.Join(", ", row.Select((_, i) => "@o" + i))})");
                    for (int i = 0; i < row.Length; i++) cmd.Parameters.AddWithValue("@o" + i, SqlValues.ToStorage(row[i]));
                    cmd.ExecuteNonQuery();
                }
                return new Result { RecordsAffected = result.RecordsAffected };
            }
            return result;
        }

        void StartIdentity(State st, string local, string col)
        {
            var id = Identity(st, local).Value;
            var last = Scalar(st, $"SELECT max(coalesce((SELECT last FROM __tsql_identity WHERE tbl = @t), @s - @i), coalesce((SELECT max({Q(col)}) FROM {Q(local)}), @s - @i))",
                ("@t", local), ("@s", id.Seed), ("@i", id.Incr));
            st.NextId[local] = Convert.ToInt64(last);
            st.IdIncrement[local] = id.Incr;
        }

        Result Insert(State st, InsertSpecification spec, WithCtesAndXmlNamespaces ctes) => InsertWith(st, new SqlGen(st), spec, ctes);

        Result InsertWith(State st, SqlGen gen, InsertSpecification spec, WithCtesAndXmlNamespaces ctes = null)
        {
            var (target, local) = Target(gen, spec.Target);
            var cols = spec.Columns.Select(c => c.MultiPartIdentifier.Identifiers.Last().Value).ToList();
            var id = local == null ? null : Identity(st, local);
            bool addId = id != null && !cols.Any(c => c.Equals(id.Value.Col, StringComparison.OrdinalIgnoreCase));
            if (addId) { StartIdentity(st, local, id.Value.Col); cols.Add(id.Value.Col); }
            string next = addId ? $"t_next({SqlGen.Lit(local)})" : null;
            string source;
            switch (spec.InsertSource)
            {
                case ValuesInsertSource v when v.IsDefaultValues:
                    source = next == null ? "DEFAULT VALUES" : $"VALUES ({next})";
                    break;
                case ValuesInsertSource v:
                    var types = local == null ? null : st.Columns(local).ToDictionary(c => c.Name, c => c.Type, StringComparer.OrdinalIgnoreCase);
                    var names = cols.Count > 0 ? cols : types?.Keys.ToList();
                    source = "VALUES " + string.Join(", ", v.RowValues.Select(r => "(" + string.Join(", ", r.ColumnValues.Select((x, i) =>
                        Normalize(types != null && i < names.Count && types.TryGetValue(names[i], out var t) ? t : null, gen.E(x)))
                        .Concat(next == null ? Array.Empty<string>() : new[] { next })) + ")"));
                    break;
                case SelectInsertSource s:
                    var q = gen.Query(s.Select, null);
                    source = next == null ? q : $"SELECT *, {next} FROM ({q})";
                    break;
                // SQL Server allows INSERT ... EXEC to insert a procedure's result sets; this stub
                // refuses it.
                default: throw new SqlServerException(40000, "INSERT ... EXEC is not supported by the SQL Server stand-in.");
            }
            var sql = gen.Ctes(ctes) + $"INSERT INTO {target}" + (cols.Count > 0 ? " (" + string.Join(", ", cols.Select(Q)) + ")" : "") + " " + source;
            List<GenColumn> outCols = null;
            if (spec.OutputClause != null || spec.OutputIntoClause != null)
            {
                outCols = new List<GenColumn>();
                sql += gen.Returning(spec.OutputClause?.SelectColumns ?? spec.OutputIntoClause.SelectColumns, local, outCols);
            }
            var before = HasTriggers(st, local) ? Scalar(st, $"SELECT coalesce(max(rowid), 0) FROM {Q(local)}") : null;
            var result = Dml(st, gen, sql, outCols, spec.OutputIntoClause, addId ? local : null);
            if (id != null && !addId && result.RecordsAffected > 0)
                st.Session.LastIdentity = Scalar(st, $"SELECT {Q(id.Value.Col)} FROM {Q(local)} WHERE rowid = last_insert_rowid()");
            if (before != null) Fire(st, local, TriggerActionType.Insert, $"SELECT * FROM {Q(local)} WHERE rowid > {before}", null, null);
            return result;
        }

        /// <summary>A value stored into a column of the given type, in the form the engine keeps that type.</summary>
        static string Normalize(string type, string value) => type switch
        {
            "datetime" or "datetime2" or "smalldatetime" => $"t_datetime({value})",
            "date" => $"t_date({value})",
            "uniqueidentifier" => $"t_guid({value})",
            _ => value,
        };

        /// <summary>Fires the triggers after a statement, keeping the statement's SCOPE_IDENTITY and @@ROWCOUNT.</summary>
        void Fire(State st, string local, TriggerActionType action, string inserted, string deleted, ICollection<string> updated)
        {
            var (id, count) = (st.Session.LastIdentity, st.Session.LastRowCount);
            FireTriggers(st, local, action, inserted, deleted, updated);
            (st.Session.LastIdentity, st.Session.LastRowCount) = (id, count);
        }

        /// <summary>Before an UPDATE/DELETE on a table with triggers: the rowids it touches (temp.__affected) and
        /// their rows as they were (temp.__old).</summary>
        void Snapshot(State st, SqlGen gen, string target, string from, string where, string local)
        {
            var alias = target.Substring(target.LastIndexOf(" AS ", StringComparison.Ordinal) + 4);
            Exec2(st, gen, $"DROP TABLE IF EXISTS temp.__affected; CREATE TEMP TABLE __affected AS SELECT {alias}.rowid AS rid FROM {target}{(from != null ? ", " + from : "")}{where}");
            Exec(st, $"DROP TABLE IF EXISTS temp.__old; CREATE TEMP TABLE __old AS SELECT * FROM {Q(local)} WHERE rowid IN (SELECT rid FROM temp.__affected)");
        }

        /// <summary>The target of UPDATE/DELETE, resolving an alias from the FROM clause; 'from' gets the other
        /// tables and 'on' the join conditions when the target is joined to other tables.</summary>
        string DmlTarget(SqlGen gen, TableReference target, FromClause fromClause, out string local, out string from, out string on)
        {
            from = on = null;
            var (sql, loc) = Target(gen, target);
            local = loc;
            // The target is named to the generator, so its WHERE knows the column types as a SELECT's does.
            if (fromClause == null && target is NamedTableReference && loc != null) return gen.TableRef(target);
            if (fromClause == null) return sql + (target is NamedTableReference nt && nt.Alias != null ? " AS " + Q(nt.Alias.Value) : loc != null ? " AS " + Q(((NamedTableReference)target).SchemaObject.BaseIdentifier.Value) : "");
            var name = target is NamedTableReference n && n.SchemaObject.SchemaIdentifier == null ? n.SchemaObject.BaseIdentifier.Value : null;
            var refs = new List<TableReference>();
            var conds = new List<BooleanExpression>();
            void Flatten(TableReference t)
            {
                switch (t)
                {
                    case QualifiedJoin j when j.QualifiedJoinType == QualifiedJoinType.Inner:
                        Flatten(j.FirstTableReference); Flatten(j.SecondTableReference); conds.Add(j.SearchCondition); break;
                    case UnqualifiedJoin u when u.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin:
                        Flatten(u.FirstTableReference); Flatten(u.SecondTableReference); break;
                    case JoinParenthesisTableReference p: Flatten(p.Join); break;
                    default: refs.Add(t); break;
                }
            }
            foreach (var t in fromClause.TableReferences) Flatten(t);
            var self = refs.OfType<NamedTableReference>().FirstOrDefault(r => name != null &&
                (r.Alias?.Value ?? r.SchemaObject.BaseIdentifier.Value).Equals(name, StringComparison.OrdinalIgnoreCase));
            if (self == null) throw new SqlServerException(40000, "UPDATE/DELETE with a FROM clause that does not name the target is not supported by the SQL Server stand-in.");
            refs.Remove(self);
            local = gen.LocalName(self.SchemaObject);
            if (refs.Count > 0) from = string.Join(", ", refs.Select(gen.TableRef));
            if (conds.Count > 0) on = string.Join(" AND ", conds.Select(gen.B));
            return gen.Table(self.SchemaObject) + " AS " + Q(self.Alias?.Value ?? self.SchemaObject.BaseIdentifier.Value);
        }

        Result Update(State st, UpdateSpecification spec)
        {
            // UPDATE TOP (n) is refused here, though SQL Server accepts it.
            if (spec.TopRowFilter != null) throw new SqlServerException(40000, "UPDATE TOP is not supported by the SQL Server stand-in.");
            var gen = new SqlGen(st);
            var target = DmlTarget(gen, spec.Target, spec.FromClause, out var local, out var from, out var on);
            var sets = spec.SetClauses.Select(c =>
            {
                if (!(c is AssignmentSetClause a) || a.Column == null || a.Variable != null) throw new SqlServerException(40000, "Only SET column = value is supported in UPDATE by the SQL Server stand-in.");
                var col = Q(a.Column.MultiPartIdentifier.Identifiers.Last().Value);
                var v = Normalize(local == null ? null : st.ColumnType(local, a.Column.MultiPartIdentifier.Identifiers.Last().Value), gen.E(a.NewValue));
                return col + " = " + a.AssignmentKind switch
                {
                    AssignmentKind.Equals => v, AssignmentKind.AddEquals => $"{col} + {v}", AssignmentKind.SubtractEquals => $"{col} - {v}",
                    AssignmentKind.MultiplyEquals => $"{col} * {v}", AssignmentKind.DivideEquals => $"{col} / {v}", _ => throw new SqlServerException(40000, "Unsupported assignment."),
                };
            }).ToList();
            if (local != null)
                sets.AddRange(st.Columns(local).Where(c => c.Type == "timestamp").Select(c => Q(c.Name) + " = t_rowversion()"));
            var where = Conditions(gen, on, spec.WhereClause);
            var sql = $"UPDATE {target} SET {string.Join(", ", sets)}" + (from != null ? " FROM " + from : "") + where;
            List<GenColumn> outCols = null;
            if (spec.OutputClause != null || spec.OutputIntoClause != null)
            {
                outCols = new List<GenColumn>();
                sql += gen.Returning(spec.OutputClause?.SelectColumns ?? spec.OutputIntoClause.SelectColumns, local, outCols);
            }
            bool trig = HasTriggers(st, local);
            if (trig) Snapshot(st, gen, target, from, where, local);
            var result = Dml(st, gen, sql, outCols, spec.OutputIntoClause, null);
            if (trig) Fire(st, local, TriggerActionType.Update, $"SELECT * FROM {Q(local)} WHERE rowid IN (SELECT rid FROM temp.__affected)", "SELECT * FROM temp.__old",
                spec.SetClauses.OfType<AssignmentSetClause>().Select(a => a.Column.MultiPartIdentifier.Identifiers.Last().Value).ToHashSet(StringComparer.OrdinalIgnoreCase));
            return result;
        }

        static string Conditions(SqlGen gen, string on, WhereClause w)
        {
            var where = w == null ? null : gen.B(w.SearchCondition);
            if (on == null && where == null) return "";
            return " WHERE " + (on != null && where != null ? $"({on}) AND ({where})" : on ?? where);
        }

        Result Delete(State st, DeleteSpecification spec)
        {
            // DELETE TOP (n) is refused here, though SQL Server accepts it.
            if (spec.TopRowFilter != null) throw new SqlServerException(40000, "DELETE TOP is not supported by the SQL Server stand-in.");
            var gen = new SqlGen(st);
            var target = DmlTarget(gen, spec.Target, spec.FromClause, out var local, out var from, out var on);
            string sql;
            if (from != null)
            {
                // SQLite's DELETE has no FROM: keep the rows whose key appears in the join.
                var alias = target.Substring(target.LastIndexOf(" AS ", StringComparison.Ordinal) + 4);
                sql = $"DELETE FROM {target} WHERE rowid IN (SELECT {alias}.rowid FROM {target}, {from}{Conditions(gen, on, spec.WhereClause)})";
            }
            else sql = $"DELETE FROM {target}{Conditions(gen, on, spec.WhereClause)}";
            List<GenColumn> outCols = null;
            if (spec.OutputClause != null || spec.OutputIntoClause != null)
            {
                outCols = new List<GenColumn>();
                sql += gen.Returning(spec.OutputClause?.SelectColumns ?? spec.OutputIntoClause.SelectColumns, local, outCols);
            }
            bool trig = HasTriggers(st, local);
            if (trig) Snapshot(st, gen, target, from, Conditions(gen, on, spec.WhereClause), local);
            Result result;
            try { result = Dml(st, gen, sql, outCols, spec.OutputIntoClause, null); }
            catch (SqliteException e) when (e.SqliteExtendedErrorCode == 787 && ReferenceConflict(st, local) is { } conflict) { throw conflict; }
            if (trig) Fire(st, local, TriggerActionType.Delete, null, "SELECT * FROM temp.__old", null);
            return result;
        }

        /// <summary>MERGE as clients send it to insert a batch of rows (source VALUES, ON 1=0, WHEN NOT MATCHED
        /// THEN INSERT): one INSERT per source row, the OUTPUT rows of all of them in one result.</summary>
        Result Merge(State st, MergeSpecification spec)
        {
            // Any other MERGE shape, such as WHEN MATCHED THEN UPDATE or DELETE, or a source that
            // is a table, is refused here, where SQL Server supports the full statement.
            if (!(spec.TableReference is InlineDerivedTable src) || spec.ActionClauses.Count != 1
                || !(spec.ActionClauses[0].Action is InsertMergeAction act) || spec.ActionClauses[0].Condition != MergeCondition.NotMatched)
                throw new SqlServerException(40000, "Only MERGE ... USING (VALUES ...) WHEN NOT MATCHED THEN INSERT is supported by the SQL Server stand-in.");
            Result all = null;
            foreach (var row in src.RowValues)
            {
                var gen = new SqlGen(st) { Substitute = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) };
                for (int i = 0; i < src.Columns.Count; i++) gen.Substitute[src.Alias.Value + "." + src.Columns[i].Value] = gen.E(row.ColumnValues[i]);
                var ins = new InsertSpecification { Target = spec.Target, InsertSource = act.Source, OutputClause = spec.OutputClause, OutputIntoClause = spec.OutputIntoClause };
                foreach (var c in act.Columns) ins.Columns.Add(c);
                var r = InsertWith(st, gen, ins);
                if (all == null) all = r;
                else { all.Rows.AddRange(r.Rows); all.RecordsAffected += r.RecordsAffected; }
            }
            st.Session.LastRowCount = all?.RecordsAffected ?? 0;
            return all ?? new Result { RecordsAffected = 0 };
        }
    }
}
