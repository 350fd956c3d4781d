/*
 * Flattens an exception and its chain of inner exceptions into text, one message per line, from
 * outermost to innermost.
 */
using System;
using System.Linq;
using System.Text;

namespace FenteDex.Framework.InfraStandard.Commons.Exceptions
{
    public class ExcecoesTratamento
    {
        public static string GetTextoExcecao(Exception ex)
        {
            StringBuilder sMensagem = new StringBuilder();
            sMensagem.Append(ex.Message + Environment.NewLine);
            // A null ex throws at the first Append; the loop stops at the first exception that has
            // no inner one.
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
                sMensagem.Append(ex.Message + Environment.NewLine);
            }
            return sMensagem.ToString();
        }
    }
}
