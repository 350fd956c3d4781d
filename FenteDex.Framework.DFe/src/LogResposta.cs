/*
 * Reads a SAT log reply. For code 15000 with more than five fields, Log is field 5 decoded from
 * Base64 and turned into text with the encoding passed to the constructor; in every other case Log
 * stays null.
 */
using System;
using System.Text;

namespace FenteDex.Framework.DFe
{
    public sealed class LogResposta : SatResposta
    {
        public LogResposta(string retorno, string comando, Encoding encoding)
            : base(retorno, comando, encoding)
        {
            if (CodigoDeRetorno != 15000)
            {
                return;
            }
            if (RetornoLst.Count > 5)
            {
                Log = encoding.GetString(Convert.FromBase64String(RetornoLst[5]));
            }
        }

        public string Log { get; private set; }
    }
}
