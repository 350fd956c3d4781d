/*
 * Lets LINQ queries call SQL Server's DATEDIFF, DATEPART, FORMAT and REPLICATE through ordinary
 * static methods. Register_Functions_DB must run while the model is built, and it maps each method
 * to a translator that emits the matching SQL function call. Inside a translated query the C#
 * bodies are not executed; they only run when the methods are called outside one. DATEDIFF and
 * DATEPART need their unit as a literal string, which ToFragments turns into a bare SQL keyword.
 */
using System.Linq.Expressions;

using Dapper;
using Microsoft.Data.SqlClient;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Query.SqlExpressions;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;


namespace FenteDex.Framework.Model.Functions
{
    using FenteDex.Framework.InfraStandard.Commons.Extensions;
    using FenteDex.Framework.InfraStandard.Model;

    public static class EFCoreFunctions
    {
        // ******************* METODOS DE CHAMADA DO BANCO DE DADOS ******/
        public static int SqlDateDiff(string tipo, DateTime inicio, DateTime fime)
        {
            // Units are matched after lowercasing, so Day and DAY both work. Any unit not listed
            // here, quarter included, gives 0, and a null unit throws NullReferenceException.
            switch (tipo.ToLower())
            {
                case "year":
                    return datetime.DateDiff(inicio, fime, InfraStandard.Commons.Enumerators.DateIntervalEnum.Year);
                case "day":
                    return datetime.DateDiff(inicio, fime, InfraStandard.Commons.Enumerators.DateIntervalEnum.Day);
                case "hour":
                    return datetime.DateDiff(inicio, fime, InfraStandard.Commons.Enumerators.DateIntervalEnum.Hour);
                case "minute":
                    return datetime.DateDiff(inicio, fime, InfraStandard.Commons.Enumerators.DateIntervalEnum.Minute);
                case "month":
                    return datetime.DateDiff(inicio, fime, InfraStandard.Commons.Enumerators.DateIntervalEnum.Month);
                case "week":
                    return datetime.DateDiff(inicio, fime, InfraStandard.Commons.Enumerators.DateIntervalEnum.Week);
                case "second":
                    return datetime.DateDiff(inicio, fime, InfraStandard.Commons.Enumerators.DateIntervalEnum.Second);
                default:
                    return 0;
            }
        }

        public static int SqlDatePart(string tipo, DateTime data)
        {
            switch (tipo.ToLower())
            {
                case "year":
                    return data.Year;
                case "quarter":
                    // Months 1 to 3 give 1, months 4 to 6 give 2, and so on; for May, (5 - 1) / 3
                    // + 1 = 2.
                    return (data.Month - 1) / 3 + 1;
                case "month":
                    return data.Month;
                case "dayofyear":
                    return data.DayOfYear;
                case "day":
                    return data.Day;
                case "hour":
                    return data.Hour;
                case "minute":
                    return data.Minute;
                case "second":
                    return data.Second;
                case "millisecond":
                    return data.Millisecond;
                default:
                    return 0;
            }
        }

        public static string SqlFormatInt(int value, string format)
        {
            return value.ToString(format) ?? string.Empty;
        }

        public static string SqlFormatDate(DateTime value, string format)
        {
            return value.ToString(format) ?? string.Empty;
        }

        public static string SqlReplicate(string dados, int qtde)
        {
            // Convert.ToChar needs a string of exactly one character, so ("0", 3) gives "000". An
            // empty or longer string throws, and so does a negative count.
            return new string(Convert.ToChar(dados), qtde);
        }

        /// <summary>
        /// Each GetMethod call names the parameter types so that the exact overload is found. The
        /// paired translator replaces that call whenever a query containing it is turned into SQL.
        /// </summary>
        public static void Register_Functions_DB(ModelBuilder modelBuilder)
        {
            modelBuilder.HasDbFunction(typeof(EFCoreFunctions).GetMethod("SqlDateDiff", new Type[] { typeof(string), typeof(DateTime), typeof(DateTime) }))
                .HasTranslation(Translate_SqlDateDiff);
            modelBuilder.HasDbFunction(typeof(EFCoreFunctions).GetMethod("SqlDatePart", new Type[] { typeof(string), typeof(DateTime) }))
                .HasTranslation(Translate_SqlDatePart);
            modelBuilder.HasDbFunction(typeof(EFCoreFunctions).GetMethod("SqlFormatInt", new Type[] { typeof(int), typeof(string) }))
                .HasTranslation(Translate_SqlFormat_Int);
            modelBuilder.HasDbFunction(typeof(EFCoreFunctions).GetMethod("SqlFormatDate", new Type[] { typeof(DateTime), typeof(string) }))
                .HasTranslation(Translate_SqlFormat_Date);
            modelBuilder.HasDbFunction(typeof(EFCoreFunctions).GetMethod("SqlReplicate", new Type[] { typeof(string), typeof(int) }))
                .HasTranslation(Translate_SqlReplicate);
        }

        public static void Register_Functions_Language(ModelBuilder modelBuilder)
        {
        }


        /// <summary>
        /// Rewrites the first argument, the unit, from a string constant into a raw SQL fragment,
        /// so DATEDIFF receives the keyword day rather than the quoted string 'day'. The unit must
        /// therefore be a constant in the query; a column or a captured variable is not a
        /// SqlConstantExpression, and the cast throws.
        /// </summary>
        private static List<SqlExpression> ToFragments(this IReadOnlyCollection<SqlExpression> args)
        {
            var lstArgs = args.ToList();

            lstArgs[0] = new SqlFragmentExpression((string)((SqlConstantExpression)(lstArgs.First())).Value!);

            return lstArgs;
        }


        /// <summary>
        /// For SqlDateDiff("day", a, b) this produces DATEDIFF(day, a, b), typed int and declared
        /// non-nullable.
        /// </summary>
        private static SqlFunctionExpression Translate_SqlDateDiff(IReadOnlyCollection<SqlExpression> args)
        {
            return new SqlFunctionExpression
                ("DATEDIFF",
                    arguments: ToFragments(args),
                    nullable: false,
                    argumentsPropagateNullability: new bool[] { false, false, false },
                    type: typeof(int),
                    typeMapping: null);
        }

        /// <summary>
        /// Has the same shape as DATEDIFF with two arguments, so SqlDatePart("quarter", d) becomes
        /// DATEPART(quarter, d).
        /// </summary>
        private static SqlFunctionExpression Translate_SqlDatePart(IReadOnlyCollection<SqlExpression> args)
        {
            return new SqlFunctionExpression
                ("DATEPART",
                    arguments: ToFragments(args),
                    nullable: false,
                    argumentsPropagateNullability: new bool[] { false, false },
                    type: typeof(int),
                    typeMapping: null);
        }

        /// <summary>
        /// The arguments pass through unchanged, so the format string reaches FORMAT as a normal
        /// SQL value, for example FORMAT(n, '000').
        /// </summary>
        private static SqlFunctionExpression Translate_SqlFormat_Int(IReadOnlyCollection<SqlExpression> args)
        {
            return new SqlFunctionExpression
                ("FORMAT",
                    arguments: args,
                    nullable: false,
                    argumentsPropagateNullability: new bool[] { false, false },
                    type: typeof(string),
                    typeMapping: null);
        }

        private static SqlFunctionExpression Translate_SqlFormat_Date(IReadOnlyCollection<SqlExpression> args)
        {
            return new SqlFunctionExpression
                ("FORMAT",
                    arguments: args,
                    nullable: false,
                    argumentsPropagateNullability: new bool[] { false, false },
                    type: typeof(string),
                    typeMapping: null);
        }

        /// <summary>
        /// In SQL, REPLICATE(dados, qtde) repeats the whole dados string qtde times.
        /// </summary>
        private static SqlFunctionExpression Translate_SqlReplicate(IReadOnlyCollection<SqlExpression> args)
        {
            return new SqlFunctionExpression
                ("REPLICATE",
                    arguments: args,
                    nullable: false,
                    argumentsPropagateNullability: new bool[] { false, false },
                    type: typeof(string),
                    typeMapping: null);
        }

    }

}
