// Stand-in for Microsoft SQL Server (engine part): stored procedures, scalar functions and triggers. Their
// T-SQL text is kept in __tsql_module and run by the engine when called (EXEC, dbo.fn(...)) or fired.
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
        static string Text(TSqlFragment f) =>
            string.Concat(Enumerable.Range(f.FirstTokenIndex, f.LastTokenIndex - f.FirstTokenIndex + 1).Select(i => f.ScriptTokenStream[i].Text));

        /// <summary>CREATE/ALTER PROCEDURE, FUNCTION, TRIGGER: keeps the text; null if 's' is none of them.</summary>
        bool DefineModule(State st, TSqlStatement s)
        {
            string name, type, parent = null;
            bool alter = s.GetType().Name.StartsWith("Alter"), createOrAlter = s.GetType().Name.StartsWith("CreateOrAlter");
            switch (s)
            {
                case ProcedureStatementBody p: name = SqlGen.LocalName(p.ProcedureReference.Name.SchemaIdentifier?.Value, p.ProcedureReference.Name.BaseIdentifier.Value); type = "P"; break;
                case FunctionStatementBody f:
                    // SQL Server also supports inline and multi-statement table-valued functions,
                    // but this stub rejects any function that does not return a scalar.
                    if (!(f.ReturnType is ScalarFunctionReturnType)) throw new SqlServerException(40000, "Only scalar functions are supported by the SQL Server stand-in.");
                    name = SqlGen.LocalName(f.Name.SchemaIdentifier?.Value, f.Name.BaseIdentifier.Value); type = "FN"; break;
                case TriggerStatementBody t:
                    name = SqlGen.LocalName(t.Name.SchemaIdentifier?.Value, t.Name.BaseIdentifier.Value); type = "TR";
                    parent = new SqlGen(st).LocalName(t.TriggerObject.Name);
                    // SQL Server supports INSTEAD OF triggers on tables and views, but this stub
                    // refuses them when they are defined, so only AFTER triggers are ever fired.
                    if (t.TriggerType == TriggerType.InsteadOf) throw new SqlServerException(40000, "INSTEAD OF triggers are not supported by the SQL Server stand-in.");
                    break;
                default: return false;
            }
            var exists = Scalar(st, "SELECT count(*) FROM __tsql_module WHERE name = @n", ("@n", name)) is long n && n > 0;
            if (exists && !alter && !createOrAlter) throw new SqlServerException(2714, $"There is already an object named '{name}' in the database.");
            if (!exists && alter) throw new SqlServerException(208, $"Invalid object name '{name}'.");
            Exec(st, "INSERT OR REPLACE INTO __tsql_module(name, type, parent, sql, disabled) VALUES (@n, @t, @p, @s, 0)",
                ("@n", name), ("@t", type), ("@p", parent), ("@s", Text(s)));
            return true;
        }

        void DropModules(State st, DropObjectsStatement d)
        {
            foreach (var o in d.Objects)
            {
                var name = SqlGen.LocalName(o.SchemaIdentifier?.Value, o.BaseIdentifier.Value);
                if (Scalar(st, "DELETE FROM __tsql_module WHERE name = @n RETURNING 1", ("@n", name)) == null && !d.IsIfExists)
                    throw new SqlServerException(3701, $"Cannot drop the object '{o.BaseIdentifier.Value}', because it does not exist or you do not have permission.", 11);
            }
        }

        void EnableTriggers(State st, string table, bool all, IEnumerable<string> names, bool enable)
        {
            if (all) Exec(st, "UPDATE __tsql_module SET disabled = @d WHERE type = 'TR' AND parent = @p", ("@d", enable ? 0 : 1), ("@p", table));
            else foreach (var n in names) Exec(st, "UPDATE __tsql_module SET disabled = @d WHERE type = 'TR' AND name = @n", ("@d", enable ? 0 : 1), ("@n", n));
        }

        static TSqlStatement Module(State st, string name, string type, string db = null)
        {
            var sql = Scalar(st, $"SELECT sql FROM {(db == null ? "" : Q(db) + ".")}__tsql_module WHERE name = @n AND type = @t", ("@n", name), ("@t", type)) as string;
            return sql == null ? null : Parse(sql).Batches[0].Statements[0];
        }

        /// <summary>Runs a body with its own variables (the parameters), restoring the caller's afterwards.</summary>
        List<Result> RunBody(State st, StatementList body, Dictionary<string, (object, string)> vars, out object returned)
        {
            var saved = new Dictionary<string, (object, string)>(st.Vars);
            st.Vars.Clear();
            foreach (var kv in vars) st.Vars[kv.Key] = kv.Value;
            var results = new List<Result>();
            var tableVars = new List<string>();
            returned = null;
            try
            {
                foreach (var x in body.Statements) results.AddRange(Run(st, x, tableVars));
            }
            catch (ReturnSignal r) { returned = r.Value; }
            finally
            {
                foreach (var t in tableVars) Exec(st, $"DROP TABLE IF EXISTS temp.{Q(t)}");
                foreach (var kv in st.Vars) vars[kv.Key] = kv.Value;
                st.Vars.Clear();
                foreach (var kv in saved) st.Vars[kv.Key] = kv.Value;
            }
            return results;
        }

        /// <summary>EXEC of a stored procedure; null when there is none of that name.</summary>
        List<Result> CallProcedure(State st, ExecutableProcedureReference pr, VariableReference returnStatus)
        {
            var n = pr.ProcedureReference.ProcedureReference.Name;
            if (!(Module(st, SqlGen.LocalName(n.SchemaIdentifier?.Value, n.BaseIdentifier.Value), "P") is ProcedureStatementBody proc)) return null;
            var vars = new Dictionary<string, (object, string)>(StringComparer.OrdinalIgnoreCase);
            var outputs = new List<(string Param, string Var)>();
            for (int i = 0; i < proc.Parameters.Count; i++)
            {
                var p = proc.Parameters[i];
                var arg = pr.Parameters.FirstOrDefault(a => a.Variable?.Name.Equals(p.VariableName.Value, StringComparison.OrdinalIgnoreCase) == true)
                    ?? (i < pr.Parameters.Count && pr.Parameters[i].Variable == null ? pr.Parameters[i] : null);
                object value = arg != null && !(arg.ParameterValue is DefaultLiteral) ? Eval(st, arg.ParameterValue) : p.Value != null ? Eval(st, p.Value) : null;
                if (arg == null && p.Value == null) throw new SqlServerException(201, $"Procedure or function '{n.BaseIdentifier.Value}' expects parameter '{p.VariableName.Value}', which was not supplied.");
                vars[p.VariableName.Value] = (value, SqlGen.TypeToken(p.DataType));
                if (arg != null && arg.IsOutput && arg.ParameterValue is VariableReference v) outputs.Add((p.VariableName.Value, v.Name));
            }
            var results = RunBody(st, proc.StatementList, vars, out var status);
            foreach (var (param, v) in outputs) Assign(st, v, vars[param].Item1);
            if (returnStatus != null) Assign(st, returnStatus.Name, status ?? 0L);
            return results;
        }

        /// <summary>A call of a scalar user function (t_udf('name', args...) in the generated SQL).</summary>
        object CallFunction(State st, object[] args)
        {
            var name = (string)args[0];
            var db = name.Contains(':') ? name.Substring(0, name.IndexOf(':')) : null;
            if (db != null) name = name.Substring(db.Length + 1);
            if (!(Module(st, name, "FN", db) is FunctionStatementBody fn)) throw new SqlServerException(4121, $"Cannot find either column \"dbo\" or the user-defined function or aggregate \"{name}\", or the name is ambiguous.");
            var vars = new Dictionary<string, (object, string)>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < fn.Parameters.Count; i++)
            {
                var p = fn.Parameters[i];
                // SQL Server rejects a scalar function call with too few arguments and does not
                // apply defaults unless DEFAULT is passed; here a missing or NULL argument
                // silently becomes NULL and the parameter's declared default is never read.
                vars[p.VariableName.Value] = (i + 1 < args.Length && !(args[i + 1] is DBNull) ? args[i + 1] : null, SqlGen.TypeToken(p.DataType));
            }
            RunBody(st, fn.StatementList, vars, out var value);
            return value;
        }

        /// <summary>Fires the enabled AFTER triggers of 'table' for an action, with the inserted/deleted rows
        /// in the TEMP tables "inserted" and "deleted" (as UPDATE(col) reads 'updated').</summary>
        void FireTriggers(State st, string table, TriggerActionType action, string insertedSql, string deletedSql, ICollection<string> updated)
        {
            if (table == null) return;
            var names = new List<string>();
            using (var cmd = st.Conn.CreateCommand())
            {
                cmd.CommandText = "SELECT name FROM __tsql_module WHERE type = 'TR' AND parent = @p AND disabled = 0 ORDER BY rowid";
                cmd.Parameters.AddWithValue("@p", table);
                using var r = cmd.ExecuteReader();
                while (r.Read()) names.Add(r.GetString(0));
            }
            foreach (var name in names)
            {
                var trg = (TriggerStatementBody)Module(st, name, "TR");
                if (!trg.TriggerActions.Any(a => a.TriggerActionType == action)) continue;
                // In SQL Server, inserted and deleted exist only inside the trigger; here they are
                // real TEMP tables on the connection that remain after the trigger ends, until the
                // next firing drops and rebuilds them.
                Exec(st, "DROP TABLE IF EXISTS temp.inserted; DROP TABLE IF EXISTS temp.deleted;"
                    + $" CREATE TEMP TABLE inserted AS {insertedSql ?? $"SELECT * FROM {Q(table)} WHERE 0"};"
                    + $" CREATE TEMP TABLE deleted AS {deletedSql ?? $"SELECT * FROM {Q(table)} WHERE 0"};");
                var savedUpdated = st.Updated;
                st.Updated = updated;
                try { RunBody(st, trg.StatementList, new Dictionary<string, (object, string)>(StringComparer.OrdinalIgnoreCase), out _); }
                finally { st.Updated = savedUpdated; }
            }
        }

        bool HasTriggers(State st, string table) =>
            table != null && Scalar(st, "SELECT count(*) FROM __tsql_module WHERE type = 'TR' AND parent = @p AND disabled = 0", ("@p", table)) is long n && n > 0;
    }
}
