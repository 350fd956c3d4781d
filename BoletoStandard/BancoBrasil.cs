/*
 * Implements IBanco for Banco do Brasil. It fills payee defaults and builds the nosso número and
 * the 25-digit campo livre that CodigoBarras.Monta consumes. It also writes remittance files and
 * parses return files, branching on TipoArquivo at entry: CNAB 240 is built inline from headers,
 * P/Q/R details per slip and trailers, while CNAB 400 goes through GerarRemessa400 and
 * LerRetorno400. The layouts read Beneficiario, so it has to be assigned before they run. The
 * convênio length, 6 or 7, selects the nosso número and campo livre layouts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using static FenteDex.Framework.BoletoStandard.Cnab;

namespace FenteDex.Framework.BoletoStandard
{
    /// <summary>
    /// Banco do Brasil (001): convênio of 7 digits (nosso número = convênio + 10-digit sequence, no check digit)
    /// or of 6 digits (convênio + 5-digit sequence + modulo-11 digit); CNAB 240 remittance (segments P, Q, R)
    /// and return (segments T, U); CNAB 400 remittance and return with detail records of type 7 (convênio of 7 digits).
    /// </summary>
    internal class BancoBrasil : IBanco
    {
        public int Codigo => 1;
        public string Nome => "BANCO DO BRASIL S.A.";
        public Beneficiario Beneficiario { get; set; }

        /// <summary>
        /// A null Codigo reads as empty, so the length checks see 0 and ValidaBoleto rejects it
        /// instead of failing on null.
        /// </summary>
        private string Convenio => Beneficiario.Codigo ?? "";

        /// <summary>
        /// Fills a blank carteira with 17 and a blank variação with 019, which ValidarDados later
        /// copies into slips left blank and the CNAB headers write. It then builds the printed
        /// agência/conta text.
        /// </summary>
        public void FormataBeneficiario()
        {
            var conta = Beneficiario.ContaBancaria;
            if (string.IsNullOrEmpty(conta.CarteiraPadrao)) conta.CarteiraPadrao = "17";
            if (string.IsNullOrEmpty(conta.VariacaoCarteiraPadrao)) conta.VariacaoCarteiraPadrao = "019";
            Beneficiario.CodigoFormatado = $"{conta.Agencia}-{conta.DigitoAgencia} / {conta.Conta}-{conta.DigitoConta}";
        }

        /// <summary>
        /// Runs from Boleto.ValidarDados before FormataNossoNumero; the 6-or-7 check guards the two
        /// layouts that later methods choose between.
        /// </summary>
        public void ValidaBoleto(Boleto boleto)
        {
            if (Convenio.Length != 6 && Convenio.Length != 7)
                throw new BoletoStandardException("Convênio do Banco do Brasil deve ter 6 ou 7 dígitos.");
            if (string.IsNullOrEmpty(boleto.NossoNumero))
                throw new BoletoStandardException("Nosso número não informado.");
        }

        /// <summary>"1234567" + "42" gives 12345670000000042; "123456" + "42" gives 12345600042 and its digit.</summary>
        public void FormataNossoNumero(Boleto boleto)
        {
            // Leading zeros are dropped so an already padded sequence is accepted; the sequence is
            // then padded back to 10 or 5 digits by layout.
            var seq = boleto.NossoNumero.TrimStart('0');
            if (Convenio.Length == 7)
            {
                boleto.NossoNumero = Num(Convenio, 7) + Num(seq, 10);
                boleto.NossoNumeroDV = "";
                boleto.NossoNumeroFormatado = boleto.NossoNumero;
            }
            else
            {
                boleto.NossoNumero = Num(Convenio, 6) + Num(seq, 5);
                // Modulo-11 digit over the 11 digits, e.g. 12345600042: Soma11 gives 150, 150 % 11
                // = 7, 11 - 7 = 4, so the result is 12345600042-4. A remainder of 1 yields X and a
                // remainder of 0 yields 0.
                var dv = 11 - CodigoBarras.Soma11(boleto.NossoNumero) % 11;
                boleto.NossoNumeroDV = dv == 10 ? "X" : dv == 11 ? "0" : dv.ToString();
                boleto.NossoNumeroFormatado = $"{boleto.NossoNumero}-{boleto.NossoNumeroDV}";
            }
        }

        /// <summary>Convênio 7: six zeros, nosso número (17), carteira (2). Convênio 6: nosso número (11), agência (4), conta (8), carteira (2).</summary>
        public string FormataCampoLivre(Boleto boleto)
        {
            var conta = Beneficiario.ContaBancaria;
            // Both branches yield 25 digits (6 + 17 + 2 and 11 + 4 + 8 + 2), the length
            // CodigoBarras.Monta insists on.
            return Convenio.Length == 7
                ? "000000" + boleto.NossoNumero + Num(boleto.Carteira, 2)
                : boleto.NossoNumero + Num(conta.Agencia, 4) + Num(conta.Conta, 8) + Num(boleto.Carteira, 2);
        }

        /// <summary>
        /// Day and month of the local clock plus the number in at least three digits, so remittance
        /// 5 ends in 005.rem.
        /// </summary>
        public string FormataNomeArquivoRemessa(int numeroRemessa) => $"CBR{DateTime.Now:ddMM}{numeroRemessa:000}.rem";

        public void GerarArquivoRemessa(TipoArquivo tipo, Boletos boletos, int numeroRemessa, TextWriter saida)
        {
            // The clock is read once so both headers carry the same date and time.
            var agora = DateTime.Now;
            if (tipo == TipoArquivo.CNAB400)
            {
                GerarRemessa400(boletos, numeroRemessa, agora, saida);
                return;
            }
            // Both headers come first; each slip then adds P, Q and R details numbered
            // consecutively from 1 within the batch.
            var linhas = new List<string> { HeaderArquivo(numeroRemessa, agora), HeaderLote(numeroRemessa, agora) };
            int registro = 0;
            foreach (var boleto in boletos)
            {
                linhas.Add(SegmentoP(boleto, ++registro));
                linhas.Add(SegmentoQ(boleto, ++registro));
                linhas.Add(SegmentoR(boleto, ++registro));
            }
            // The batch counts its header, details and trailer; the file counts every record.
            linhas.Add(Codigo.ToString("000") + "0001" + "5" + Brancos(9) + Num(registro + 2, 6) + Num(boletos.Count, 6)
                       + Valor(SomaValores(boletos), 17) + new string('0', 69) + Brancos(125));
            // File trailer: one batch, and a record count of linhas.Count + 1 so it counts itself.
            // For 2 slips that is 2 headers, 6 details, the batch trailer and this line, 10 in
            // all, while the batch trailer holds 8.
            linhas.Add(Codigo.ToString("000") + "9999" + "9" + Brancos(9) + "000001" + Num(linhas.Count + 1, 6) + "000000" + Brancos(205));
            foreach (var l in linhas)
            {
                // A field wider or narrower than its slot would shift every later position, and
                // this length check is what catches it.
                if (l.Length != 240) throw new BoletoStandardException($"Registro CNAB240 com {l.Length} posições.");
                saida.Write(l + "\r\n");
            }
        }

        /// <summary>
        /// Sum of the title values, written as the batch trailer's total.
        /// </summary>
        private static decimal SomaValores(Boletos boletos) { decimal s = 0; foreach (var b in boletos) s += b.ValorTitulo; return s; }

        private string TipoInscricao(string doc) => Num(doc, 14).Length > 0 && (doc ?? "").Length > 11 ? "2" : "1";

        /// <summary>Positions 33-52: convênio (9), "0014", carteira (2), variação (3), two blanks.</summary>
        private string ConvenioCnab()
        {
            // Shared by both headers so convênio, carteira and variação match; carteira and
            // variação come from the account defaults set by FormataBeneficiario.
            var conta = Beneficiario.ContaBancaria;
            return Num(Convenio, 9) + "0014" + Num(conta.CarteiraPadrao, 2) + Num(conta.VariacaoCarteiraPadrao, 3) + Brancos(2);
        }

        /// <summary>
        /// Agência (5) and conta (12) with their one-character digits and a trailing blank, 20
        /// positions, repeated in both headers and segment P.
        /// </summary>
        private string AgenciaConta()
        {
            var c = Beneficiario.ContaBancaria;
            return Num(c.Agencia, 5) + Alfa(c.DigitoAgencia, 1) + Num(c.Conta, 12) + Alfa(c.DigitoConta, 1) + " ";
        }

        private string HeaderArquivo(int nsa, DateTime agora) =>
            Codigo.ToString("000") + "0000" + "0" + Brancos(9) + TipoInscricao(Beneficiario.CPFCNPJ) + Num(Beneficiario.CPFCNPJ, 14)
            + ConvenioCnab() + AgenciaConta() + Alfa(Beneficiario.Nome, 30) + Alfa(Nome, 30) + Brancos(10)
            + "1" + agora.ToString("ddMMyyyy") + agora.ToString("HHmmss") + Num(nsa, 6) + "083" + "00000" + Brancos(69);

        private string HeaderLote(int nsa, DateTime agora) =>
            Codigo.ToString("000") + "0001" + "1" + "R" + "01" + "  " + "042" + " " + TipoInscricao(Beneficiario.CPFCNPJ)
            + Num(Beneficiario.CPFCNPJ, 15) + ConvenioCnab() + AgenciaConta() + Alfa(Beneficiario.Nome, 30)
            + Brancos(80) + Num(nsa, 8) + agora.ToString("ddMMyyyy") + "00000000" + Brancos(33);

        /// <summary>
        /// Common start of a detail: bank, batch 0001, record type 3 at index 7, a five-digit
        /// sequence, the segment letter at index 13, then movement 01. LerArquivoRetorno reads
        /// indexes 7 and 13 back.
        /// </summary>
        private string Detalhe(int registro, char segmento) =>
            Codigo.ToString("000") + "0001" + "3" + Num(registro, 5) + segmento + " " + "01";

        private string SegmentoP(Boleto b, int registro)
        {
            string juros, dataJuros;
            // Interest code 1 carries the fixed value and 2 the percentage, and a value wins when
            // both are set. With neither, code 3 goes out with a zero date and amount.
            if (b.ValorJuros > 0) { juros = "1" + Data(b.DataJuros) + Valor(b.ValorJuros, 15); }
            else if (b.PercentualJuros > 0) { juros = "2" + Data(b.DataJuros) + Valor(b.PercentualJuros, 15); }
            else juros = "3" + "00000000" + Valor(0, 15);
            // Any protest code other than NaoProtestar is sent as 1. The 10-day code with
            // DiasProtesto 0 sends 10 days; any other case sends the given days.
            var protesto = b.CodigoProtesto == TipoCodigoProtesto.NaoProtestar ? "3" : "1";
            var diasProtesto = b.CodigoProtesto == TipoCodigoProtesto.ProtestarComCodigo10DiasCorridos && b.DiasProtesto == 0 ? 10 : b.DiasProtesto;
            return Detalhe(registro, 'P') + AgenciaConta() + Alfa(b.NossoNumero, 20) + "7" + "1" + "1" + "2" + "2"
                   + Alfa(b.NumeroDocumento, 15) + Data(b.DataVencimento) + Valor(b.ValorTitulo, 15) + "00000" + " "
                   + Num((int)b.EspecieDocumento, 2) + Alfa(b.Aceite, 1) + Data(b.DataEmissao) + juros
                   + "0" + "00000000" + Valor(0, 15) + Valor(0, 15) + Valor(0, 15)
                   + Alfa(b.NumeroControleParticipante, 25) + protesto + Num(diasProtesto, 2)
                   + "0" + "000" + "09" + "0000000000" + " ";
        }

        private string SegmentoQ(Boleto b, int registro)
        {
            var e = b.Pagador.Endereco;
            var cep = Num(e.CEP, 8);
            return Detalhe(registro, 'Q') + TipoInscricao(b.Pagador.CPFCNPJ) + Num(b.Pagador.CPFCNPJ, 15) + Alfa(b.Pagador.Nome, 40)
                   + Alfa(e.FormataLogradouro(40), 40) + Alfa(e.Bairro, 15) + cep + Alfa(e.Cidade, 15) + Alfa(e.UF, 2)
                   + "0" + Num(0, 15) + Brancos(40) + "000" + Brancos(20) + Brancos(8);
        }

        private string SegmentoR(Boleto b, int registro)
        {
            string multa;
            // Fine follows the interest pattern: value as 1, percentage as 2, none as 0 with
            // zeros.
            if (b.ValorMulta > 0) multa = "1" + Data(b.DataMulta) + Valor(b.ValorMulta, 15);
            else if (b.PercentualMulta > 0) multa = "2" + Data(b.DataMulta) + Valor(b.PercentualMulta, 15);
            else multa = "0" + "00000000" + Valor(0, 15);
            return Detalhe(registro, 'R') + "0" + "00000000" + Valor(0, 15) + "0" + "00000000" + Valor(0, 15) + multa
                   + Brancos(10) + Alfa(b.MensagemArquivoRemessa, 40) + Brancos(40) + Brancos(20)
                   + "00000000" + "000" + "00000" + " " + "000000000000" + " " + " " + "0" + Brancos(9);
        }

        /// <summary>Segment T gives the title (nosso número, document, due date, value); segment U the amounts and dates paid.</summary>
        public List<Boleto> LerArquivoRetorno(TipoArquivo tipo, IList<string> linhas)
        {
            if (tipo == TipoArquivo.CNAB400)
                return LerRetorno400(linhas);
            var boletos = new List<Boleto>();
            Boleto atual = null;
            foreach (var linha in linhas)
            {
                // Index 7 is the record type, so only detail records (3) are parsed; short lines,
                // headers and trailers are skipped.
                if (linha.Length < 240 || linha[7] != '3') continue;
                // The bank code is checked on each detail, so a foreign file throws at its first
                // detail instead of returning slips.
                if (Campo(linha, 1, 3) != Codigo.ToString("000"))
                    throw new BoletoStandardException("Arquivo de retorno de outro banco.");
                // T opens a new slip. Positions are 1-based and inclusive, as the bank code at 1-3
                // shows.
                if (linha[13] == 'T')
                {
                    atual = new Boleto(this)
                    {
                        CodigoMovimentoRetorno = Campo(linha, 16, 17),
                        NossoNumero = Campo(linha, 38, 57).Trim(),
                        Carteira = Campo(linha, 58, 58),
                        NumeroDocumento = Campo(linha, 59, 73).Trim(),
                        DataVencimento = LerData(linha, 74, 81),
                        ValorTitulo = LerValor(linha, 82, 96),
                        NumeroControleParticipante = Campo(linha, 106, 130).Trim(),
                    };
                    // The payer document comes zero-padded, so leading zeros are removed; an
                    // all-zero field becomes empty.
                    atual.Pagador.CPFCNPJ = Campo(linha, 134, 148).TrimStart('0');
                    atual.Pagador.Nome = Campo(linha, 149, 188).Trim();
                    boletos.Add(atual);
                }
                else if (linha[13] == 'U' && atual != null)
                {
                    // U adds interest, discount, paid amount and the two dates to the slip opened
                    // by the last T.
                    atual.ValorJuros = LerValor(linha, 18, 32);
                    atual.ValorDesconto = LerValor(linha, 33, 47);
                    atual.ValorPago = LerValor(linha, 78, 92);
                    atual.DataProcessamento = LerData(linha, 138, 145);
                    atual.DataCredito = LerData(linha, 146, 153);
                    // Clearing atual means a U without its own T, or a second U, is ignored rather
                    // than overwriting a slip.
                    atual = null;
                }
            }
            return boletos;
        }

        /// <summary>CNAB 400: header, one type-7 detail per slip, trailer; positions 395-400 number the records.</summary>
        private void GerarRemessa400(Boletos boletos, int numeroRemessa, DateTime agora, TextWriter saida)
        {
            // Only the 7-digit convênio layout is built here; the 17-digit nosso número in the
            // details depends on it.
            if (Convenio.Length != 7)
                throw new BoletoStandardException("Remessa CNAB400 do Banco do Brasil só para convênio de 7 dígitos.");
            var c = Beneficiario.ContaBancaria;
            // Agência 4 + digit + conta 8 + digit: 14 positions, used in the header and in every
            // detail.
            var agenciaConta = Num(c.Agencia, 4) + Alfa(c.DigitoAgencia, 1) + Num(c.Conta, 8) + Alfa(c.DigitoConta, 1);
            // Records are built as 394 positions, and the final loop appends the 6-digit sequence
            // that brings each to 400.
            var linhas = new List<string>
            {
                "01REMESSA01" + Alfa("COBRANCA", 8) + Brancos(7) + agenciaConta + "000000" + Alfa(Beneficiario.Nome, 30)
                + "001" + Alfa("BANCODOBRASIL", 15) + agora.ToString("ddMMyy") + Num(numeroRemessa, 7) + Brancos(22)
                + Num(Convenio, 7) + Brancos(258)
            };
            foreach (var b in boletos)
            {
                var p = b.Pagador;
                // Interest per day: a fixed value is used as is. Otherwise the percentage of the
                // title is divided by 3000 for a monthly rate (100 for percent, 30 for days) or by
                // 100 for a daily one, so 1000.00 at 3% monthly gives 1.00.
                var juros = b.ValorJuros > 0 ? b.ValorJuros : Math.Round(b.ValorTitulo * b.PercentualJuros / (b.TipoPercentualJuros == TipoPercentualJuros.Mensal ? 3000 : 100), 2);
                linhas.Add("7" + (TipoInscricao(Beneficiario.CPFCNPJ) == "2" ? "02" : "01") + Num(Beneficiario.CPFCNPJ, 14) + agenciaConta
                    + Num(Convenio, 7) + Alfa(b.NumeroControleParticipante, 25) + Num(b.NossoNumero, 17) + "00" + "00" + Brancos(3) + " "
                    + Brancos(3) + Num(b.VariacaoCarteira, 3) + "0" + "000000" + Brancos(5) + Num(b.Carteira, 2) + "01"
                    + Alfa(b.NumeroDocumento, 10) + b.DataVencimento.ToString("ddMMyy") + Valor(b.ValorTitulo, 13) + "001" + "0000" + " "
                    + "01" + Alfa(b.Aceite, 1) + b.DataEmissao.ToString("ddMMyy") + "00" + "00" + Valor(juros, 13) + "000000"
                    + Valor(0, 13) + Valor(0, 13) + Valor(0, 13) + (TipoInscricao(p.CPFCNPJ) == "2" ? "02" : "01") + Num(p.CPFCNPJ, 14)
                    + Alfa(p.Nome, 37) + Brancos(3) + Alfa(p.Endereco.FormataLogradouro(40), 40) + Alfa(p.Endereco.Bairro, 12)
                    + Num(p.Endereco.CEP, 8) + Alfa(p.Endereco.Cidade, 15) + Alfa(p.Endereco.UF, 2) + Brancos(40) + "00" + " ");
            }
            linhas.Add("9" + Brancos(393));
            for (int i = 0; i < linhas.Count; i++)
            {
                // The sequence is 1-based over header, details and trailer, so 2 slips number 1 to
                // 4.
                var l = linhas[i] + Num(i + 1, 6);
                if (l.Length != 400) throw new BoletoStandardException($"Registro CNAB400 com {l.Length} posições.");
                saida.Write(l + "\r\n");
            }
        }

        /// <summary>Type-7 details of a CNAB 400 return: movement code, nosso número, document, dates and amounts.</summary>
        private List<Boleto> LerRetorno400(IList<string> linhas)
        {
            var boletos = new List<Boleto>();
            foreach (var linha in linhas)
            {
                if (linha.Length < 400) continue;
                // A header (0) holds the bank code at 77-79, the slot where GerarRemessa400 writes
                // 001.
                if (linha[0] == '0' && Campo(linha, 77, 79) != Codigo.ToString("000"))
                    throw new BoletoStandardException("Arquivo de retorno de outro banco.");
                // Only type-7 details become slips; other records and lines shorter than 400 are
                // skipped.
                if (linha[0] != '7') continue;
                var b = new Boleto(this)
                {
                    NumeroControleParticipante = Campo(linha, 39, 63).Trim(),
                    NossoNumero = Campo(linha, 64, 80).Trim(),
                    Carteira = Campo(linha, 107, 108),
                    CodigoMovimentoRetorno = Campo(linha, 109, 110),
                    DataProcessamento = LerData6(Campo(linha, 111, 116)),
                    NumeroDocumento = Campo(linha, 117, 126).Trim(),
                    DataVencimento = LerData6(Campo(linha, 147, 152)),
                    ValorTitulo = LerValor(linha, 153, 165),
                    DataCredito = LerData6(Campo(linha, 176, 181)),
                    ValorDesconto = LerValor(linha, 241, 253),
                    ValorPago = LerValor(linha, 254, 266),
                    ValorJuros = LerValor(linha, 267, 279),
                };
                boletos.Add(b);
            }
            return boletos;
        }

        /// <summary>
        /// A blank or malformed date becomes DateTime's default instead of throwing.
        /// </summary>
        private static DateTime LerData6(string ddMMyy) =>
            DateTime.TryParseExact(ddMMyy, "ddMMyy", null, System.Globalization.DateTimeStyles.None, out var d) ? d : default;
    }
}
