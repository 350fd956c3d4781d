/*
 * Appends a WITH(NOLOCK) table hint to tables in the SQL that Entity Framework Core sends for
 * reader commands. It does this by rewriting the command text just before it runs, on both the
 * synchronous and the asynchronous path.
 */
using System.Data.Common;
using System.Text.RegularExpressions;

using Microsoft.EntityFrameworkCore.Diagnostics;

namespace FenteDex.Framework.Model
{
    public class WithNoLockSqlInterceptor : DbCommandInterceptor
    {
        public override InterceptionResult<DbDataReader> ReaderExecuting(DbCommand command, CommandEventData eventData, InterceptionResult<DbDataReader> result)
        {
            DoReaderExecuting(command, eventData);
            return result;
        }

        public override ValueTask<InterceptionResult<DbDataReader>> ReaderExecutingAsync(DbCommand command, CommandEventData eventData, InterceptionResult<DbDataReader> result, CancellationToken cancellationToken = default)
        {
            DoReaderExecuting(command, eventData);
            return new ValueTask<InterceptionResult<DbDataReader>>(result);
        }

        private static void DoReaderExecuting(DbCommand command, CommandEventData eventData)
        {
            var initialCommandText = command.CommandText;

            var newCommandText = GetSqlWithNoLock(initialCommandText);

            command.CommandText = newCommandText;
        }

        private static string GetSqlWithNoLock(string commandText)
        {
            // FROM [Bombas] AS [b] becomes FROM [Bombas] AS [b] WITH(NOLOCK). Text with no FROM or
            // JOIN followed by AS [alias] is returned unchanged, and because . stops at line
            // breaks each match stays within one line.
            if (!Regex.IsMatch(commandText, "((FROM|JOIN).* AS \\[*\\w+\\b\\])", RegexOptions.IgnoreCase)) return commandText;
            return Regex.Replace(commandText, "((FROM|JOIN).* AS \\[*\\w+\\b\\])", "$1 WITH(NOLOCK)", RegexOptions.IgnoreCase);
        }
    }
}
