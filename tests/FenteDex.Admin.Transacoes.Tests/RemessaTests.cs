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
            var pasta = Path.Combine(Path.GetTempPath(), "boletos-" + Guid.NewGuid().ToString("N"));
            var settings = (SettingsBase)typeof(BoletoAdmin).Assembly.GetType("FenteDex.Admin.Transacoes.Properties.Settings")
                .GetProperty("Default").GetValue(null);
            settings["Pasta_Boletos"] = pasta;
            return pasta;
        }

        static string Campo(string linha, int de, int ate) => linha.Substring(de - 1, ate - de + 1);

        [Fact]
        public void Remittance_for_Banco_do_Brasil_numbers_the_title_and_writes_CNAB240_records_at_their_positions()
        {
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

            new BoletoAdmin().GeraTitulos(new List<T003_Titulos> { titulo }, conta, Cadastro.Empresa(), anexos);

            Assert.Equal(1, conta.C035_UltimoNumeroRemessa);
            Assert.Equal(42, conta.C035_UltimoNumeroBoleto);
            Assert.Equal("42", titulo.T003_NossoNumero);
            Assert.Equal("1", titulo.T003_NumeroRemessa);
            Assert.StartsWith("001_1_CBR", Path.GetFileName(anexos.Single()));

            var linhas = File.ReadAllLines(anexos.Single());
            Assert.Equal(7, linhas.Length);
            Assert.All(linhas, l => Assert.Equal(240, l.Length));
            Assert.Equal(new[] { "0", "1", "3", "3", "3", "5", "9" }, linhas.Select(l => Campo(l, 8, 8)));

            var header = linhas[0];
            Assert.Equal("001", Campo(header, 1, 3));
            Assert.Equal("200000000000191", Campo(header, 18, 32));
            Assert.Equal("00123456700141701", Campo(header, 33, 49));
            Assert.Equal("0123456000000067890" + "1", Campo(header, 53, 72).Substring(0, 19) + Campo(header, 71, 71));
            Assert.Equal("1", Campo(header, 143, 143));
            Assert.Equal("000001", Campo(header, 158, 163));

            var p = linhas[2];
            Assert.Equal("P", Campo(p, 14, 14));
            Assert.Equal("12345670000000042   ", Campo(p, 38, 57));
            Assert.Equal("42".PadRight(15), Campo(p, 63, 77));
            Assert.Equal("10122026", Campo(p, 78, 85));
            Assert.Equal("000000000015000", Campo(p, 86, 100));
            Assert.Equal("02N20112026", Campo(p, 107, 117));
            // 1% interest on 150.00 converted to a value: code 1, from the due date, 1.50.
            Assert.Equal("110122026000000000000150", Campo(p, 118, 141));

            var q = linhas[3];
            Assert.Equal("Q", Campo(q, 14, 14));
            Assert.Equal("2011222333000181", Campo(q, 18, 33));
            Assert.Equal("POSTO EXEMPLO LTDA", Campo(q, 34, 73).TrimEnd());
            Assert.Equal("74000100GOIANIA        GO", Campo(q, 129, 153));

            // 2% fine on 150.00 converted to a value: code 1, 3.00.
            Assert.Equal("110122026000000000000300", Campo(linhas[4], 66, 89));

            Assert.Equal("000005000001" + "00000000000015000", Campo(linhas[5], 18, 46));
            Assert.Equal("000001000007", Campo(linhas[6], 18, 29));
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
            var banco = Banco.Instancia(Bancos.BancoDoBrasil);
            banco.Beneficiario = new Beneficiario
            {
                Codigo = convenio,
                ContaBancaria = new ContaBancaria { Agencia = "1234", DigitoAgencia = "5", Conta = "67890", DigitoConta = "1", CarteiraPadrao = "17" }
            };
            banco.FormataBeneficiario();
            var boleto = new Boleto(banco)
            {
                DataVencimento = DateTime.Parse(vencimento), ValorTitulo = (decimal)valor, NossoNumero = nossoNumero,
                Pagador = new Pagador { CPFCNPJ = "11222333000181" }
            };

            boleto.ValidarDados();

            Assert.Equal(codigoBarras, boleto.CodigoBarra.CodigoDeBarras);
            Assert.Equal(linhaDigitavel, boleto.CodigoBarra.LinhaDigitavel);
        }
    }
}
