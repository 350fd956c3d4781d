/*
 * Wraps a bank's remittance and return layouts in stream I/O. ArquivoRemessa writes a batch of
 * slips as ASCII text through IBanco.GerarArquivoRemessa. ArquivoRetorno reads every line of a
 * return stream and hands the list to IBanco.LerArquivoRetorno to rebuild the slips. Both keep the
 * bank and file type given at construction.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FenteDex.Framework.BoletoStandard
{
    public class ArquivoRemessa
    {
        private readonly IBanco _banco;
        private readonly TipoArquivo _tipo;
        private readonly int _numeroRemessa;

        public ArquivoRemessa(IBanco banco, TipoArquivo tipoArquivo, int numeroRemessa, string nomeArquivo)
        {
            _banco = banco;
            _tipo = tipoArquivo;
            _numeroRemessa = numeroRemessa;
            // A null or empty name falls back to the bank's own naming for this remittance number.
            NomeArquivo = string.IsNullOrEmpty(nomeArquivo) ? banco.FormataNomeArquivoRemessa(numeroRemessa) : nomeArquivo;
        }

        public string NomeArquivo { get; }

        /// <summary>Writes the remittance records (ASCII, CRLF) of the slips to the stream.</summary>
        public void GerarArquivoRemessa(Boletos boletos, Stream arquivo)
        {
            // A bank set on the batch takes precedence over the one given to the constructor.
            var banco = boletos.Banco ?? _banco;
            var saida = new StreamWriter(arquivo, Encoding.ASCII);
            banco.GerarArquivoRemessa(_tipo, boletos, _numeroRemessa, saida);
            // Flushing without disposing the writer leaves the caller's stream open.
            saida.Flush();
        }
    }

    public class ArquivoRetorno
    {
        private readonly IBanco _banco;
        private readonly TipoArquivo _tipo;

        public ArquivoRetorno(IBanco banco, TipoArquivo tipoArquivo)
        {
            _banco = banco;
            _tipo = tipoArquivo;
        }

        /// <summary>One slip per title in the bank's return file.</summary>
        public List<Boleto> LerArquivoRetorno(Stream arquivo)
        {
            var linhas = new List<string>();
            using (var leitor = new StreamReader(arquivo))
                for (var l = leitor.ReadLine(); l != null; l = leitor.ReadLine())
                    linhas.Add(l);
            return _banco.LerArquivoRetorno(_tipo, linhas);
        }
    }
}
