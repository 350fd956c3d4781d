// Stand-in for Microsoft SQL Server (engine part): databases, tables and their changes, catalog views,
// procedures the clients call (sp_executesql, sp_rename), BACKUP/RESTORE as file copies, DBCC.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace FenteDex.Stubs.SqlServer
{
    public sealed partial class SqliteEngine
    {
        // ---------- databases ----------

        void CreateDatabase(string name)
        {
            lock (FileLock)
            {
                if (DbPath(name) != null && File.Exists(DbPath(name)))
                    throw new SqlServerException(1801, $"Database '{name}' already exists. Choose a different database name.");
                // SQL Server builds a new database from the model database and honours file,
                // collation and other options; here only the name is used, and the result is an
                // empty SQLite file.
                File.WriteAllBytes(Path.Combine(folder, name + ".sqlite"), Array.Empty<byte>());
            }
        }

        void DropDatabase(State st, string name, bool ifExists)
        {
            if (name.Equals("master", StringComparison.OrdinalIgnoreCase)) throw new SqlServerException(3708, "Cannot drop the database 'master' because it is a system database.");
            lock (FileLock)
            {
                var path = DbPath(name);
                if (path == null)
                {
                    if (ifExists) return;
                    throw new SqlServerException(3701, $"Cannot drop the database '{name}', because it does not exist or you do not have permission.", 11);
                }
                // SQL Server refuses DROP DATABASE while any session uses the database (error
                // 3702); this stub checks only the calling session, and then deletes the files.
                if (st.Database.Equals(name, StringComparison.OrdinalIgnoreCase)) throw new SqlServerException(3702, $"Cannot drop database \"{name}\" because it is currently in use.");
                foreach (var f in new[] { path, path + "-journal", path + "-wal", path + "-shm" }) File.Delete(f);
                ForgetIdentity(st, null, path);
            }
        }

        // ---------- tables ----------

        string ColumnDef(SqlGen gen, ColumnDefinition c, ICollection<string> pkCols)
        {
            var sb = new StringBuilder(Q(c.ColumnIdentifier.Value));
            if (c.ComputedColumnExpression != null)
                return sb.Append(" AS (").Append(gen.E(c.ComputedColumnExpression)).Append(')').ToString();
            var token = SqlGen.TypeToken(c.DataType);
            sb.Append(' ').Append(token);
            bool notNull = c.Constraints.OfType<NullableConstraintDefinition>().Any(n => !n.Nullable)
                || c.Constraints.OfType<UniqueConstraintDefinition>().Any(u => u.IsPrimaryKey) || pkCols.Contains(c.ColumnIdentifier.Value);
            if (notNull) sb.Append(" NOT NULL");
            // SQL Server applies a column's own COLLATE clause; this stub ignores it and gives
            // every text column SQLite's NOCASE, which folds only ASCII letters.
            if (SqlGen.IsTextType(token)) sb.Append(" COLLATE NOCASE");
            if (c.DefaultConstraint != null) sb.Append(" DEFAULT (").Append(gen.E(c.DefaultConstraint.Expression)).Append(')');
            else if (token == "timestamp") sb.Append(" DEFAULT (t_rowversion())");
            foreach (var k in c.Constraints)
            {
                switch (k)
                {
                    case UniqueConstraintDefinition u: sb.Append(Name(u)).Append(u.IsPrimaryKey ? " PRIMARY KEY" : " UNIQUE"); break;
                    case ForeignKeyConstraintDefinition f:
                        sb.Append(Name(f)).Append(" REFERENCES ").Append(Q(gen.LocalName(f.ReferenceTableName)))
                          .Append(f.ReferencedTableColumns.Count > 0 ? "(" + string.Join(", ", f.ReferencedTableColumns.Select(x => Q(x.Value))) + ")" : "").Append(Actions(f));
                        break;
                    case CheckConstraintDefinition ch: sb.Append(Name(ch)).Append(" CHECK (").Append(gen.B(ch.CheckCondition)).Append(')'); break;
                }
            }
            return sb.ToString();
        }

        static string Name(ConstraintDefinition c) => c.ConstraintIdentifier == null ? "" : " CONSTRAINT " + Q(c.ConstraintIdentifier.Value);

        static string Actions(ForeignKeyConstraintDefinition f)
        {
            static string A(DeleteUpdateAction a) => a switch
            {
                DeleteUpdateAction.Cascade => "CASCADE", DeleteUpdateAction.SetNull => "SET NULL", DeleteUpdateAction.SetDefault => "SET DEFAULT", _ => null,
            };
            return (A(f.DeleteAction) is string d ? " ON DELETE " + d : "") + (A(f.UpdateAction) is string u ? " ON UPDATE " + u : "");
        }

        string ConstraintDef(SqlGen gen, ConstraintDefinition c)
        {
            switch (c)
            {
                case UniqueConstraintDefinition u:
                    return Name(u).TrimStart() + (u.IsPrimaryKey ? " PRIMARY KEY (" : " UNIQUE (") + string.Join(", ", u.Columns.Select(x => Q(x.Column.MultiPartIdentifier.Identifiers.Last().Value))) + ")";
                case ForeignKeyConstraintDefinition f:
                    return Name(f).TrimStart() + " FOREIGN KEY (" + string.Join(", ", f.Columns.Select(x => Q(x.Value))) + ") REFERENCES " + Q(gen.LocalName(f.ReferenceTableName))
                        + (f.ReferencedTableColumns.Count > 0 ? " (" + string.Join(", ", f.ReferencedTableColumns.Select(x => Q(x.Value))) + ")" : "") + Actions(f);
                case CheckConstraintDefinition ch: return Name(ch).TrimStart() + " CHECK (" + gen.B(ch.CheckCondition) + ")";
                default: throw new SqlServerException(40000, $"The SQL Server stand-in does not support {c.GetType().Name} here.");
            }
        }

        /// <summary>CREATE TABLE text for SQLite; records the identity column of 'identityTable'.</summary>
        string CreateTableSql(State st, string target, string local, TableDefinition def, string identityTable)
        {
            var gen = new SqlGen(st);
            var pk = def.TableConstraints.OfType<UniqueConstraintDefinition>().Where(u => u.IsPrimaryKey)
                .SelectMany(u => u.Columns.Select(x => x.Column.MultiPartIdentifier.Identifiers.Last().Value)).ToHashSet(StringComparer.OrdinalIgnoreCase);
            var parts = def.ColumnDefinitions.Select(c => ColumnDef(gen, c, pk))
                .Concat(def.TableConstraints.Where(c => !(c is DefaultConstraintDefinition)).Select(c => ConstraintDef(gen, c))).ToList();
            if (identityTable != null)
            {
                Exec(st, "DELETE FROM __tsql_identity WHERE tbl = @t", ("@t", identityTable));
                ForgetIdentity(st, identityTable);
            }
            foreach (var c in def.ColumnDefinitions.Where(c => c.IdentityOptions != null))
            {
                if (identityTable == null) continue;
                long seed = c.IdentityOptions.IdentitySeed == null ? 1 : Convert.ToInt64(Eval(st, c.IdentityOptions.IdentitySeed));
                long incr = c.IdentityOptions.IdentityIncrement == null ? 1 : Convert.ToInt64(Eval(st, c.IdentityOptions.IdentityIncrement));
                Exec(st, "INSERT OR REPLACE INTO __tsql_identity(tbl, col, seed, incr, last) VALUES (@t, @c, @s, @i, NULL)",
                    ("@t", identityTable), ("@c", c.ColumnIdentifier.Value), ("@s", seed), ("@i", incr));
            }
            if (target.StartsWith("temp.")) return $"CREATE TEMP TABLE {target.Substring(5)} ({string.Join(", ", parts)})";
            return $"CREATE TABLE {target} ({string.Join(", ", parts)})";
        }

        string TableSql(State st, string local) =>
            Scalar(st, "SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @n COLLATE NOCASE", ("@n", local)) as string
            ?? throw new SqlServerException(4902, $"Cannot find the object \"{local}\" because it does not exist or you do not have permissions.");

        /// <summary>Splits our CREATE TABLE text into its head and its top-level column/constraint parts.</summary>
        static (string Head, List<string> Parts) Split(string sql)
        {
            int open = sql.IndexOf('(');
            var parts = new List<string>();
            int depth = 0, start = open + 1;
            bool quote = false; char q = '\0';
            for (int i = open + 1; i < sql.Length; i++)
            {
                char ch = sql[i];
                if (quote) { if (ch == q) quote = false; continue; }
                if (ch == '"' || ch == '\'') { quote = true; q = ch; }
                else if (ch == '(') depth++;
                else if (ch == ')' && depth-- == 0) { parts.Add(sql.Substring(start, i - start).Trim()); break; }
                else if (ch == ',' && depth == 0) { parts.Add(sql.Substring(start, i - start).Trim()); start = i + 1; }
            }
            return (sql.Substring(0, open), parts);
        }

        /// <summary>Changes a table's definition in place (the columns' storage stays as it is), as SQLite's own
        /// ALTER TABLE does: rewrites its text in sqlite_master and bumps the schema version.</summary>
        void SetTableSql(State st, string local, string head, List<string> parts)
        {
            var sql = head + "(" + string.Join(", ", parts) + ")";
            var version = (long)Scalar(st, "PRAGMA schema_version");
            Exec(st, "PRAGMA writable_schema = ON");
            try { Exec(st, "UPDATE sqlite_master SET sql = @s WHERE type = 'table' AND name = @n COLLATE NOCASE", ("@s", sql), ("@n", local)); }
            finally { Exec(st, "PRAGMA writable_schema = OFF"); }
            Exec(st, $"PRAGMA schema_version = {version + 1}");
        }

        static bool IsColumn(string part, string col) => part.StartsWith(Q(col) + " ", StringComparison.OrdinalIgnoreCase);

        void AlterAdd(State st, AlterTableAddTableElementStatement add)
        {
            var gen = new SqlGen(st);
            var local = gen.LocalName(add.SchemaObjectName);
            var (head, parts) = Split(TableSql(st, local));
            foreach (var c in add.Definition.ColumnDefinitions)
            {
                // SQL Server rejects adding a NOT NULL column without a default to a non-empty
                // table (error 4901) and numbers existing rows for a new identity column. Here
                // only the schema text changes, so existing rows read the column's default or
                // NULL.
                parts.Insert(parts.FindLastIndex(p => p.StartsWith("\"")) + 1, ColumnDef(gen, c, Array.Empty<string>()));
                if (c.IdentityOptions != null)
                    Exec(st, "INSERT OR REPLACE INTO __tsql_identity(tbl, col, seed, incr, last) VALUES (@t, @c, 1, 1, NULL)", ("@t", local), ("@c", c.ColumnIdentifier.Value));
            }
            // SQL Server checks existing rows when a constraint is added (WITH CHECK is the
            // default for a new constraint). Here a PRIMARY KEY, CHECK or FOREIGN KEY only
            // rewrites the table text, so existing rows are not validated; only a UNIQUE
            // constraint, built as an index, is checked against the data.
            foreach (var c in add.Definition.TableConstraints)
            {
                if (c is DefaultConstraintDefinition d)
                {
                    int i = parts.FindIndex(p => IsColumn(p, d.Column.Value));
                    if (i >= 0) parts[i] = WithoutDefault(parts[i]) + " DEFAULT (" + gen.E(d.Expression) + ")";
                }
                else if (c is UniqueConstraintDefinition u && !u.IsPrimaryKey)
                {
                    Exec(st, $"CREATE UNIQUE INDEX {Q(local + "@" + u.ConstraintIdentifier?.Value)} ON {Q(local)} ({string.Join(", ", u.Columns.Select(x => Q(x.Column.MultiPartIdentifier.Identifiers.Last().Value)))})");
                }
                else parts.Add(ConstraintDef(gen, c));
            }
            SetTableSql(st, local, head, parts);
        }

        static string WithoutDefault(string part)
        {
            int i = part.IndexOf(" DEFAULT (", StringComparison.Ordinal);
            if (i < 0) return part;
            int depth = 0, j = i + 9;
            for (; j < part.Length; j++) { if (part[j] == '(') depth++; else if (part[j] == ')' && --depth == 0) break; }
            return part.Remove(i, j + 1 - i);
        }

        void AlterColumn(State st, AlterTableAlterColumnStatement alc)
        {
            var gen = new SqlGen(st);
            var local = gen.LocalName(alc.SchemaObjectName);
            var (head, parts) = Split(TableSql(st, local));
            int i = parts.FindIndex(p => IsColumn(p, alc.ColumnIdentifier.Value));
            if (i < 0) throw new SqlServerException(4924, $"ALTER TABLE ALTER COLUMN failed because column '{alc.ColumnIdentifier.Value}' does not exist in table '{local}'.");
            if (alc.DataType == null) return;
            var old = parts[i];
            var token = SqlGen.TypeToken(alc.DataType);
            // SQL Server converts existing values to the new type and fails with error 515 when
            // NOT NULL meets an existing NULL; here only the declared text changes, so stored
            // values keep their old form and nothing is checked.
            var def = Q(alc.ColumnIdentifier.Value) + " " + token + (alc.AlterTableAlterColumnOption == AlterTableAlterColumnOption.NotNull ? " NOT NULL" : "")
                + (SqlGen.IsTextType(token) ? " COLLATE NOCASE" : "");
            int d = old.IndexOf(" DEFAULT (", StringComparison.Ordinal);
            if (d >= 0) def += old.Substring(d, old.Length - WithoutDefault(old).Length);
            parts[i] = def;
            SetTableSql(st, local, head, parts);
        }

        void AlterDrop(State st, AlterTableDropTableElementStatement drp)
        {
            var gen = new SqlGen(st);
            var local = gen.LocalName(drp.SchemaObjectName);
            foreach (var e in drp.AlterTableDropTableElements)
            {
                var name = e.Name.Value;
                if (e.TableElementType == TableElementType.Column)
                {
                    Exec(st, $"ALTER TABLE {Q(local)} DROP COLUMN {Q(name)}");
                    Exec(st, "DELETE FROM __tsql_identity WHERE tbl = @t AND col = @c COLLATE NOCASE", ("@t", local), ("@c", name));
                    continue;
                }
                if (Scalar(st, "SELECT count(*) FROM sqlite_master WHERE type = 'index' AND name = @n COLLATE NOCASE", ("@n", local + "@" + name)) is long n && n > 0)
                {
                    Exec(st, $"DROP INDEX {Q(local + "@" + name)}");
                    continue;
                }
                var (head, parts) = Split(TableSql(st, local));
                int i = parts.FindIndex(p => p.StartsWith("CONSTRAINT " + Q(name) + " ", StringComparison.OrdinalIgnoreCase));
                if (i >= 0) parts.RemoveAt(i);
                else
                {
                    i = parts.FindIndex(p => p.IndexOf(" CONSTRAINT " + Q(name) + " ", StringComparison.OrdinalIgnoreCase) >= 0);
                    if (i < 0)
                    {
                        if (e.IsIfExists) continue;
                        throw new SqlServerException(3728, $"'{name}' is not a constraint.");
                    }
                    parts[i] = parts[i].Substring(0, parts[i].IndexOf(" CONSTRAINT " + Q(name) + " ", StringComparison.OrdinalIgnoreCase));
                }
                SetTableSql(st, local, head, parts);
            }
        }

        void RenameTable(State st, string from, string to)
        {
            Exec(st, $"ALTER TABLE {Q(from)} RENAME TO {Q(to)}");
            Exec(st, "UPDATE __tsql_identity SET tbl = @to WHERE tbl = @from", ("@to", to), ("@from", from));
        }

        void MoveTable(State st, AlterSchemaStatement als)
        {
            var gen = new SqlGen(st);
            RenameTable(st, gen.LocalName(als.ObjectName), SqlGen.LocalName(als.Name.Value, als.ObjectName.BaseIdentifier.Value));
        }

        // ---------- procedures ----------

        static List<string> NameParts(string name) =>
            System.Text.RegularExpressions.Regex.Matches(name ?? "", @"\[([^\]]*)\]|""([^""]*)""|([^.\[\]""]+)|(?<=\.)(?=\.)")
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value.Trim()).ToList();

        IEnumerable<Result> Exec(State st, ExecuteSpecification spec)
        {
            switch (spec.ExecutableEntity)
            {
                case ExecutableStringList sl:
                    {
                        var sql = string.Concat(sl.Strings.Select(s => Convert.ToString(Eval(st, s))));
                        var saved = new Dictionary<string, (object, string)>(st.Vars);
                        try { return Execute(st.Session, sql, null).ToList(); }
                        finally { RestoreVars(st.Session, saved); }
                    }
                case ExecutableProcedureReference pr:
                    {
                        var name = pr.ProcedureReference.ProcedureReference.Name.BaseIdentifier.Value.ToLowerInvariant();
                        var args = pr.Parameters.ToList();
                        object Arg(string pname, int pos)
                        {
                            var a = args.FirstOrDefault(x => x.Variable != null && x.Variable.Name.Equals(pname, StringComparison.OrdinalIgnoreCase))
                                ?? (pos < args.Count && args[pos].Variable == null ? args[pos] : null);
                            return a == null ? null : Eval(st, a.ParameterValue);
                        }
                        switch (name)
                        {
                            case "sp_executesql":
                                {
                                    var sql = Convert.ToString(Arg("@stmt", 0));
                                    var decl = Convert.ToString(Arg("@params", 1)) ?? "";
                                    var ps = new List<SqlParam>();
                                    var declared = System.Text.RegularExpressions.Regex.Matches(decl, @"(@[\w@#$]+)\s+([a-zA-Z0-9_]+(?:\s*\([^)]*\))?)(\s+(?:OUTPUT|OUT)\b)?", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                    for (int i = 0; i < declared.Count; i++)
                                    {
                                        var pn = declared[i].Groups[1].Value;
                                        var a = args.Skip(2).FirstOrDefault(x => x.Variable?.Name.Equals(pn, StringComparison.OrdinalIgnoreCase) == true)
                                            ?? args.Skip(2).Where(x => x.Variable == null).ElementAtOrDefault(i);
                                        ps.Add(new SqlParam { Name = pn, SqlType = TypeTokenOf(declared[i].Groups[2].Value), Value = a == null ? DBNull.Value : Eval(st, a.ParameterValue) ?? DBNull.Value });
                                    }
                                    var saved = new Dictionary<string, (object, string)>(st.Vars);
                                    // SQL Server writes OUTPUT parameters of sp_executesql back to
                                    // the caller's variables. Here the OUTPUT marker in @params is
                                    // matched but not used, output results are dropped, and the
                                    // caller's variables are restored afterwards, so those
                                    // variables keep their old values.
                                    try { return Execute(st.Session, sql, ps).Where(r => r.OutputParams == null).ToList(); }
                                    finally { RestoreVars(st.Session, saved); }
                                }
                            case "sp_rename":
                                {
                                    var obj = NameParts(Convert.ToString(Arg("@objname", 0)));
                                    var newName = Convert.ToString(Arg("@newname", 1));
                                    var type = Convert.ToString(Arg("@objtype", 2))?.ToUpperInvariant();
                                    if (type == "COLUMN")
                                        Exec(st, $"ALTER TABLE {Q(SqlGen.LocalName(obj.Count > 2 ? obj[^3] : null, obj[^2]))} RENAME COLUMN {Q(obj[^1])} TO {Q(newName)}");
                                    else if (type == "INDEX")
                                    {
                                        var local = SqlGen.LocalName(obj.Count > 2 ? obj[^3] : null, obj[^2]);
                                        var sql = (string)Scalar(st, "SELECT sql FROM sqlite_master WHERE type='index' AND name = @n COLLATE NOCASE", ("@n", local + "@" + obj[^1]));
                                        Exec(st, $"DROP INDEX {Q(local + "@" + obj[^1])}");
                                        Exec(st, sql.Replace(Q(local + "@" + obj[^1]), Q(local + "@" + newName)));
                                    }
                                    else RenameTable(st, SqlGen.LocalName(obj.Count > 1 ? obj[^2] : null, obj[^1]), SqlGen.LocalName(obj.Count > 1 ? obj[^2] : null, newName));
                                    // SQL Server's sp_rename also prints a caution that changing
                                    // part of an object name could break scripts and stored
                                    // procedures; this stub returns no message.
                                    return None;
                                }
                            case "sp_msforeachtable":
                                {
                                    var cmd = Convert.ToString(Arg("@command1", 0));
                                    var tables = TableNames(st);
                                    var all = new List<Result>();
                                    foreach (var (schema, table) in tables)
                                        all.AddRange(Execute(st.Session, cmd.Replace("?", $"[{schema}].[{table}]"), null).ToList());
                                    return all;
                                }
                            case "xp_instance_regread": case "xp_regread":
                                {
                                    // The stand-in keeps no registry: every value reads as not set (an OUTPUT variable gets NULL, a query no rows).
                                    var output = args.Skip(3).FirstOrDefault(a => a.IsOutput)?.ParameterValue as VariableReference;
                                    if (output != null) { Assign(st, output.Name, null); return None; }
                                    return new[] { new Result { Columns = new List<ResultColumn> { SqlValues.Column("Value", "nvarchar_128"), SqlValues.Column("Data", "nvarchar_4000") } } };
                                }
                            case "sp_configure": return Configure(st, Convert.ToString(Arg("@configname", 0)), Arg("@configvalue", 1));
                            // SQL Server stores extended properties, which sys.extended_properties
                            // then shows, and sp_reset_connection resets session state; in this
                            // stub all three calls do nothing.
                            case "sp_addextendedproperty": case "sp_updateextendedproperty": case "sp_reset_connection":
                                return None;
                            default:
                                return CallProcedure(st, pr, spec.Variable) ?? throw new SqlServerException(2812, $"Could not find stored procedure '{pr.ProcedureReference.ProcedureReference.Name.BaseIdentifier.Value}'.");
                        }
                    }
                default: throw new SqlServerException(40000, "This form of EXECUTE is not supported by the SQL Server stand-in.");
            }
        }

        /// <summary>The schema name of master on this connection (attached when another database is current).</summary>
        string MasterSchema(State st)
        {
            if (st.Database == "master") return "main";
            if (!(Scalar(st, "SELECT count(*) FROM pragma_database_list WHERE name = 'master'") is long n && n > 0)) Exec(st, "ATTACH DATABASE @p AS master", ("@p", DbPath("master")));
            return "master";
        }

        /// <summary>sp_configure [name [, value]]: lists the options or sets one (RECONFIGURE puts dynamic ones in use).
        /// Advanced options are seen only with 'show advanced options' on, as SQL Server does.</summary>
        IEnumerable<Result> Configure(State st, string name, object value)
        {
            var m = MasterSchema(st);
            var rows = new List<(string Name, long Min, long Max, long Value, long InUse)>();
            using (var cmd = st.Conn.CreateCommand())
            {
                cmd.CommandText = $"SELECT name, minimum, maximum, value, value_in_use FROM {m}.__tsql_config WHERE (@n IS NULL OR name LIKE @n || '%')"
                    + $" AND (is_advanced = 0 OR (SELECT value_in_use FROM {m}.__tsql_config WHERE configuration_id = 518) = 1) ORDER BY name";
                cmd.Parameters.AddWithValue("@n", (object)name ?? DBNull.Value);
                using var r = cmd.ExecuteReader();
                while (r.Read()) rows.Add((r.GetString(0), r.GetInt64(1), r.GetInt64(2), r.GetInt64(3), r.GetInt64(4)));
            }
            if (name != null && rows.Any(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase))) rows = rows.Where(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).ToList();
            if (name != null && rows.Count != 1) throw new SqlServerException(15123, $"The configuration option '{name}' does not exist, or it may be an advanced option.");
            if (value == null)
            {
                var list = new Result { Columns = new List<ResultColumn> { SqlValues.Column("name", "nvarchar_35"), SqlValues.Column("minimum", "int"), SqlValues.Column("maximum", "int"),
                    SqlValues.Column("config_value", "int"), SqlValues.Column("run_value", "int") } };
                foreach (var x in rows) list.Rows.Add(new object[] { x.Name, (int)x.Min, (int)x.Max, (int)x.Value, (int)x.InUse });
                return new[] { list };
            }
            var v = Convert.ToInt64(value, System.Globalization.CultureInfo.InvariantCulture);
            var o = rows[0];
            if (v < o.Min || v > o.Max) throw new SqlServerException(15129, $"'{v}' is not a valid value for configuration option '{o.Name}'.");
            Exec(st, $"UPDATE {m}.__tsql_config SET value = @v WHERE name = @n", ("@v", v), ("@n", o.Name));
            return new[] { new Result { Messages = new List<(int, string)> { (15457, $"Configuration option '{o.Name}' changed from {o.Value} to {v}. Run the RECONFIGURE statement to install.") } } };
        }

        void RestoreVars(Session session, Dictionary<string, (object, string)> saved)
        {
            var st = GetState(session);
            st.Vars.Clear();
            foreach (var kv in saved) st.Vars[kv.Key] = kv.Value;
        }

        static List<(string Schema, string Table)> TableNames(State st)
        {
            var list = new List<(string, string)>();
            using var cmd = st.Conn.CreateCommand();
            cmd.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite!_%' ESCAPE '!' AND name NOT LIKE '!_!_tsql!_%' ESCAPE '!' ORDER BY name";
            using var r = cmd.ExecuteReader();
            while (r.Read()) list.Add(SqlGen.SplitLocal(r.GetString(0)));
            return list;
        }

        // ---------- backup, restore, DBCC ----------

        static string DeviceFile(IList<DeviceInfo> devices) =>
            devices.Select(d => d.PhysicalDevice is StringLiteral s ? s.Value : null).FirstOrDefault(s => s != null)
            ?? throw new SqlServerException(3201, "Only BACKUP/RESTORE ... TO/FROM DISK = N'file' is supported by the SQL Server stand-in.");

        IEnumerable<Result> Backup(State st, BackupDatabaseStatement bk)
        {
            var started = DateTime.UtcNow;
            var name = bk.DatabaseName.Value ?? Convert.ToString(Eval(st, bk.DatabaseName.ValueExpression));
            var path = DbPath(name) ?? throw new SqlServerException(911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
            var file = DeviceFile(bk.Devices);
            var dir = Path.GetDirectoryName(Path.GetFullPath(file));
            if (!Directory.Exists(dir)) throw new SqlServerException(3201, $"Cannot open backup device '{file}'. Operating system error 3(The system cannot find the path specified.).");
            // SQL Server by default (NOINIT) appends a backup set to an existing media file; here
            // an existing file is always deleted first. The new file is a SQLite database copy,
            // not SQL Server's backup format, and DIFFERENTIAL still copies everything.
            if (File.Exists(file)) File.Delete(file);
            using var src = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
            using var dst = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
            src.Open();
            dst.Open();
            src.BackupDatabase(dst);
            // The messages SQL Server gives for a backup (STATS: the percentage done; then the pages copied).
            using var count = dst.CreateCommand();
            count.CommandText = "PRAGMA page_count";
            var pages = Convert.ToInt64(count.ExecuteScalar());
            var seconds = Math.Max((DateTime.UtcNow - started).TotalSeconds, 0.001);
            var messages = new List<(int, string)>();
            // With STATS, SQL Server reports progress at several steps (every 10 percent by
            // default); this stub gives only the final message.
            if (bk.Options.Any(o => o.OptionKind == BackupOptionKind.Stats)) messages.Add((3211, "100 percent processed."));
            messages.Add((4035, $"Processed {pages} pages for database '{name}', file '{name}' on file 1."));
            messages.Add((3014, FormattableString.Invariant($"BACKUP DATABASE successfully processed {pages} pages in {seconds:0.000} seconds ({new FileInfo(file).Length / 1048576.0 / seconds:0.000} MB/sec).")));
            // The backup history in msdb, as SQL Server keeps it (type D full, I differential).
            var option = (BackupOptionKind kind) => bk.Options.Any(o => o.OptionKind == kind);
            var history = new Session { Database = "msdb", UserName = st.Session.UserName, Internal = true };
            try
            {
                foreach (var _ in Execute(history, "INSERT INTO dbo.backupset (name, database_name, server_name, machine_name, type, backup_start_date, backup_finish_date, backup_size,"
                    + " compressed_backup_size, is_copy_only, has_backup_checksums, recovery_model, database_creation_date, physical_device_name)"
                    + " VALUES (@name, @db, @@SERVERNAME, @@SERVERNAME, @type, @start, GETDATE(), @size, @size, @copy, @checksum, N'SIMPLE', @created, @file)", new[]
                {
                    new SqlParam { Name = "@name", SqlType = "nvarchar", Value = bk.Options.FirstOrDefault(o => o.OptionKind == BackupOptionKind.Name) is BackupOption n ? Eval(st, n.Value) ?? DBNull.Value : DBNull.Value },
                    new SqlParam { Name = "@db", SqlType = "nvarchar", Value = name },
                    new SqlParam { Name = "@type", SqlType = "char", Value = option(BackupOptionKind.Differential) ? "I" : "D" },
                    new SqlParam { Name = "@start", SqlType = "datetime", Value = started.ToLocalTime() },
                    new SqlParam { Name = "@size", SqlType = "bigint", Value = new FileInfo(file).Length },
                    new SqlParam { Name = "@copy", SqlType = "bit", Value = option(BackupOptionKind.CopyOnly) },
                    new SqlParam { Name = "@checksum", SqlType = "bit", Value = option(BackupOptionKind.Checksum) },
                    new SqlParam { Name = "@created", SqlType = "datetime", Value = File.GetCreationTime(path) },
                    new SqlParam { Name = "@file", SqlType = "nvarchar", Value = Path.GetFullPath(file) },
                })) { }
            }
            finally { Close(history); }
            return new[] { new Result { Messages = messages } };
        }

        IEnumerable<Result> Restore(State st, RestoreStatement rs)
        {
            var file = DeviceFile(rs.Devices);
            if (!File.Exists(file)) throw new SqlServerException(3201, $"Cannot open backup device '{file}'. Operating system error 2(The system cannot find the file specified.).");
            var check = IntegrityCheck(file);
            switch (rs.Kind)
            {
                case RestoreStatementKind.VerifyOnly:
                    if (check != "ok") throw new SqlServerException(3013, "VERIFY DATABASE is terminating abnormally. " + check);
                    return new[] { new Result { Messages = new List<(int, string)> { (3262, "The backup set on file 1 is valid.") } } };
                case RestoreStatementKind.FileListOnly:
                    {
                        // The files of the backed-up database as sys.master_files shows them: data file and log file,
                        // named after the database the backup history gives for this file (else after the file).
                        var history = new Session { Database = "msdb", UserName = st.Session.UserName, Internal = true };
                        object source;
                        try
                        {
                            source = Execute(history, "SELECT TOP 1 database_name FROM dbo.backupset WHERE physical_device_name = @file ORDER BY backup_set_id DESC",
                                new[] { new SqlParam { Name = "@file", SqlType = "nvarchar", Value = Path.GetFullPath(file) } }).Last().Rows.FirstOrDefault()?[0];
                        }
                        finally { Close(history); }
                        var logical = source as string ?? Path.GetFileNameWithoutExtension(file);
                        var physical = DbPath(logical) ?? Path.Combine(folder, logical + ".sqlite");
                        // SQL Server's RESTORE FILELISTONLY returns many more columns (file ids,
                        // sizes, LSNs and others); this stub returns only these five.
                        var r = new Result { Columns = new[] { "LogicalName", "PhysicalName", "Type", "FileGroupName" }.Select(n => SqlValues.Column(n, "nvarchar_128")).ToList() };
                        r.Columns.Add(SqlValues.Column("Size", "decimal_20_0"));
                        r.Rows.Add(new object[] { logical, physical, "D", "PRIMARY", (decimal)new FileInfo(file).Length });
                        r.Rows.Add(new object[] { logical + "_log", physical + "-wal", "L", DBNull.Value, 0m });
                        return new[] { r };
                    }
                case RestoreStatementKind.Database:
                    {
                        var name = rs.DatabaseName.Value ?? Convert.ToString(Eval(st, rs.DatabaseName.ValueExpression));
                        if (check != "ok") throw new SqlServerException(3013, "RESTORE DATABASE is terminating abnormally. " + check);
                        if (st.Database.Equals(name, StringComparison.OrdinalIgnoreCase))
                            throw new SqlServerException(3102, $"RESTORE cannot process database '{name}' because it is in use by this session.");
                        // SQL Server needs exclusive access to the target database (error 3101
                        // when other sessions use it) and reads options such as MOVE, REPLACE and
                        // NORECOVERY. Here only the calling session is checked and no restore
                        // option is read; the backup file simply overwrites the database file.
                        lock (FileLock)
                        {
                            var target = DbPath(name) ?? Path.Combine(folder, name + ".sqlite");
                            foreach (var f in new[] { target + "-wal", target + "-shm" }) File.Delete(f);
                            File.Copy(file, target, true);
                            ForgetIdentity(st, null, target);
                        }
                        return None;
                    }
                // RESTORE HEADERONLY and LABELONLY return result sets in SQL Server; this stub
                // returns nothing for them.
                default: return None;
            }
        }

        static string IntegrityCheck(string file)
        {
            try
            {
                using var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Mode = SqliteOpenMode.ReadOnly, Pooling = false }.ToString());
                c.Open();
                using var cmd = c.CreateCommand();
                cmd.CommandText = "PRAGMA integrity_check";
                return Convert.ToString(cmd.ExecuteScalar());
            }
            catch (SqliteException e) { return e.Message; }
        }

        IEnumerable<Result> Dbcc(State st, DbccStatement d)
        {
            // CHECKDB, CHECKALLOC, CHECKCATALOG and SHRINKDATABASE name the database they work on (the current one if none).
            if (d.Command is DbccCommand.CheckDB or DbccCommand.CheckAlloc or DbccCommand.CheckCatalog or DbccCommand.ShrinkDatabase && d.Literals.Count > 0)
            {
                var v = d.Literals[0].Value;
                var db = v is ColumnReferenceExpression cr ? cr.MultiPartIdentifier.Identifiers.Last().Value : v is IdentifierLiteral il ? il.Value : Convert.ToString(Eval(st, v));
                if (long.TryParse(db, out var dbid)) db = DatabaseNames().Where((n, i) => (i == 0 ? 1 : i + 4) == dbid).FirstOrDefault();
                if (db != null && !db.Equals(st.Database, StringComparison.OrdinalIgnoreCase) && db != "0")
                {
                    if (DbPath(db) == null) throw new SqlServerException(2520, $"Could not find database '{db}'. The database either does not exist, or was dropped before a statement tried to use it.");
                    var other = new Session { Database = db, UserName = st.Session.UserName, Internal = true };
                    try { return DbccOn(GetState(other), d).ToList(); }
                    finally { Close(other); }
                }
            }
            return DbccOn(st, d);
        }

        IEnumerable<Result> DbccOn(State st, DbccStatement d)
        {
            if (d.Literals.Any(l => l.Value is IdentifierLiteral { Value: var v } && v.StartsWith("REPAIR_", StringComparison.OrdinalIgnoreCase))
                && (Convert.ToString(Scalar(st, "SELECT value FROM __tsql_dbinfo WHERE name = 'user_access'")) != "1"
                    || Sessions.Values.Any(s => s != st.Session && !s.Internal && s.Database.Equals(st.Database, StringComparison.OrdinalIgnoreCase))))
                throw new SqlServerException(7919, "Repair statement not processed. Database needs to be in single user mode.");
            switch (d.Command)
            {
                case DbccCommand.CheckDB: case DbccCommand.CheckAlloc: case DbccCommand.CheckCatalog: case DbccCommand.CheckTable:
                    {
                        // SQL Server's CHECKTABLE checks only the named table, and REPAIR options
                        // can fix errors. Here every one of these commands runs SQLite's
                        // whole-database integrity and foreign key checks, and nothing is
                        // repaired.
                        var check = Convert.ToString(Scalar(st, "PRAGMA integrity_check"));
                        if (check != "ok") throw new SqlServerException(8939, "Table error: " + check);
                        var fk = Scalar(st, "SELECT count(*) FROM pragma_foreign_key_check");
                        if (fk is long n && n > 0) throw new SqlServerException(8939, $"Table error: {n} rows break foreign keys.");
                        if (d.Command == DbccCommand.CheckDB)
                            Exec(st, "INSERT OR REPLACE INTO __tsql_dbinfo VALUES ('lastgoodcheckdbtime', t_getdate())");
                        if (d.Options.Any(o => o.OptionKind == DbccOptionKind.NoInfoMessages)) return None;
                        return new[] { new Result { Messages = new List<(int, string)> { (2528, "DBCC execution completed. If DBCC printed error messages, contact your system administrator.") } } };
                    }
                case DbccCommand.CheckIdent:
                    {
                        var v0 = d.Literals[0].Value;
                        var p = NameParts(v0 is ColumnReferenceExpression cr ? string.Join(".", cr.MultiPartIdentifier.Identifiers.Select(i => i.Value)) : v0 is IdentifierLiteral il ? il.Value : Convert.ToString(Eval(st, v0)));
                        var local = SqlGen.LocalName(p.Count > 1 ? p[^2] : null, p[^1]);
                        // Without a new value, SQL Server's DBCC CHECKIDENT reports the current
                        // identity and raises it to the column's maximum if it is lower, and it
                        // always prints an identity message; this stub only applies an explicit
                        // RESEED value and prints nothing.
                        if (d.Literals.Count > 2)
                        {
                            Exec(st, "UPDATE __tsql_identity SET last = @v WHERE tbl = @t", ("@v", Convert.ToInt64(Eval(st, d.Literals[2].Value))), ("@t", local));
                            ForgetIdentity(st, local);
                        }
                        return None;
                    }
                case DbccCommand.ShrinkDatabase: case DbccCommand.ShrinkFile:
                    // SQL Server's shrink commands return a result set of file sizes and honour a
                    // target size; here SHRINKFILE's target is ignored, VACUUM runs only outside a
                    // transaction, and no rows come back.
                    if (st.Session.TransactionDepth == 0) Exec(st, "VACUUM");
                    return None;
                default: return None;
            }
        }
    }
}
