// Stand-in for Microsoft SQL Server (engine part): turns the T-SQL syntax tree (ScriptDom) of queries,
// expressions and DML into SQLite SQL text. What it does not know raises a SqlServerException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace FenteDex.Stubs.SqlServer
{
    /// <summary>An output column of a generated query: its name, and its T-SQL type when the syntax tells it.</summary>
    sealed class GenColumn
    {
        public string Name, Type;
        public VariableReference Variable;    // SELECT @v = expr
    }

    sealed class SqlGen
    {
        public readonly HashSet<string> Variables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public readonly HashSet<string> Catalog = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public readonly HashSet<string> Attach = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Dictionary<string, string>> derived = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        readonly SqliteEngine.State state;
        readonly Dictionary<string, string> tables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);   // alias -> SQLite table
        readonly Dictionary<string, string> catalogs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); // alias -> catalog view
        public Dictionary<string, string> Substitute;   // "alias.column" -> SQL text (MERGE source rows)
        string returningTable;                          // OUTPUT: INSERTED./DELETED. columns of this table

        public SqlGen(SqliteEngine.State state) { this.state = state; }

        public static string Q(string id) => "\"" + id.Replace("\"", "\"\"") + "\"";
        public static string Lit(string s) => s == null ? "NULL" : "'" + s.Replace("'", "''") + "'";
        static SqlServerException Unsupported(TSqlFragment f) =>
            new SqlServerException(40000, $"The SQL Server stand-in does not support {f.GetType().Name} (line {f.StartLine}).");

        // ---------- names ----------

        static readonly HashSet<string> CatalogNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "sysdatabases", "sysobjects", "syscolumns", "sysindexes", "sysprocesses" };

        /// <summary>The SQLite table name of a T-SQL schema and table: dbo.T is "T", upd.T is "upd.T".</summary>
        public static string LocalName(string schema, string name) =>
            string.IsNullOrEmpty(schema) || schema.Equals("dbo", StringComparison.OrdinalIgnoreCase) ? name : schema + "." + name;

        public static (string schema, string name) SplitLocal(string local)
        {
            int i = local.IndexOf('.');
            return i < 0 ? ("dbo", local) : (local.Substring(0, i), local.Substring(i + 1));
        }

        public string LocalName(SchemaObjectName n) => LocalName(NullIfEmpty(n.SchemaIdentifier?.Value), n.BaseIdentifier.Value);
        static string NullIfEmpty(string s) => string.IsNullOrEmpty(s) ? null : s;

        /// <summary>The SQLite reference (quoted) of a T-SQL table name.</summary>
        public string Table(SchemaObjectName n)
        {
            string name = n.BaseIdentifier.Value, schema = NullIfEmpty(n.SchemaIdentifier?.Value), db = NullIfEmpty(n.DatabaseIdentifier?.Value);
            if (name.StartsWith("#")) return "temp." + Q(name);
            if (schema != null && (schema.Equals("sys", StringComparison.OrdinalIgnoreCase) || schema.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase))
                || CatalogNames.Contains(name) && (schema == null || schema.Equals("dbo", StringComparison.OrdinalIgnoreCase)))
            {
                var c = ((schema == null || schema.Equals("dbo", StringComparison.OrdinalIgnoreCase) ? "sys" : schema) + "." + name).ToLowerInvariant();
                Catalog.Add(c);
                if (c == "sys.database_files" && db != null && !db.Equals(state.Database, StringComparison.OrdinalIgnoreCase))
                    return $"(SELECT * FROM temp.\"sys.master_files\" WHERE database_id = t_db_id({Lit(db)}))";
                return "temp." + Q(c);
            }
            var local = LocalName(schema, name);
            if (db != null && !db.Equals(state.Database, StringComparison.OrdinalIgnoreCase))
            {
                Attach.Add(db);
                return Q(db) + "." + Q(local);
            }
            return Q(local);
        }

        // ---------- types ----------

        /// <summary>T-SQL type as stored in a SQLite declared type: nvarchar_150, decimal_18_2, varchar_max.</summary>
        public static string TypeToken(DataTypeReference dt)
        {
            switch (dt)
            {
                case SqlDataTypeReference s:
                    var name = s.SqlDataTypeOption.ToString().ToLowerInvariant();
                    if (name == "rowversion") name = "timestamp";
                    if (name == "datetime2" || name == "time" || name == "datetimeoffset" || name == "float") return name;
                    var ps = s.Parameters.Select(p => p is MaxLiteral ? "max" : p.Value);
                    return string.Join("_", new[] { name }.Concat(ps));
                case UserDataTypeReference u: return u.Name.BaseIdentifier.Value.ToLowerInvariant();
                case XmlDataTypeReference: return "xml";
                default: throw Unsupported(dt);
            }
        }

        static string TypeName(DataTypeReference dt) => TypeToken(dt).Split('_')[0];

        public static bool IsTextType(string token)
        {
            var t = token.Split('_')[0];
            return SqlValues.IsString(t) || t == "uniqueidentifier" || t == "sysname";
        }

        public string TypeOf(ScalarExpression e)
        {
            switch (e)
            {
                case CastCall c: return TypeToken(c.DataType);
                case ConvertCall c: return TypeToken(c.DataType);
                case TryCastCall c: return TypeToken(c.DataType);
                case TryConvertCall c: return TypeToken(c.DataType);
                case StringLiteral s: return s.IsNational ? "nvarchar_4000" : "varchar_8000";
                case IntegerLiteral i: return long.TryParse(i.Value, out var l) && l <= int.MaxValue ? "int" : "bigint";
                case NumericLiteral n: return "decimal_38_" + (n.Value.Contains('.') ? n.Value.Length - n.Value.IndexOf('.') - 1 : 0);
                case RealLiteral: return "float";
                case MoneyLiteral: return "money";
                case BinaryLiteral: return "varbinary_max";
                case ParenthesisExpression p: return TypeOf(p.Expression);
                case ScalarSubquery { QueryExpression: QuerySpecification { SelectElements: { Count: 1 } els } } when els[0] is SelectScalarExpression one: return TypeOf(one.Expression);
                case UnaryExpression u: return TypeOf(u.Expression);
                case BinaryExpression b:
                    {
                        // Arithmetic on bits and bitwise operators on binary literals give int, as in SQL Server.
                        var t = TypeOf(b.FirstExpression) ?? TypeOf(b.SecondExpression);
                        return t == "bit" || t != null && t.Contains("binary") && b.BinaryExpressionType != BinaryExpressionType.Add ? "int" : t;
                    }
                case SearchedCaseExpression sc: return Highest(sc.WhenClauses.Select(w => w.ThenExpression).Append(sc.ElseExpression));
                case SimpleCaseExpression sc: return Highest(sc.WhenClauses.Select(w => w.ThenExpression).Append(sc.ElseExpression));
                case CoalesceExpression co: return co.Expressions.Select(TypeOf).FirstOrDefault(t => t != null);
                case NullIfExpression ni: return TypeOf(ni.FirstExpression);
                case IIfCall ii: return TypeOf(ii.ThenExpression) ?? TypeOf(ii.ElseExpression);
                case VariableReference v: return state.VariableType(v.Name);
                case GlobalVariableExpression g:
                    switch (g.Name.ToUpperInvariant())
                    {
                        case "@@IDENTITY": return "decimal_38_0";
                        case "@@VERSION": case "@@SERVERNAME": case "@@LANGUAGE": case "@@SERVICENAME": return "nvarchar_300";
                        case "@@MAX_PRECISION": return "tinyint";
                        case "@@SPID": return "smallint";
                        default: return "int";
                    }
                case ColumnReferenceExpression c:
                    {
                        var ids = c.MultiPartIdentifier?.Identifiers;
                        if (ids == null) return null;
                        var col = ids[ids.Count - 1].Value;
                        var qual = ids.Count > 1 ? ids[ids.Count - 2].Value : null;
                        if (returningTable != null && qual != null && (qual.Equals("inserted", StringComparison.OrdinalIgnoreCase) || qual.Equals("deleted", StringComparison.OrdinalIgnoreCase)))
                            return state.ColumnType(returningTable, col);
                        if (qual != null && derived.TryGetValue(qual, out var cols) && cols.TryGetValue(col, out var t)) return t;
                        if (qual == null && tables.Count + catalogs.Count == 1) qual = tables.Keys.Concat(catalogs.Keys).First();
                        if (qual != null && catalogs.TryGetValue(qual, out var catalog)) return SqliteEngine.CatalogColumnType(catalog, col);
                        return qual != null && tables.TryGetValue(qual, out var local) && local != null && !(Substitute?.ContainsKey(qual + "." + col) ?? false) ? state.ColumnType(local, col) : null;
                    }
                case FunctionCall f:
                    switch (f.FunctionName.Value.ToLowerInvariant())
                    {
                        case "count": case "len": case "charindex": case "datediff": case "datepart": case "year": case "month": case "day":
                        case "object_id": case "schema_id": case "datalength": case "db_id": case "isnumeric": case "row_number": case "rank": case "dense_rank":
                        case "checksum": case "ascii": case "unicode": case "isdate":
                            return "int";
                        case "count_big": return "bigint";
                        case "getdate": case "getutcdate": case "eomonth": return "datetime";
                        case "sysdatetime": case "sysutcdatetime": return "datetime2";
                        case "dateadd":
                            var dt = f.Parameters.Count == 3 ? TypeOf(f.Parameters[2]) : null;
                            return dt == null || IsTextType(dt) || !dt.StartsWith("date") && !dt.StartsWith("time") && dt != "smalldatetime" ? "datetime" : dt;
                        case "newid": case "newsequentialid": return "uniqueidentifier";
                        case "scope_identity": case "ident_current": return "decimal_38_0";
                        case "db_name": case "schema_name": case "object_name": case "suser_sname": case "app_name": return "nvarchar_128";
                        case "suser_sid": case "sid_binary": return "varbinary_85";
                        case "sum": case "min": case "max": case "avg": case "abs": case "round": case "floor": case "ceiling": case "isnull":
                            return f.Parameters.Count > 0 ? TypeOf(f.Parameters[0]) : null;
                        case "format": case "upper": case "lower": case "ltrim": case "rtrim": case "trim": case "substring": case "replace":
                        case "replicate": case "concat": case "left": case "right": case "stuff": case "reverse": case "space": case "str":
                        case "char": case "nchar": case "string_agg": case "quotename":
                            return "nvarchar_4000";
                        default: return null;
                    }
                case LeftFunctionCall: case RightFunctionCall: return "nvarchar_4000";
                case ParameterlessCall: return "datetime";
                default: return null;
            }
        }

        static readonly string[] Precedence = { "datetimeoffset", "datetime2", "datetime", "smalldatetime", "date", "time", "float", "real", "decimal", "numeric", "money",
            "bigint", "int", "smallint", "tinyint", "bit" };

        /// <summary>The type of a CASE: that of highest precedence among its results (NULLs aside); unknown if any result's type is.</summary>
        string Highest(IEnumerable<ScalarExpression> results)
        {
            var types = results.Where(r => r != null && !(r is NullLiteral)).Select(TypeOf).ToList();
            if (types.Count == 0 || types.Any(t => t == null)) return null;
            return types.OrderBy(t => Array.IndexOf(Precedence, t.Split('_')[0]) is int i && i >= 0 ? i : Precedence.Length).First();
        }

        bool IsStringExpr(ScalarExpression e)
        {
            switch (e)
            {
                case StringLiteral: return true;
                case ParenthesisExpression p: return IsStringExpr(p.Expression);
                case BinaryExpression b when b.BinaryExpressionType == BinaryExpressionType.Add: return IsStringExpr(b.FirstExpression) || IsStringExpr(b.SecondExpression);
                case IntegerLiteral: case NumericLiteral: case RealLiteral: return false;
                default:
                    var t = TypeOf(e);
                    return t != null && IsTextType(t) && !(e is ColumnReferenceExpression) || e is FunctionCall f && f.FunctionName.Value.Equals("isnull", StringComparison.OrdinalIgnoreCase) && t != null && IsTextType(t);
            }
        }

        // ---------- expressions ----------

        public string E(ScalarExpression e)
        {
            switch (e)
            {
                case null: return "NULL";
                case ColumnReferenceExpression c: return Column(c);
                case IntegerLiteral i: return i.Value;
                case NumericLiteral n: return n.Value;
                case RealLiteral r: return r.Value;
                case MoneyLiteral m: return m.Value.TrimStart('$');
                case StringLiteral s: return Lit(s.Value);
                case BinaryLiteral b:
                    var hex = b.Value.Substring(2);
                    return "X'" + (hex.Length % 2 == 1 ? "0" : "") + hex + "'";
                case NullLiteral: return "NULL";
                case VariableReference v:
                    Variables.Add(v.Name);
                    return v.Name;
                case GlobalVariableExpression g:
                    switch (g.Name.ToUpperInvariant())
                    {
                        case "@@ROWCOUNT": return "t_rowcount()";
                        case "@@IDENTITY": return "t_scope_identity()";
                        case "@@TRANCOUNT": return "t_trancount()";
                        case "@@VERSION": return Lit(SqliteEngine.Version);
                        case "@@SERVERNAME": return Lit(Environment.MachineName);
                        case "@@SPID": return state.Session.Id.ToString();
                        case "@@SERVICENAME": return "'MSSQLSERVER'";
                        case "@@MAX_PRECISION": return "38";
                        // @@ERROR and @@OPTIONS are a fixed 0 in this stub. In SQL Server, @@ERROR
                        // is the error number of the last statement and @@OPTIONS is the bitmask
                        // of the session's current SET options.
                        case "@@ERROR": case "@@OPTIONS": return "0";
                        case "@@LANGUAGE": return "'us_english'";
                        case "@@MICROSOFTVERSION":   // major << 24 | minor << 16 | build of the product version
                            var v = System.Version.Parse(SqliteEngine.ProductVersion);
                            return ((long)v.Major << 24 | (long)v.Minor << 16 | (long)v.Build).ToString();
                        default: throw new SqlServerException(137, $"Must declare the scalar variable \"{g.Name}\".");
                    }
                case ParenthesisExpression p: return "(" + E(p.Expression) + ")";
                case UnaryExpression u:
                    return (u.UnaryExpressionType == UnaryExpressionType.Negative ? "-" : u.UnaryExpressionType == UnaryExpressionType.BitwiseNot ? "~" : "+") + E(u.Expression);
                case BinaryExpression b: return Binary(b);
                case CastCall c: return Cast(E(c.Parameter), c.DataType, null);
                case TryCastCall c: return Cast(E(c.Parameter), c.DataType, null);
                case ConvertCall c: return Cast(E(c.Parameter), c.DataType, c.Style);
                // TRY_CAST and TRY_CONVERT are translated exactly like CAST and CONVERT, with no
                // separate handling. In SQL Server they return NULL instead of raising an error
                // when the conversion fails.
                case TryConvertCall c: return Cast(E(c.Parameter), c.DataType, c.Style);
                case FunctionCall f: return Function(f);
                case LeftFunctionCall l: return $"t_left({E(l.Parameters[0])}, {E(l.Parameters[1])})";
                case RightFunctionCall r: return $"t_right({E(r.Parameters[0])}, {E(r.Parameters[1])})";
                case ParameterlessCall pc:
                    // Only CURRENT_TIMESTAMP is mapped to the clock. Every other parameterless
                    // call, such as CURRENT_USER, SESSION_USER, SYSTEM_USER or USER, becomes the
                    // fixed text 'dbo' here, whereas SQL Server returns the actual user or login
                    // name.
                    return pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? "t_getdate()" : "'dbo'";
                case SearchedCaseExpression sc:
                    return "CASE" + string.Concat(sc.WhenClauses.Select(w => $" WHEN {B(w.WhenExpression)} THEN {E(w.ThenExpression)}"))
                        + (sc.ElseExpression != null ? " ELSE " + E(sc.ElseExpression) : "") + " END";
                case SimpleCaseExpression sc:
                    return "CASE " + E(sc.InputExpression) + string.Concat(sc.WhenClauses.Select(w => $" WHEN {E(w.WhenExpression)} THEN {E(w.ThenExpression)}"))
                        + (sc.ElseExpression != null ? " ELSE " + E(sc.ElseExpression) : "") + " END";
                case CoalesceExpression co: return "coalesce(" + string.Join(", ", co.Expressions.Select(E)) + ")";
                case NullIfExpression ni: return $"nullif({E(ni.FirstExpression)}, {E(ni.SecondExpression)})";
                case IIfCall ii: return $"CASE WHEN {B(ii.Predicate)} THEN {E(ii.ThenExpression)} ELSE {E(ii.ElseExpression)} END";
                case ScalarSubquery sq: return "(" + Query(sq.QueryExpression, null) + ")";
                default: throw Unsupported(e);
            }
        }

        string Column(ColumnReferenceExpression c)
        {
            if (c.ColumnType == ColumnType.Wildcard) return "*";
            if (c.MultiPartIdentifier == null) throw Unsupported(c);
            var ids = c.MultiPartIdentifier.Identifiers;
            var col = ids[ids.Count - 1].Value;
            var qual = ids.Count > 1 ? ids[ids.Count - 2].Value : null;
            if (Substitute != null && qual != null && Substitute.TryGetValue(qual + "." + col, out var s)) return s;
            if (returningTable != null && qual != null && (qual.Equals("inserted", StringComparison.OrdinalIgnoreCase) || qual.Equals("deleted", StringComparison.OrdinalIgnoreCase)))
                return Q(col);
            return qual == null ? Q(col) : Q(qual) + "." + Q(col);
        }

        /// <summary>An operand of a bitwise operator: binary literals (also as CASE results) are the numbers they spell.</summary>
        string Bits(ScalarExpression e) => e switch
        {
            BinaryLiteral bl when bl.Value.Length <= 18 => Convert.ToInt64(bl.Value.Substring(2), 16).ToString(),
            ParenthesisExpression p => "(" + Bits(p.Expression) + ")",
            SearchedCaseExpression sc => "CASE" + string.Concat(sc.WhenClauses.Select(w => $" WHEN {B(w.WhenExpression)} THEN {Bits(w.ThenExpression)}"))
                + (sc.ElseExpression != null ? " ELSE " + Bits(sc.ElseExpression) : "") + " END",
            SimpleCaseExpression sc => "CASE " + E(sc.InputExpression) + string.Concat(sc.WhenClauses.Select(w => $" WHEN {E(w.WhenExpression)} THEN {Bits(w.ThenExpression)}"))
                + (sc.ElseExpression != null ? " ELSE " + Bits(sc.ElseExpression) : "") + " END",
            _ => E(e),
        };

        string Binary(BinaryExpression b)
        {
            bool bitwise = b.BinaryExpressionType is BinaryExpressionType.BitwiseAnd or BinaryExpressionType.BitwiseOr or BinaryExpressionType.BitwiseXor;
            string l = bitwise ? Bits(b.FirstExpression) : E(b.FirstExpression), r = bitwise ? Bits(b.SecondExpression) : E(b.SecondExpression);
            switch (b.BinaryExpressionType)
            {
                case BinaryExpressionType.Add:
                    if (IsStringExpr(b.FirstExpression) || IsStringExpr(b.SecondExpression)) return $"({l} || {r})";
                    if (IsNumber(b.FirstExpression) || IsNumber(b.SecondExpression)) return $"({l} + {r})";
                    return $"t_add({l}, {r})";
                case BinaryExpressionType.Subtract: return $"({l} - {r})";
                case BinaryExpressionType.Multiply: return $"({l} * {r})";
                case BinaryExpressionType.Divide: return $"({l} / {r})";
                case BinaryExpressionType.Modulo: return $"({l} % {r})";
                case BinaryExpressionType.BitwiseAnd: return $"({l} & {r})";
                case BinaryExpressionType.BitwiseOr: return $"({l} | {r})";
                case BinaryExpressionType.BitwiseXor: return $"(({l} | {r}) - ({l} & {r}))";
                default: throw Unsupported(b);
            }
        }

        static bool IsNumber(ScalarExpression e) => e is IntegerLiteral || e is NumericLiteral || e is RealLiteral
            || e is UnaryExpression u && IsNumber(u.Expression) || e is ParenthesisExpression p && IsNumber(p.Expression);

        string Cast(string x, DataTypeReference dt, ScalarExpression style)
        {
            var token = TypeToken(dt);
            var parts = token.Split('_');
            switch (parts[0])
            {
                case "int": case "bigint": case "smallint": case "tinyint":
                    // A binary literal is a big-endian number (CAST(0x0001 AS int) is 1).
                    var hex = System.Text.RegularExpressions.Regex.Match(x, "^X'([0-9A-Fa-f]{1,16})'$");
                    return hex.Success ? Convert.ToInt64(hex.Groups[1].Value, 16).ToString() : $"CAST({x} AS INTEGER)";
                case "bit": return long.TryParse(x, out var bl) ? (bl != 0 ? "1" : "0") : $"(CASE WHEN {x} IS NULL THEN NULL WHEN CAST({x} AS REAL) <> 0 THEN 1 ELSE 0 END)";
                case "decimal": case "numeric": case "money": case "smallmoney":
                    // DECIMAL, NUMERIC, MONEY and SMALLMONEY become SQLite INTEGER when the scale
                    // is 0 and REAL otherwise. This makes them binary floating point, unlike SQL
                    // Server, where these types hold exact values at their declared precision and
                    // scale.
                    return parts.Length > 2 && parts[2] == "0" ? $"CAST({x} AS INTEGER)" : $"CAST({x} AS REAL)";
                case "float": case "real": return $"CAST({x} AS REAL)";
                case "datetime": case "datetime2": case "smalldatetime": return $"t_datetime({x})";
                case "date": return $"t_date({x})";
                case "uniqueidentifier": return $"t_guid({x})";
                case "varbinary": case "binary": case "image": return $"CAST({x} AS BLOB)";
                case "nvarchar": case "varchar": case "nchar": case "char": case "ntext": case "text": case "sysname":
                    var t = style != null ? $"t_convert_text({x}, {E(style)})" : $"CAST({x} AS TEXT)";
                    // The CHAR and NCHAR targets are only cut to their length here and never
                    // padded. SQL Server pads fixed-length character values with trailing spaces
                    // up to the declared length.
                    return parts.Length > 1 && parts[1] != "max" ? $"substr({t}, 1, {parts[1]})" : t;
                default: return x;
            }
        }

        string Args(FunctionCall f, int skip = 0) => string.Join(", ", f.Parameters.Skip(skip).Select(E));

        static string DatePartName(ScalarExpression e) => e switch
        {
            ColumnReferenceExpression c => Lit(c.MultiPartIdentifier.Identifiers.Last().Value),
            StringLiteral s => Lit(s.Value),
            IdentifierLiteral i => Lit(i.Value),
            _ => throw Unsupported(e),
        };

        string Function(FunctionCall f)
        {
            if (f.CallTarget is MultiPartIdentifierCallTarget ct)
            {
                var ids = ct.MultiPartIdentifier.Identifiers;
                var fdb = ids.Count > 1 ? ids[ids.Count - 2].Value : null;   // db.schema.fn(): the function of another database
                if (fdb != null && !fdb.Equals(state.Database, StringComparison.OrdinalIgnoreCase)) Attach.Add(fdb); else fdb = null;
                return $"t_udf({Lit((fdb == null ? "" : fdb + ":") + LocalName(ct.MultiPartIdentifier.Identifiers.Last().Value, f.FunctionName.Value))}" + string.Concat(f.Parameters.Select(p => ", " + E(p))) + ")";
            }
            if (f.CallTarget != null) throw Unsupported(f);
            var name = f.FunctionName.Value.ToLowerInvariant();
            string over = f.OverClause == null ? "" : " OVER (" +
                (f.OverClause.Partitions.Count > 0 ? "PARTITION BY " + string.Join(", ", f.OverClause.Partitions.Select(E)) + " " : "") +
                (f.OverClause.OrderByClause != null ? OrderBy(f.OverClause.OrderByClause) : "") + ")";
            string distinct = f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "";
            switch (name)
            {
                case "count": case "count_big":
                    return (f.Parameters.Count == 1 && f.Parameters[0] is ColumnReferenceExpression c && c.ColumnType == ColumnType.Wildcard ? "count(*)" : $"count({distinct}{Args(f)})") + over;
                case "sum": case "avg": case "min": case "max": return $"{name}({distinct}{Args(f)}){over}";
                case "row_number": case "rank": case "dense_rank": return name + "()" + over;
                case "isnull": return $"ifnull({Args(f)})";
                case "getdate": case "sysdatetime": case "sysdatetimeoffset": case "current_timestamp": return "t_getdate()";
                case "getutcdate": case "sysutcdatetime": return "t_getutcdate()";
                case "newid": case "newsequentialid": return "t_newid()";
                case "scope_identity": case "ident_current": return "t_scope_identity()";
                case "db_name": return f.Parameters.Count == 0 ? "t_db_name()" : $"t_db_name({Args(f)})";
                case "db_id": return $"t_db_id({Args(f)})";
                case "app_name": return "t_app_name()";
                case "char": case "nchar": return $"char({Args(f)})";
                case "ascii": case "unicode": return $"unicode({Args(f)})";
                // Any WITHIN GROUP (ORDER BY ...) clause of STRING_AGG is not read here, so the
                // order in which values are concatenated is SQLite's. In SQL Server that clause
                // sets the order.
                case "string_agg": return $"group_concat({Args(f)})";
                case "square": return $"(({E(f.Parameters[0])}) * ({E(f.Parameters[0])}))";
                case "isdate": return $"t_isdate({Args(f)})";
                // Any argument to RAND is ignored, so RAND(seed) gives no repeatable sequence
                // here. In SQL Server, a seed argument makes the sequence start again from that
                // seed.
                case "rand": return "((random() % 1000000 + 1000000) % 1000000 / 1000000.0)";
                case "object_id": case "schema_id": case "serverproperty": case "len": case "datalength": case "charindex": case "replicate":
                case "space": case "reverse": case "stuff": case "format": case "floor": case "ceiling": case "power": case "sqrt":
                case "str": case "eomonth": case "isnumeric": case "checksum": case "quotename": case "connectionproperty":
                case "suser_sname": case "suser_sid": case "sid_binary": case "fulltextserviceproperty": case "databasepropertyex": case "has_dbaccess": case "collationproperty":
                    return $"t_{name}({Args(f)})";
                case "substring": return $"substr({Args(f)})";
                case "upper": case "lower": case "ltrim": case "rtrim": case "trim": case "replace": case "abs": case "sign":
                    return $"{name}({Args(f)})";
                // Only the first two arguments of ROUND are passed on, so a third, non-zero
                // argument does not switch to truncation as it does in SQL Server.
                case "round": return $"round({string.Join(", ", f.Parameters.Take(2).Select(E))})";
                case "left": return $"t_left({Args(f)})";
                case "right": return $"t_right({Args(f)})";
                case "concat": return "(" + string.Join(" || ", f.Parameters.Select(p => $"coalesce(CAST({E(p)} AS TEXT), '')")) + ")";
                case "datediff": case "datediff_big": return $"t_datediff({DatePartName(f.Parameters[0])}, {Args(f, 1)})";
                case "dateadd": return $"t_dateadd({DatePartName(f.Parameters[0])}, {Args(f, 1)})";
                case "datepart": return $"t_datepart({DatePartName(f.Parameters[0])}, {Args(f, 1)})";
                case "year": case "month": case "day": return $"t_datepart('{name}', {Args(f)})";
                case "col_name": case "objectproperty": case "indexproperty": case "columnproperty": case "object_name": case "schema_name":
                    return $"t_{name}({Args(f)})";
                default: throw new SqlServerException(195, $"'{f.FunctionName.Value}' is not a recognized built-in function name.");
            }
        }

        public string B(BooleanExpression b)
        {
            switch (b)
            {
                case BooleanComparisonExpression c:
                    string op = c.ComparisonType switch
                    {
                        BooleanComparisonType.Equals => "=", BooleanComparisonType.GreaterThan => ">", BooleanComparisonType.LessThan => "<",
                        BooleanComparisonType.GreaterThanOrEqualTo or BooleanComparisonType.NotLessThan => ">=",
                        BooleanComparisonType.LessThanOrEqualTo or BooleanComparisonType.NotGreaterThan => "<=",
                        BooleanComparisonType.NotEqualToBrackets or BooleanComparisonType.NotEqualToExclamation => "<>",
                        _ => throw Unsupported(c),
                    };
                    return $"{Side(c.FirstExpression, c.SecondExpression)} {op} {Side(c.SecondExpression, c.FirstExpression)}";
                case BooleanBinaryExpression bb:
                    return $"({B(bb.FirstExpression)} {(bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? "AND" : "OR")} {B(bb.SecondExpression)})";
                case BooleanNotExpression n: return $"NOT ({B(n.Expression)})";
                case BooleanParenthesisExpression p: return "(" + B(p.Expression) + ")";
                case BooleanIsNullExpression n: return $"{E(n.Expression)} IS {(n.IsNot ? "NOT " : "")}NULL";
                case LikePredicate l:
                    return $"{E(l.FirstExpression)} {(l.NotDefined ? "NOT " : "")}LIKE {E(l.SecondExpression)}" + (l.EscapeExpression != null ? " ESCAPE " + E(l.EscapeExpression) : "");
                case InPredicate i:
                    // SQL Server compares a character column with a list of numbers as numbers ('05' IN (5)).
                    string inLeft = i.Subquery == null && i.Values.All(v => v is IntegerLiteral) && TypeOf(i.Expression) is string it && it.Contains("char")
                        ? $"CAST({E(i.Expression)} AS INTEGER)" : E(i.Expression);
                    return $"{inLeft} {(i.NotDefined ? "NOT " : "")}IN (" + (i.Subquery != null ? Query(i.Subquery.QueryExpression, null) : string.Join(", ", i.Values.Select(v => Side(v, i.Expression)))) + ")";
                case ExistsPredicate ex: return "EXISTS (" + Query(ex.Subquery.QueryExpression, null) + ")";
                case UpdateCall u: return $"t_updated({Lit(u.Identifier.Value)}) = 1";
                case BooleanTernaryExpression t:
                    return $"{E(t.FirstExpression)} {(t.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? "NOT " : "")}BETWEEN {Side(t.SecondExpression, t.FirstExpression)} AND {Side(t.ThirdExpression, t.FirstExpression)}";
                default: throw Unsupported(b);
            }
        }

        /// <summary>A value compared with 'other': a date literal compared with a date column takes the form the
        /// engine stores dates in ('2020-01-01T00:00:00.000' and '2020-01-01' become '2020-01-01 00:00:00').</summary>
        string Side(ScalarExpression value, ScalarExpression other)
        {
            if (value is StringLiteral s && System.Text.RegularExpressions.Regex.IsMatch(s.Value, @"^\s*(\d{4}-\d{2}-\d{2}|\d{8})([ T]|\s*$)")
                && TypeOf(other) is string t && (t.StartsWith("date") || t == "smalldatetime"))
            {
                try { return Lit(SqlValues.ToDateTime(s.Value).ToString(SqlValues.DateFormat, System.Globalization.CultureInfo.InvariantCulture)); }
                catch (FormatException) { }
            }
            return E(value);
        }

        // ---------- queries ----------

        string OrderBy(OrderByClause o) => "ORDER BY " + string.Join(", ", o.OrderByElements.Select(x => E(x.Expression) + (x.SortOrder == SortOrder.Descending ? " DESC" : "")));

        public string Ctes(WithCtesAndXmlNamespaces w)
        {
            if (w == null || w.CommonTableExpressions.Count == 0) return "";
            return "WITH " + string.Join(", ", w.CommonTableExpressions.Select(c =>
            {
                var cols = new List<GenColumn>();
                var q = Query(c.QueryExpression, cols);
                Register(c.ExpressionName.Value, cols, c.Columns);
                return Q(c.ExpressionName.Value) + (c.Columns.Count > 0 ? "(" + string.Join(", ", c.Columns.Select(x => Q(x.Value))) + ")" : "") + " AS (" + q + ")";
            })) + " ";
        }

        void Register(string alias, List<GenColumn> cols, IList<Identifier> names)
        {
            var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < cols.Count; i++)
            {
                var n = names != null && i < names.Count ? names[i].Value : cols[i].Name;
                if (n != null && cols[i].Type != null) d[n] = cols[i].Type;
            }
            derived[alias] = d;
        }

        /// <summary>A query as SQLite text; 'cols' (if given) receives its output columns.</summary>
        public string Query(QueryExpression q, List<GenColumn> cols)
        {
            cols ??= new List<GenColumn>();
            switch (q)
            {
                case QueryParenthesisExpression p:
                    {
                        var inner = Query(p.QueryExpression, cols);
                        return p.OrderByClause == null && p.OffsetClause == null ? inner : "SELECT * FROM (" + inner + ")" + Tail(p, null);
                    }
                case BinaryQueryExpression bq:
                    {
                        string Member(QueryExpression m, List<GenColumn> mc)
                        {
                            var s = Query(m, mc);
                            return m is QuerySpecification spec && spec.OrderByClause == null && spec.TopRowFilter == null && spec.OffsetClause == null ? s : "SELECT * FROM (" + s + ")";
                        }
                        var left = Member(bq.FirstQueryExpression, cols);
                        var right = Member(bq.SecondQueryExpression, null);
                        var op = bq.BinaryQueryExpressionType switch
                        {
                            BinaryQueryExpressionType.Union => bq.All ? "UNION ALL" : "UNION",
                            BinaryQueryExpressionType.Except => "EXCEPT",
                            _ => "INTERSECT",
                        };
                        return left + " " + op + " " + right + Tail(bq, null);
                    }
                case QuerySpecification s: return Spec(s, cols);
                default: throw Unsupported(q);
            }
        }

        string Tail(QueryExpression q, TopRowFilter top)
        {
            var sb = new StringBuilder();
            if (q.OrderByClause != null) sb.Append(' ').Append(OrderBy(q.OrderByClause));
            if (top != null && top.Percent && top.Expression is IntegerLiteral { Value: "100" }) top = null;   // TOP 100 PERCENT: all rows
            if (top != null)
            {
                // Only TOP 100 PERCENT is accepted, because it was dropped just above; any other
                // percentage raises a SqlServerException. SQL Server itself returns that share of
                // the rows.
                if (top.Percent) throw Unsupported(top);
                sb.Append(" LIMIT ").Append(E(top.Expression));
            }
            else if (q.OffsetClause != null)
                sb.Append(" LIMIT ").Append(q.OffsetClause.FetchExpression != null ? E(q.OffsetClause.FetchExpression) : "-1")
                  .Append(" OFFSET ").Append(E(q.OffsetClause.OffsetExpression));
            return sb.ToString();
        }

        string Spec(QuerySpecification s, List<GenColumn> cols)
        {
            var from = s.FromClause == null ? "" : " FROM " + string.Join(", ", s.FromClause.TableReferences.Select(TableRef));
            var items = new List<string>();
            foreach (var el in s.SelectElements)
            {
                switch (el)
                {
                    case SelectScalarExpression x:
                        var name = x.ColumnName?.Value ?? (x.Expression is ColumnReferenceExpression cr && cr.MultiPartIdentifier != null ? cr.MultiPartIdentifier.Identifiers.Last().Value : null);
                        var sql = E(x.Expression);   // first: the tables of a subquery are known to TypeOf afterwards
                        cols.Add(new GenColumn { Name = name ?? "", Type = TypeOf(x.Expression) });
                        items.Add(sql + (x.ColumnName != null ? " AS " + Q(x.ColumnName.Value) : ""));
                        break;
                    case SelectStarExpression st:
                        cols.Add(new GenColumn { Name = "*" });
                        items.Add(st.Qualifier != null ? Q(st.Qualifier.Identifiers.Last().Value) + ".*" : "*");
                        break;
                    case SelectSetVariable sv:
                        // Only plain SELECT @v = expr is accepted. Compound assignments such as @v
                        // += expr, which SQL Server accepts, raise a SqlServerException here.
                        if (sv.AssignmentKind != AssignmentKind.Equals) throw Unsupported(sv);
                        cols.Add(new GenColumn { Name = sv.Variable.Name, Variable = sv.Variable });
                        items.Add(E(sv.Expression));
                        break;
                    default: throw Unsupported(el);
                }
            }
            var sb = new StringBuilder("SELECT ");
            if (s.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
            sb.Append(string.Join(", ", items)).Append(from);
            if (s.WhereClause != null) sb.Append(" WHERE ").Append(B(s.WhereClause.SearchCondition));
            if (s.GroupByClause != null)
                sb.Append(" GROUP BY ").Append(string.Join(", ", s.GroupByClause.GroupingSpecifications.Select(g =>
                    g is ExpressionGroupingSpecification eg ? E(eg.Expression) : throw Unsupported(g))));
            if (s.HavingClause != null) sb.Append(" HAVING ").Append(B(s.HavingClause.SearchCondition));
            sb.Append(Tail(s, s.TopRowFilter));
            return sb.ToString();
        }

        public string TableRef(TableReference t)
        {
            switch (t)
            {
                case NamedTableReference n:
                    var alias = n.Alias?.Value ?? n.SchemaObject.BaseIdentifier.Value;
                    var named = Table(n.SchemaObject);
                    if (!named.StartsWith("temp.\"sys.") && !named.StartsWith("temp.\"information_schema.")) tables[alias] = named.StartsWith("temp.") ? null : LocalName(n.SchemaObject);
                    else catalogs[alias] = named.Substring(6, named.Length - 7);
                    return named + " AS " + Q(alias);
                case VariableTableReference v:
                    return "temp." + Q(v.Variable.Name) + " AS " + Q(v.Alias?.Value ?? v.Variable.Name);
                case QualifiedJoin j:
                    var kind = j.QualifiedJoinType switch
                    {
                        QualifiedJoinType.Inner => "JOIN", QualifiedJoinType.LeftOuter => "LEFT JOIN",
                        QualifiedJoinType.RightOuter => "RIGHT JOIN", _ => "FULL JOIN",
                    };
                    return $"{TableRef(j.FirstTableReference)} {kind} {TableRef(j.SecondTableReference)} ON {B(j.SearchCondition)}";
                // CROSS APPLY and OUTER APPLY are translated only when the applied side is a
                // derived table with TOP 1, as handled in the next case. Any other APPLY reaches
                // the default case and raises a SqlServerException, whereas SQL Server applies
                // table-valued expressions of any row count.
                case UnqualifiedJoin u when u.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin:
                    return $"{TableRef(u.FirstTableReference)} CROSS JOIN {TableRef(u.SecondTableReference)}";
                case UnqualifiedJoin u when u.SecondTableReference is QueryDerivedTable d && IsSingleRow(d.QueryExpression)
                                            && (u.UnqualifiedJoinType == UnqualifiedJoinType.OuterApply || u.UnqualifiedJoinType == UnqualifiedJoinType.CrossApply):
                    {
                        // SQLite has no APPLY: a subquery of at most one row becomes one correlated subquery per column.
                        var left = TableRef(u.FirstTableReference);
                        var cols = new List<GenColumn>();
                        var q = Query(d.QueryExpression, cols);
                        Register(d.Alias.Value, cols, d.Columns);
                        Substitute ??= new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        for (int i = 0; i < cols.Count; i++)
                            Substitute[d.Alias.Value + "." + (i < d.Columns.Count ? d.Columns[i].Value : cols[i].Name)] = $"(SELECT {Q(cols[i].Name)} FROM ({q}) LIMIT 1)";
                        return u.UnqualifiedJoinType == UnqualifiedJoinType.CrossApply
                            ? $"{left} JOIN (SELECT 1) AS {Q(d.Alias.Value)} ON EXISTS ({q})"
                            : $"{left} LEFT JOIN (SELECT 1) AS {Q(d.Alias.Value)} ON 1";
                    }
                case JoinParenthesisTableReference p: return "(" + TableRef(p.Join) + ")";
                case QueryDerivedTable d:
                    {
                        var cols = new List<GenColumn>();
                        var sql = Query(d.QueryExpression, cols);
                        Register(d.Alias.Value, cols, d.Columns);
                        if (d.Columns.Count > 0)
                            sql = "WITH \"__d\"(" + string.Join(", ", d.Columns.Select(c => Q(c.Value))) + ") AS (" + sql + ") SELECT * FROM \"__d\"";
                        return "(" + sql + ") AS " + Q(d.Alias.Value);
                    }
                case InlineDerivedTable v:
                    {
                        var rows = v.RowValues.Select(r => "SELECT " + string.Join(", ", r.ColumnValues.Select((c, i) =>
                            E(c) + (i < v.Columns.Count ? " AS " + Q(v.Columns[i].Value) : "")))).ToList();
                        var cols = v.RowValues[0].ColumnValues.Select((c, i) => new GenColumn { Name = i < v.Columns.Count ? v.Columns[i].Value : null, Type = TypeOf(c) }).ToList();
                        Register(v.Alias.Value, cols, null);
                        return "(" + string.Join(" UNION ALL ", rows) + ") AS " + Q(v.Alias.Value);
                    }
                case OpenJsonTableReference o:
                    {
                        // OPENJSON on SQLite's json_each: without WITH the default schema key/value/type (0 null, 1 string,
                        // 2 number, 3 bool, 4 array, 5 object); with WITH each column read at its path from the element.
                        var json = E(o.Variable);
                        var each = $"json_each({json}{(o.RowPattern != null ? ", " + E(o.RowPattern) : "")})";
                        var jsonAlias = o.Alias?.Value ?? "OPENJSON";
                        var cols = new List<GenColumn>();
                        string select;
                        if (o.SchemaDeclarationItems.Count == 0)
                        {
                            cols.Add(new GenColumn { Name = "key", Type = "nvarchar_4000" });
                            cols.Add(new GenColumn { Name = "value", Type = "nvarchar_max" });
                            cols.Add(new GenColumn { Name = "type", Type = "int" });
                            select = "CAST(\"key\" AS TEXT) AS \"key\", CASE \"type\" WHEN 'true' THEN 'true' WHEN 'false' THEN 'false' ELSE CAST(\"value\" AS TEXT) END AS \"value\","
                                + " CASE \"type\" WHEN 'null' THEN 0 WHEN 'text' THEN 1 WHEN 'integer' THEN 2 WHEN 'real' THEN 2 WHEN 'true' THEN 3 WHEN 'false' THEN 3 WHEN 'array' THEN 4 ELSE 5 END AS \"type\"";
                        }
                        else
                            select = string.Join(", ", o.SchemaDeclarationItems.Select(i =>
                            {
                                var name = i.ColumnDefinition.ColumnIdentifier.Value;
                                var path = System.Text.RegularExpressions.Regex.Replace((i.Mapping as StringLiteral)?.Value ?? "$." + name, @"^\s*(lax|strict)\s+", "");
                                cols.Add(new GenColumn { Name = name, Type = TypeToken(i.ColumnDefinition.DataType) });
                                return Cast($"json_extract({json}, fullkey || {Lit(path.Substring(1))})", i.ColumnDefinition.DataType, null) + " AS " + Q(name);
                            }));
                        Register(jsonAlias, cols, null);
                        return $"(SELECT {select} FROM {each}) AS {Q(jsonAlias)}";
                    }
                default: throw Unsupported(t);
            }
        }

        static bool IsSingleRow(QueryExpression q) => q is QuerySpecification s && s.TopRowFilter != null && !s.TopRowFilter.Percent
            && (s.TopRowFilter.Expression is IntegerLiteral { Value: "1" } || s.TopRowFilter.Expression is ParenthesisExpression { Expression: IntegerLiteral { Value: "1" } });

        // ---------- DML ----------

        /// <summary>The RETURNING clause for an OUTPUT clause on 'table'; 'cols' receives the columns.</summary>
        public string Returning(IList<SelectElement> output, string table, List<GenColumn> cols)
        {
            returningTable = table;
            try
            {
                var items = new List<string>();
                foreach (var el in output)
                {
                    if (el is SelectScalarExpression x)
                    {
                        var name = x.ColumnName?.Value ?? (x.Expression is ColumnReferenceExpression cr ? cr.MultiPartIdentifier.Identifiers.Last().Value : "");
                        cols.Add(new GenColumn { Name = name, Type = TypeOf(x.Expression) });
                        items.Add(E(x.Expression));
                    }
                    else if (el is SelectStarExpression)
                    {
                        foreach (var (n, type) in state.Columns(table)) { cols.Add(new GenColumn { Name = n, Type = type }); items.Add(Q(n)); }
                    }
                    else throw Unsupported(el);
                }
                return " RETURNING " + string.Join(", ", items);
            }
            finally { returningTable = null; }
        }

        public string Where(WhereClause w) => w == null ? "" : " WHERE " + B(w.SearchCondition);
    }
}
