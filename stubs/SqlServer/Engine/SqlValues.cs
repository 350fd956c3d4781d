// Stand-in for Microsoft SQL Server (engine part): T-SQL types and values mapped to and from SQLite
// storage, and the T-SQL built-in functions that SQLite lacks, registered on each SQLite connection.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace FenteDex.Stubs.SqlServer
{
    static class SqlValues
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.FFFFFFF";

        /// <summary>A column type from a type token as the engine declares it in SQLite: int, nvarchar_150,
        /// decimal_18_2, varchar_max.</summary>
        public static ResultColumn Column(string name, string token)
        {
            var c = new ResultColumn { Name = name ?? "" };
            var m = Regex.Match((token ?? "").ToLowerInvariant(), @"^([a-z]+[0-9]?)(?:_(\d+|max))?(?:_(\d+))?$");
            string t = m.Success ? m.Groups[1].Value : "nvarchar";
            switch (t)
            {
                case "smallmoney": t = "money"; break;
                case "timestamp": t = "binary"; c.MaxLength = 8; break;
                case "sysname": t = "nvarchar"; c.MaxLength = 128; break;
                case "smalldatetime": t = "datetime"; break;
                case "sql": case "xml": t = "nvarchar"; break;
            }
            c.SqlType = t;
            var len = m.Groups[2].Value;
            if (IsString(t) || t == "varbinary" || t == "binary")
            {
                if (len != "" && len != "max") c.MaxLength = int.Parse(len);
                else if (len == "" && c.MaxLength < 0 && (t == "char" || t == "nchar" || t == "binary")) c.MaxLength = 1;
                else if (len == "" && c.MaxLength < 0 && t != "ntext" && t != "text") c.MaxLength = 30;
            }
            if (t == "decimal" || t == "numeric")
            {
                c.Precision = (byte)(len != "" ? int.Parse(len) : 18);
                c.Scale = (byte)(m.Groups[3].Value != "" ? int.Parse(m.Groups[3].Value) : 0);
            }
            if (t == "money") { c.Precision = 19; c.Scale = 4; }
            return c;
        }

        public static bool IsString(string t) =>
            t == "nvarchar" || t == "varchar" || t == "nchar" || t == "char" || t == "ntext" || t == "text";

        /// <summary>The storage type of a value SQLite gave back, as a T-SQL type, when no declared type is known.</summary>
        public static string TypeOfValue(object v) => v switch
        {
            long l => l >= int.MinValue && l <= int.MaxValue ? "int" : "bigint",
            double => "float",
            byte[] => "varbinary_max",
            _ => "nvarchar_4000",
        };

        /// <summary>A .NET value from the client (parameter) as SQLite stores it.</summary>
        public static object ToStorage(object v)
        {
            switch (v)
            {
                case null: case DBNull: return DBNull.Value;
                case bool b: return b ? 1L : 0L;
                case Guid g: return g.ToString("D").ToUpperInvariant();
                case DateTime d: return d.ToString(DateFormat, Inv);
                case DateTimeOffset o: return o.ToString(DateFormat + "zzz", Inv);
                case TimeSpan ts: return ts.ToString("c", Inv);
                case decimal m: return (double)m;
                case float f: return (double)f;
                case char ch: return ch.ToString();
                case byte or sbyte or short or ushort or int or uint or long: return Convert.ToInt64(v, Inv);
                case ulong u: return (long)u;
                default: return v;
            }
        }

        /// <summary>A SQLite value as the .NET value of its T-SQL column type.</summary>
        public static object FromStorage(object v, ResultColumn c)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            try
            {
                switch (c.SqlType)
                {
                    // Strings go through decimal and other values straight to Convert.ToInt32,
                    // which rounds: '1.5' gives 2 and a stored 2.7 gives 3. SQL Server fails on
                    // '1.5' with a conversion error and cuts 2.7 down to 2.
                    case "int": return Convert.ToInt32(v is string s0 ? (object)decimal.Parse(s0, Inv) : v, Inv);
                    case "bigint": return Convert.ToInt64(v is string s1 ? (object)decimal.Parse(s1, Inv) : v, Inv);
                    case "smallint": return Convert.ToInt16(v, Inv);
                    case "tinyint": return Convert.ToByte(v, Inv);
                    case "bit": return v is string sb ? sb == "1" || sb.Equals("true", StringComparison.OrdinalIgnoreCase) : Convert.ToDouble(v, Inv) != 0;
                    case "decimal": case "numeric": case "money":
                        var d = v is string sd ? decimal.Parse(sd, NumberStyles.Float, Inv) : Convert.ToDecimal(v, Inv);
                        // Math.Round rounds halves to even, so 2.125 at scale 2 gives 2.12. SQL
                        // Server rounds halves away from zero and gives 2.13.
                        return Math.Round(d, c.Scale);
                    case "float": return Convert.ToDouble(v, Inv);
                    case "real": return Convert.ToSingle(v, Inv);
                    case "datetime": case "datetime2": case "date": return ToDateTime(v);
                    case "time": return v is string st ? TimeSpan.Parse(st, Inv) : ToDateTime(v).TimeOfDay;
                    case "datetimeoffset": return DateTimeOffset.Parse(Convert.ToString(v, Inv), Inv);
                    case "uniqueidentifier": return v is byte[] gb ? new Guid(gb) : Guid.Parse(Convert.ToString(v, Inv));
                    case "varbinary": case "binary": case "image":
                        return v is byte[] ? v : v is long lb ? BitConverter.GetBytes(lb) : Encoding.UTF8.GetBytes(Convert.ToString(v, Inv));
                    default:
                        return v is double dv ? dv.ToString("R", Inv) : v is byte[] bb ? Encoding.UTF8.GetString(bb) : Convert.ToString(v, Inv);
                }
            }
            catch (FormatException)
            {
                throw new SqlServerException(245, $"Conversion failed when converting the value '{v}' to data type {c.SqlType}.");
            }
        }

        public static DateTime ToDateTime(object v)
        {
            if (v is double dd) return new DateTime(1900, 1, 1).AddDays(dd);
            if (v is long l) return new DateTime(1900, 1, 1).AddDays(l);
            var s = Convert.ToString(v, Inv).Trim();
            if (DateTime.TryParseExact(s, new[] { "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm:ss.FFFFFFF" }, Inv, DateTimeStyles.None, out var e)) return e;
            return DateTime.Parse(s, Inv, DateTimeStyles.None);
        }

        static long rowVersion = DateTime.UtcNow.Ticks / 1000;   // timestamp/rowversion values: one increasing counter
        static string DateText(DateTime d) => d.ToString(DateFormat, Inv);
        static object Null(object v) => v == null || v is DBNull ? null : v;

        static string Part(string p) => p.ToLowerInvariant() switch
        {
            "yy" or "yyyy" or "year" => "year", "qq" or "q" or "quarter" => "quarter", "mm" or "m" or "month" => "month",
            "dy" or "y" or "dayofyear" => "dayofyear", "dd" or "d" or "day" => "day", "wk" or "ww" or "week" => "week",
            "dw" or "w" or "weekday" => "weekday", "hh" or "hour" => "hour", "mi" or "n" or "minute" => "minute",
            "ss" or "s" or "second" => "second", "ms" or "millisecond" => "millisecond",
            "mcs" or "microsecond" => "microsecond", "ns" or "nanosecond" => "nanosecond",
            _ => throw new SqlServerException(155, $"'{p}' is not a recognized datediff option."),
        };

        static long DateDiff(string part, DateTime a, DateTime b)
        {
            switch (Part(part))
            {
                case "year": return b.Year - a.Year;
                case "quarter": return (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3;
                case "month": return (b.Year - a.Year) * 12 + b.Month - a.Month;
                case "dayofyear": case "day": return (long)(b.Date - a.Date).TotalDays;
                case "week": return ((long)(b.Date - a.Date).TotalDays + (int)a.DayOfWeek - (int)b.DayOfWeek) / 7;
                case "hour": return (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour;
                case "minute": return (long)(Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute;
                case "second": return (long)(Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond;
                case "millisecond": return (long)(Trunc(b, TimeSpan.TicksPerMillisecond) - Trunc(a, TimeSpan.TicksPerMillisecond)) / TimeSpan.TicksPerMillisecond;
                // Both microsecond and nanosecond land here and count microseconds (ticks / 10).
                // DATEDIFF(ns, ...) is therefore 1000 times smaller than SQL Server's nanosecond
                // count.
                default: return (b.Ticks - a.Ticks) / 10;
            }
        }
        static long Trunc(DateTime d, long unit) => d.Ticks - d.Ticks % unit;

        /// <summary>
        /// A nanosecond count falls to the last arm and is added as microseconds (n * 10 ticks).
        /// That is 1000 times what SQL Server's DATEADD(ns, n, d) adds.
        /// </summary>
        static DateTime DateAdd(string part, long n, DateTime d) => Part(part) switch
        {
            "year" => d.AddYears((int)n), "quarter" => d.AddMonths((int)n * 3), "month" => d.AddMonths((int)n),
            "dayofyear" or "day" or "weekday" => d.AddDays(n), "week" => d.AddDays(7 * n), "hour" => d.AddHours(n),
            "minute" => d.AddMinutes(n), "second" => d.AddSeconds(n), "millisecond" => d.AddMilliseconds(n),
            _ => d.AddTicks(n * 10),
        };

        /// <summary>
        /// Week and weekday always count from Sunday (weekday 1 = Sunday), as SQL Server does under
        /// its us_english default of DATEFIRST 7, because no DATEFIRST setting is read. Nanosecond
        /// gives the microseconds within the second.
        /// </summary>
        static long DatePart(string part, DateTime d) => Part(part) switch
        {
            "year" => d.Year, "quarter" => (d.Month - 1) / 3 + 1, "month" => d.Month, "dayofyear" => d.DayOfYear,
            "day" => d.Day, "week" => CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday),
            "weekday" => (int)d.DayOfWeek + 1, "hour" => d.Hour, "minute" => d.Minute, "second" => d.Second,
            "millisecond" => d.Millisecond, _ => d.Ticks % TimeSpan.TicksPerSecond / 10,
        };

        /// <summary>T-SQL's FORMAT(value, format[, culture]) with .NET format strings, as SQL Server does.</summary>
        static string Format(object v, string fmt, string culture)
        {
            var ci = culture == null ? CultureInfo.CurrentCulture : CultureInfo.GetCultureInfo(culture);
            switch (v)
            {
                case long l: return l.ToString(fmt, ci);
                case double d: return d.ToString(fmt, ci);
                case string s when DateTime.TryParse(s, Inv, DateTimeStyles.None, out var dt) && s.Length >= 8: return dt.ToString(fmt, ci);
                case string s when decimal.TryParse(s, NumberStyles.Float, Inv, out var m): return m.ToString(fmt, ci);
                default: return Convert.ToString(v, ci);
            }
        }

        /// <summary>Registers the T-SQL functions (named t_*) on a connection; 'session' gives @@ROWCOUNT and the identity.</summary>
        public static void Register(SqliteConnection c, Session session, Func<string, long?> objectId, Func<string, long?> schemaId, string dataFolder)
        {
            c.CreateFunction("t_rowversion", () => { var b = BitConverter.GetBytes(System.Threading.Interlocked.Increment(ref rowVersion)); Array.Reverse(b); return b; });
            c.CreateFunction("t_getdate", () => DateText(DateTime.Now));
            c.CreateFunction("t_getutcdate", () => DateText(DateTime.UtcNow));
            c.CreateFunction("t_newid", () => Guid.NewGuid().ToString("D").ToUpperInvariant());
            c.CreateFunction("t_scope_identity", () => session.LastIdentity);
            c.CreateFunction("t_rowcount", () => (long)session.LastRowCount);
            c.CreateFunction("t_trancount", () => (long)session.TransactionDepth);
            c.CreateFunction("t_db_name", () => session.Database);
            c.CreateFunction("t_app_name", () => session.AppName);
            c.CreateFunction("t_object_id", (string n) => objectId(n));
            // The type argument is ignored, so OBJECT_ID(name, 'P') still gives the id of a table
            // of that name. SQL Server gives NULL for an object of another type.
            c.CreateFunction("t_object_id", (string n, string type) => objectId(n));
            c.CreateFunction("t_schema_id", (string n) => schemaId(n));
            c.CreateFunction("t_serverproperty", (string p) => p?.ToLowerInvariant() switch
            {
                "engineedition" => (object)3L, "productversion" => SqliteEngine.ProductVersion, "edition" => "Developer Edition (64-bit)", "editionid" => -2139289177L,
                "productlevel" => "RTM", "machinename" or "servername" => Environment.MachineName, "collation" => "SQL_Latin1_General_CP1_CI_AS",
                "isfulltextinstalled" => 0L, "isintegratedsecurityonly" => 0L, "islocaldb" or "issingleuser" or "isclustered" or "ishadrenabled" or "ispolybaseinstalled" => 0L,
                "pathseparator" => System.IO.Path.DirectorySeparatorChar.ToString(), "instancename" => null, "computernamephysicalnetbios" => Environment.MachineName,
                "instancedefaultdatapath" or "instancedefaultlogpath" => dataFolder + System.IO.Path.DirectorySeparatorChar, "buildclrversion" => "v" + Environment.Version,
                "sqlcharsetname" => "iso_1", "sqlsortordername" => "nocase_iso", "lcid" => 1033L, _ => null,
            });
            // Logins: the stand-in knows only the login of the session (sid 0x01, as sa's); no Windows accounts.
            c.CreateFunction("t_suser_sname", () => session.UserName);
            c.CreateFunction("t_suser_sname", (byte[] sid) => sid != null && sid.Length == 1 && sid[0] == 1 ? session.UserName : null);
            c.CreateFunction("t_suser_sid", (string name) => name != null && name.Equals(session.UserName, StringComparison.OrdinalIgnoreCase) ? new byte[] { 1 } : null);
            c.CreateFunction("t_suser_sid", (string name, long _) => name != null && name.Equals(session.UserName, StringComparison.OrdinalIgnoreCase) ? new byte[] { 1 } : null);
            c.CreateFunction("t_sid_binary", (string name) => (byte[])null);
            c.CreateFunction("t_collationproperty", (string name, string p) =>
            {
                if (name == null) return null;
                var parts = name.ToUpperInvariant().Split('_');
                return p?.ToLowerInvariant() switch
                {
                    "lcid" => name.Contains("Latin1_General", StringComparison.OrdinalIgnoreCase) ? 1033L : (object)null,
                    "codepage" => parts.Contains("CP1") ? 1252L : null,
                    "comparisonstyle" => (parts.Contains("CI") ? 1L : 0) | (parts.Contains("AI") ? 2L : 0) | (parts.Contains("KS") ? 0 : 65536L) | (parts.Contains("WS") ? 0 : 131072L),
                    "version" => 0L,
                    _ => null,
                };
            });
            c.CreateFunction("t_fulltextserviceproperty", (string p) => 0L);
            c.CreateFunction("t_connectionproperty", (string p) => p?.ToLowerInvariant() switch { "net_transport" => "TCP", "protocol_type" => "TSQL", "auth_scheme" => "SQL", _ => null });
            c.CreateFunction("t_quotename", (string s) => s == null || s.Length > 128 ? null : "[" + s.Replace("]", "]]") + "]");
            c.CreateFunction("t_quotename", (string s, string q) => s == null || s.Length > 128 ? null : q switch
            {
                "'" => "'" + s.Replace("'", "''") + "'", "\"" => "\"" + s.Replace("\"", "\"\"") + "\"", "[" or "]" => "[" + s.Replace("]", "]]") + "]", _ => null,
            });
            c.CreateFunction("t_len", (string s) => s == null ? (long?)null : s.TrimEnd(' ').Length);
            // Every string counts two bytes per UTF-16 unit, so 'abc' gives 6 even as varchar. SQL
            // Server gives 3 for a varchar value.
            c.CreateFunction("t_datalength", (object s) => Null(s) switch { null => (long?)null, byte[] b => b.Length, string t => Encoding.Unicode.GetByteCount(t), var o => Convert.ToString(o, Inv).Length });
            // Matching ignores case whatever the collation, where SQL Server follows the collation
            // of the operands.
            c.CreateFunction("t_charindex", (string n, string h) => n == null || h == null ? (long?)null : h.IndexOf(n, StringComparison.OrdinalIgnoreCase) + 1);
            c.CreateFunction("t_charindex", (string n, string h, long s) => n == null || h == null ? (long?)null : h.IndexOf(n, (int)Math.Clamp(s - 1, 0, h.Length), StringComparison.OrdinalIgnoreCase) + 1);
            c.CreateFunction("t_replicate", (string s, long n) => s == null || n < 0 ? null : new StringBuilder().Insert(0, s, (int)n).ToString());
            c.CreateFunction("t_space", (long n) => new string(' ', (int)Math.Max(0, n)));
            c.CreateFunction("t_right", (string s, long n) => s == null ? null : s.Substring(Math.Max(0, s.Length - (int)n)));
            c.CreateFunction("t_left", (string s, long n) => s == null ? null : s.Substring(0, Math.Min(s.Length, (int)Math.Max(0, n))));
            c.CreateFunction("t_reverse", (string s) => s == null ? null : new string(s.ToCharArray().Reverse()));
            c.CreateFunction("t_stuff", (string s, long st, long len, string r) => s == null || st < 1 || st > s.Length ? null : s.Remove((int)st - 1, (int)Math.Min(len, s.Length - st + 1)).Insert((int)st - 1, r ?? ""));
            // A number wider than 10 characters comes back in full here. SQL Server's STR returns
            // asterisks when the number does not fit the length.
            c.CreateFunction("t_str", (double d) => d.ToString("0", Inv).PadLeft(10));
            c.CreateFunction("t_floor", (double d) => Math.Floor(d));
            c.CreateFunction("t_ceiling", (double d) => Math.Ceiling(d));
            c.CreateFunction("t_power", (double a, double b) => Math.Pow(a, b));
            c.CreateFunction("t_sqrt", (double a) => Math.Sqrt(a));
            c.CreateFunction("t_datediff", (string p, object a, object b) => Null(a) == null || Null(b) == null ? (long?)null : DateDiff(p, ToDateTime(a), ToDateTime(b)));
            c.CreateFunction("t_dateadd", (string p, long n, object d) => Null(d) == null ? null : DateText(DateAdd(p, n, ToDateTime(d))));
            c.CreateFunction("t_datepart", (string p, object d) => Null(d) == null ? (long?)null : DatePart(p, ToDateTime(d)));
            c.CreateFunction("t_datetime", (object d) => Null(d) == null ? null : DateText(ToDateTime(d)));
            c.CreateFunction("t_date", (object d) => Null(d) == null ? null : DateText(ToDateTime(d).Date));
            c.CreateFunction("t_eomonth", (object d) => { if (Null(d) == null) return null; var x = ToDateTime(d); return DateText(new DateTime(x.Year, x.Month, 1).AddMonths(1).AddDays(-1)); });
            c.CreateFunction("t_format", (object v, string f) => Null(v) == null ? null : Format(v, f, null));
            c.CreateFunction("t_format", (object v, string f, string cu) => Null(v) == null ? null : Format(v, f, cu));
            c.CreateFunction("t_guid", (object v) => Null(v) == null ? null : v is byte[] b ? new Guid(b).ToString("D").ToUpperInvariant() : Guid.Parse(Convert.ToString(v, Inv)).ToString("D").ToUpperInvariant());
            c.CreateFunction("t_convert_text", (object v, long style) => ConvertStyle(v, style));
            // A non-numeric string plus a number is concatenated, so 'abc' + 1 gives 'abc1'. SQL
            // Server fails converting 'abc' to int.
            c.CreateFunction("t_add", (object a, object b) =>
                Null(a) == null || Null(b) == null ? null
                : a is string sa && b is string sb ? sa + sb
                : a is string sa2 && !double.TryParse(sa2, NumberStyles.Float, Inv, out _) ? sa2 + Convert.ToString(b, Inv)
                : a is long la && b is long lb ? la + lb
                : (object)(Convert.ToDouble(a, Inv) + Convert.ToDouble(b, Inv)));
            // .NET string hash codes are randomized per process, so CHECKSUM of the same text
            // differs between runs, unlike SQL Server's repeatable value.
            c.CreateFunction("t_checksum", (object v) => (long)(Convert.ToString(v, Inv) ?? "").GetHashCode());
            c.CreateFunction("t_isdate", (object v) => v is string s && s.Length >= 6 && DateTime.TryParse(s, Inv, DateTimeStyles.None, out _) ? 1L : 0L);
            c.CreateFunction("t_isnumeric", (object v) => v is long || v is double || v is string s && double.TryParse(s, NumberStyles.Float, Inv, out _) ? 1L : 0L);
        }

        static string Reverse(this char[] a) { Array.Reverse(a); return new string(a); }

        /// <summary>CONVERT(varchar, date, style) for the date styles clients use.</summary>
        static string ConvertStyle(object v, long style)
        {
            if (Null(v) == null) return null;
            if (v is long || v is double) return Convert.ToString(v, Inv);
            if (!DateTime.TryParse(Convert.ToString(v, Inv), Inv, DateTimeStyles.None, out var d)) return Convert.ToString(v, Inv);
            return style switch
            {
                103 => d.ToString("dd/MM/yyyy", Inv), 3 => d.ToString("dd/MM/yy", Inv), 101 => d.ToString("MM/dd/yyyy", Inv),
                112 => d.ToString("yyyyMMdd", Inv), 108 => d.ToString("HH:mm:ss", Inv), 120 => d.ToString("yyyy-MM-dd HH:mm:ss", Inv),
                121 => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv), 126 => d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv),
                104 => d.ToString("dd.MM.yyyy", Inv), 23 => d.ToString("yyyy-MM-dd", Inv), _ => DateText(d),
            };
        }
    }
}
