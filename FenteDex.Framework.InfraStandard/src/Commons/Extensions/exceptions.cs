using System;
using System.Text;

namespace FenteDex.Framework.InfraStandard.Commons.Extensions
{
    public static class exceptions
    {
        /// <summary>
        /// Lists the outer message followed by each inner exception message, one per line; with
        /// showStackTrace the outer exception's stack trace follows.
        /// </summary>
        public static string FullMessage(this Exception value, bool showStackTrace = false)
        {
            Exception e = value;
            StringBuilder SB = new StringBuilder();

            SB.AppendLine(e.Message);
            while (e.InnerException != null)
            {
                e = e.InnerException;
                SB.AppendLine(e.Message);
            }

            if (showStackTrace && !string.IsNullOrEmpty(value.StackTrace))
                SB.AppendLine("StackTrace: " + value.StackTrace);

            return SB.ToString();
        }
    }
}
