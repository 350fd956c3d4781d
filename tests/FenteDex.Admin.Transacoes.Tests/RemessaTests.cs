/*
 * Tests remittance and slip output of BoletoAdmin and the bar code of BoletoStandard. Each
 * BoletoAdmin test first points Pasta_Boletos at a fresh temporary folder and builds a title with
 * one payer. It then runs the generator on the Banco do Brasil account from Cadastro and reads the
 * written file back. Fixed-width fields are checked with Campo, which takes 1-based inclusive
 * positions as bank layouts list them. The CNAB 240 tests assert record types and field contents.
 * The 400 test covers the layout used when the account has no CNAB value, and the theory checks
 * bar codes for two convênio lengths.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.Transacoes.ContasAReceber;
using FenteDex.Framework.BoletoStandard;
using Xunit;

namespace FenteDex.Admin.Transacoes.Tests
{
    public class RemessaTests
    {
        /// <summary>Points the wizards' base folder (Pasta_Boletos) at a new temporary folder.</summary>
        internal static string PastaBoletos()
        {
            // The "N" format gives 32 hex digits without hyphens, so each call yields a distinct
            // folder. The folder is not created here.
            var pasta = Path.Combine(Path.GetTempPath(), "boletos-" + Guid.NewGuid().ToString("N"));
            // Reflection finds the Settings type by name in BoletoAdmin's assembly and reads its
            // static Default. Setting through the indexer changes the value in memory for the
            // whole process until it is set again.
            var settings = (SettingsBase)typeof(BoletoAdmin).Assembly.GetType("FenteDex.Admin.Transacoes.Properties.Settings")
                .GetProperty("Default").GetValue(null);
            settings["Pasta_Boletos"] = pasta;
            // Callers use the path to build expected file names or a sibling folder, as the "-ret"
            // return folder does.
            return pasta;
        }

        /// <summary>
        /// Example: Campo(l, 8, 8) is Substring(7, 1), the 8th character. Campo(h, 18, 32) is
        /// Substring(17, 15), 15 characters. Asking past the line's end throws.
        /// </summary>
        static string Campo(string linha, int de, int ate) => linha.Substring(de - 1, ate - de + 1);

        [Fact]
        public void Remittance_for_Banco_do_Brasil_numbers_the_title_and_writes_CNAB240_records_at_their_positions()
        {
            // Only the changed setting matters here, so the returned path is ignored.
            PastaBoletos();
            var conta = Cadastro.ContaBB();
            var titulo = new T003_Titulos
            {
                T003_ID = 42, T003_ValorDocumento = 150m, T003_DataHora_Movimento = new DateTime(2026, 11, 20),
                T003_DataVectoBoleto = new DateTime(2026, 12, 10)
            };
            titulo.R014_TitulosXClienteXSoftware.Add(new R014_TitulosXClienteXSoftware
            {
                R014_IsClientePadrao = true, C003_EntidadesDeRelacionamentos = Cadastro.Entidade("11.222.333/0001-81", "Posto Exemplo Ltda")
            });
            var anexos = new List<string>();

            // GeraTitulos appends the paths of the files it writes to anexos. The test expects
            // exactly one remittance file.
            new BoletoAdmin().GeraTitulos(new List<T003_Titulos> { titulo }, conta, Cadastro.Empresa(), anexos);

            // The account's counters are changed in memory on the object passed in. The test
            // expects the nosso número to be the title ID, 42.
            Assert.Equal(1, conta.C035_UltimoNumeroRemessa);
            Assert.Equal(42, conta.C035_UltimoNumeroBoleto);
            Assert.Equal("42", titulo.T003_NossoNumero);
            Assert.Equal("1", titulo.T003_NumeroRemessa);
            // The file name is expected to start with bank code 001 and remittance number 1.
            Assert.StartsWith("001_1_CBR", Path.GetFileName(anexos.Single()));

            var linhas = File.ReadAllLines(anexos.Single());
            // The 8th character is the CNAB 240 record type: 0 file header, 1 lot header, 3 for
            // each detail segment, 5 lot trailer, 9 file trailer. Three type 3 lines make seven in
            // all.
            Assert.Equal(7, linhas.Length);
            Assert.All(linhas, l => Assert.Equal(240, l.Length));
            Assert.Equal(new[] { "0", "1", "3", "3", "3", "5", "9" }, linhas.Select(l => Campo(l, 8, 8)));

            var header = linhas[0];
            // Positions 1 to 3 hold the bank code on every CNAB 240 line.
            Assert.Equal("001", Campo(header, 1, 3));
            Assert.Equal("200000000000191", Campo(header, 18, 32));
            Assert.Equal("00123456700141701", Campo(header, 33, 49));
            // Positions 53 to 72 hold 20 characters: agency and its digit (6), account zero-padded
            // to 12, the account digit, and a blank.
            Assert.Equal("012345" + "000000067890" + "1 ", Campo(header, 53, 72));
            Assert.Equal("1", Campo(header, 143, 143));
            // Positions 158 to 163 hold the file sequence, expected to equal remittance number 1.
            Assert.Equal("000001", Campo(header, 158, 163));

            var p = linhas[2];
            // Position 14 holds the segment letter of a detail record.
            Assert.Equal("P", Campo(p, 14, 14));
            // The 7-digit prefix is followed by the title number zero-padded to 10, giving 17
            // digits. Three blanks fill the 20-character field.
            Assert.Equal("12345670000000042   ", Campo(p, 38, 57));
            Assert.Equal("42".PadRight(15), Campo(p, 63, 77));
            Assert.Equal("10122026", Campo(p, 78, 85));
            // The value has 15 digits with two implied decimals: 15000 is 150.00.
            Assert.Equal("000000000015000", Campo(p, 86, 100));
            // The field ends with the issue date, taken from the title's movement date.
            Assert.Equal("02N20112026", Campo(p, 107, 117));
            // 1% interest on 150.00 converted to a value: code 1, from the due date, 1.50.
            Assert.Equal("110122026000000000000150", Campo(p, 118, 141));

            var q = linhas[3];
            Assert.Equal("Q", Campo(q, 14, 14));
            // Inscription type 2 is followed by the payer's CNPJ without punctuation, zero-padded
            // to 15 digits.
            Assert.Equal("2011222333000181", Campo(q, 18, 33));
            Assert.Equal("POSTO EXEMPLO LTDA", Campo(q, 34, 73).TrimEnd());
            // The payer's CEP (8), city padded to 15, and state (2) fill positions 129 to 153.
            Assert.Equal("74000100GOIANIA        GO", Campo(q, 129, 153));

            // 2% fine on 150.00 converted to a value: code 1, 3.00.
            Assert.Equal("110122026000000000000300", Campo(linhas[4], 66, 89));

            // Lot trailer: a record count of 5 (lot header, three segments, trailer), then 1
            // title, then the lot total of 150.00 in 17 digits.
            Assert.Equal("000005000001" + "00000000000015000", Campo(linhas[5], 18, 46));
            // File trailer: 1 lot and 7 records, matching the line count asserted above.
            Assert.Equal("000001000007", Campo(linhas[6], 18, 29));
        }

        [Fact]
        public void An_account_stored_without_its_hyphen_has_its_last_digit_as_the_check_digit_in_the_remittance()
        {
            PastaBoletos();
            var conta = Cadastro.ContaBB();
            // With digits only, the account's check digit can come only from splitting off the
            // last character.
            conta.C035_Conta = "678901";
            var titulo = new T003_Titulos
            {
                T003_ID = 42, T003_ValorDocumento = 150m, T003_DataHora_Movimento = new DateTime(2026, 11, 20),
                T003_DataVectoBoleto = new DateTime(2026, 12, 10)
            };
            titulo.R014_TitulosXClienteXSoftware.Add(new R014_TitulosXClienteXSoftware
            {
                C003_EntidadesDeRelacionamentos = Cadastro.Entidade("11.222.333/0001-81", "Posto Exemplo Ltda")
            });
            var anexos = new List<string>();

            new BoletoAdmin().GeraTitulos(new List<T003_Titulos> { titulo }, conta, Cadastro.Empresa(), anexos);

            // Account 67890, check digit 1: as for "67890-1".
            Assert.Equal("000000067890" + "1", Campo(File.ReadAllLines(anexos.Single())[0], 59, 71));
        }

        [Fact]
        public void An_account_without_CNAB_240_gets_the_400_layout_with_one_type_7_record_per_title()
        {
            PastaBoletos();
            var conta = Cadastro.ContaBB();
            // With no CNAB value the test expects the 400-character layout.
            conta.C035_CNAB = null;
            var titulo = new T003_Titulos
            {
                T003_ID = 42, T003_ValorDocumento = 150m, T003_DataHora_Movimento = new DateTime(2026, 11, 20),
                T003_DataVectoBoleto = new DateTime(2026, 12, 10)
            };
            titulo.R014_TitulosXClienteXSoftware.Add(new R014_TitulosXClienteXSoftware
            {
                C003_EntidadesDeRelacionamentos = Cadastro.Entidade("11.222.333/0001-81", "Posto Exemplo Ltda")
            });
            var anexos = new List<string>();

            new BoletoAdmin().GeraTitulos(new List<T003_Titulos> { titulo }, conta, Cadastro.Empresa(), anexos);

            var linhas = File.ReadAllLines(anexos.Single());
            // Header, one type 7 detail for the single title, and trailer.
            Assert.Equal(3, linhas.Length);
            Assert.All(linhas, l => Assert.Equal(400, l.Length));
            Assert.Equal("01REMESSA01COBRANCA", Campo(linhas[0], 1, 19));
            Assert.Equal("001BANCODOBRASIL  ", Campo(linhas[0], 77, 94));
            Assert.Equal("0000001", Campo(linhas[0], 101, 107));
            var d = linhas[1];
            // Type 7 record, inscription type 02 and 14-digit CNPJ, agency with digit (5), account
            // with digit (9), and the 7-digit convênio, 38 characters in all.
            Assert.Equal("702" + "00000000000191" + "12345" + "000678901" + "1234567", Campo(d, 1, 38));
            Assert.Equal("12345670000000042", Campo(d, 64, 80));
            Assert.Equal("019", Campo(d, 92, 94));
            // The due date here has a two-digit year (six digits), and the value has 13 digits
            // with two implied decimals.
            Assert.Equal("1701" + "42".PadRight(10) + "101226" + "0000000015000", Campo(d, 107, 139));
            Assert.Equal("0211222333000181POSTO EXEMPLO LTDA", Campo(d, 219, 252));
            Assert.Equal("74000100GOIANIA        GO", Campo(d, 327, 351));
            // The last six positions number every line from 1, header and trailer included.
            Assert.Equal(new[] { "000001", "000002", "000003" }, linhas.Select(l => Campo(l, 395, 400)));
        }

        [Fact]
        public void Slip_PDF_of_a_registered_title_is_written_under_the_BOLETO_folder()
        {
            var pasta = PastaBoletos();
            // The title already has its nosso número and account, so only its slip is produced.
            var titulo = new T003_Titulos
            {
                T003_ID = 43, T003_ValorDocumento = 99.9m, T003_NossoNumero = "43", T003_DataHora_Movimento = new DateTime(2026, 11, 20),
                T003_DataVectoBoleto = new DateTime(2026, 12, 10), C035_ContasBancarias = Cadastro.ContaBB()
            };
            titulo.R014_TitulosXClienteXSoftware.Add(new R014_TitulosXClienteXSoftware
            {
                C003_EntidadesDeRelacionamentos = Cadastro.Entidade("11.222.333/0001-81", "Posto Exemplo Ltda")
            });

            var anexo = new BoletoAdmin().GeraAnexosPDF(titulo, Cadastro.Empresa()).Single();

            // Expected path: the "5 - BOLETO" subfolder, a folder named for the movement month and
            // four-digit year, and a file built from bank code, payer digits, movement date and
            // nosso número.
            Assert.Equal(Path.Combine(pasta, "5 - BOLETO", "DataGeracao_112026", "001_11222333000181_20112026_43.pdf"), anexo);
            // "%PDF" is the signature that opens every PDF file.
            Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(anexo), 0, 4));
            // Expects the account's last slip number at 41. After a remittance numbered title 42,
            // the other test expects 42.
            Assert.Equal(41, titulo.C035_ContasBancarias.C035_UltimoNumeroBoleto);
        }

        [Fact]
        public void Each_title_of_a_billing_for_one_payer_on_one_day_gets_its_own_slip_PDF()
        {
            PastaBoletos();
            // Both titles share one billing, one payer and one movement date, but only the first
            // is passed.
            var faturamento = new T018_Faturamento();
            foreach (var id in new[] { 43, 44 })
            {
                var titulo = new T003_Titulos
                {
                    T003_ID = id, T003_ValorDocumento = 99.9m, T003_NossoNumero = id.ToString(), T003_DataHora_Movimento = new DateTime(2026, 11, 20),
                    T003_DataProcessamento = new DateTime(2026, 11, 21), T003_DataVectoBoleto = new DateTime(2026, 12, 10), C035_ContasBancarias = Cadastro.ContaBB(),
                    T018_Faturamento = faturamento
                };
                titulo.R014_TitulosXClienteXSoftware.Add(new R014_TitulosXClienteXSoftware
                {
                    C003_EntidadesDeRelacionamentos = Cadastro.Entidade("11.222.333/0001-81", "Posto Exemplo Ltda")
                });
                faturamento.T003_Titulos.Add(titulo);
            }

            var anexos = new BoletoAdmin().GeraAnexosPDF(faturamento.T003_Titulos.First(), Cadastro.Empresa());

            // Distinct drops repeated paths and Count(File.Exists) skips missing ones, so 2 means
            // two different PDFs were written.
            Assert.Equal(2, anexos.Distinct().Count(File.Exists));
        }

        [Theory]
        // Convênio of 7 digits: campo livre = 000000 + nosso número (17) + carteira; factor 1000 again from 22/02/2025.
        [InlineData("2025-02-22", "1234567", "42", 150.00,
            "00193100000000150000000001234567000000004217", "00190.00009 01234.567004 00000.042176 3 10000000015000")]
        // Convênio of 6 digits: nosso número 11 digits with its modulo-11 digit, agência and conta in the campo livre.
        [InlineData("2024-05-31", "123456", "7", 1234.56,
            "00191973300001234561234560000712340006789017", "00191.23454 60000.712343 00067.890178 1 97330000123456")]
        public void Bar_code_and_linha_digitavel_follow_the_FEBRABAN_rule(string vencimento, string convenio, string nossoNumero, double valor,
            string codigoBarras, string linhaDigitavel)
        {
            // The beneficiary must be set and FormataBeneficiario called before the Boleto is
            // built from the bank.
            var banco = Banco.Instancia(Bancos.BancoDoBrasil);
            banco.Beneficiario = new Beneficiario
            {
                Codigo = convenio,
                ContaBancaria = new ContaBancaria { Agencia = "1234", DigitoAgencia = "5", Conta = "67890", DigitoConta = "1", CarteiraPadrao = "17" }
            };
            banco.FormataBeneficiario();
            // The value arrives as double because decimal cannot be an attribute argument. The
            // cast restores 150.00 and 1234.56 exactly.
            var boleto = new Boleto(banco)
            {
                DataVencimento = DateTime.Parse(vencimento), ValorTitulo = (decimal)valor, NossoNumero = nossoNumero,
                Pagador = new Pagador { CPFCNPJ = "11222333000181" }
            };

            // The codes are read only after ValidarDados has run.
            boleto.ValidarDados();

            // The 44 digits are bank 001, currency 9, check digit, 4-digit due factor, 10-digit
            // value (0000015000 is 150.00), then 25 digits of campo livre.
            Assert.Equal(codigoBarras, boleto.CodigoBarra.CodigoDeBarras);
            Assert.Equal(linhaDigitavel, boleto.CodigoBarra.LinhaDigitavel);
        }
    }
}
