using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// The pipe-separated reply of a SAT device command: session number, return code, error code,
    /// message and the command's own fields after them.
    /// </summary>
    public class SatResposta
    {
        public SatResposta(string retorno, string comando, Encoding encoding)
        {
            Retorno = retorno ?? string.Empty;
            Comando = comando;
            Encoding = encoding;
            RetornoLst = Retorno.Split('|').ToList();
            CodigoDeRetorno = RetornoLst.Count > 1 && int.TryParse(RetornoLst[1], out var codigo) ? codigo : 0;
            CodigoDeErro = RetornoLst.Count > 2 ? RetornoLst[2] : string.Empty;
            MensagemRetorno = RetornoLst.Count > 3 ? RetornoLst[3] : string.Empty;
        }

        public string Retorno { get; }

        public string Comando { get; }

        public Encoding Encoding { get; }

        public List<string> RetornoLst { get; }

        public int CodigoDeRetorno { get; }

        public string CodigoDeErro { get; }

        public string MensagemRetorno { get; }

        // The names the SAT screen reads: the command sent, the raw reply and the SEFAZ fields.
        public string ComandoStr => Comando;

        public string RetornoStr => Retorno;

        public int CodigoSEFAZ => RetornoLst.Count > 4 && int.TryParse(RetornoLst[4], out var codigo) ? codigo : 0;

        public string MensagemSEFAZ => RetornoLst.Count > 5 ? RetornoLst[5] : string.Empty;
    }
}
