/*
 * Data model of slips: payee, payer, address, account, bar code result and the slip itself, plus
 * the exception that validation and layouts throw. Strings start empty and nested objects are
 * created up front, so layouts read them without null checks unless a caller assigns null.
 * Boleto.ValidarDados fills defaults, has the bank validate and format, and builds the bar code.
 */
using System;
using System.Collections.Generic;

namespace FenteDex.Framework.BoletoStandard
{
    public class BoletoStandardException : Exception
    {
        public BoletoStandardException(string message) : base(message) { }
    }

    public class Endereco
    {
        public string LogradouroEndereco { get; set; } = "";
        public string LogradouroNumero { get; set; } = "";
        public string Bairro { get; set; } = "";
        public string Cidade { get; set; } = "";
        public string UF { get; set; } = "";
        public string CEP { get; set; } = "";
        /// <summary>
        /// Joins street and number with a comma when a number is present, then cuts to tamanho.
        /// "Rua A" and "10" give "Rua A, 10", and with tamanho 5, "Rua A".
        /// </summary>
        public string FormataLogradouro(int tamanho)
        {
            var s = string.IsNullOrEmpty(LogradouroNumero) ? LogradouroEndereco : $"{LogradouroEndereco}, {LogradouroNumero}";
            return s.Length > tamanho ? s.Substring(0, tamanho) : s;
        }
    }

    public class ContaBancaria
    {
        public string Agencia { get; set; } = "";
        public string DigitoAgencia { get; set; } = "";
        public string Conta { get; set; } = "";
        public string DigitoConta { get; set; } = "";
        public string OperacaoConta { get; set; } = "";
        public string CarteiraPadrao { get; set; } = "";
        public string VariacaoCarteiraPadrao { get; set; } = "";
        public TipoCarteira TipoCarteiraPadrao { get; set; }
        public TipoFormaCadastramento TipoFormaCadastramento { get; set; }
        public TipoImpressaoBoleto TipoImpressaoBoleto { get; set; }
        public TipoDocumento TipoDocumento { get; set; } = TipoDocumento.Pessoa_Juridica;
    }

    public class Beneficiario
    {
        public string CPFCNPJ { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Codigo { get; set; } = "";
        public string CodigoDV { get; set; } = "";
        public string CodigoTransmissao { get; set; } = "";
        public string CodigoFormatado { get; set; } = "";
        public Endereco Endereco { get; set; } = new Endereco();
        public ContaBancaria ContaBancaria { get; set; } = new ContaBancaria();
    }

    public class Pagador
    {
        public string CPFCNPJ { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Observacoes { get; set; } = "";
        public Endereco Endereco { get; set; } = new Endereco();
    }

    public class CodigoBarra
    {
        public string CampoLivre { get; set; } = "";
        /// <summary>The 44 digits printed as the bar code.</summary>
        public string CodigoDeBarras { get; set; } = "";
        public string LinhaDigitavel { get; set; } = "";
    }

    /// <summary>
    /// Banco, when set, overrides the bank passed to ArquivoRemessa for the whole batch.
    /// </summary>
    public class Boletos : List<Boleto>
    {
        public IBanco Banco { get; set; }
    }

    public class Boleto
    {
        /// <summary>
        /// ValidarDados throws without a bank, and the bar code asks this bank for the campo livre.
        /// </summary>
        public Boleto(IBanco banco) { Banco = banco; }
        public IBanco Banco { get; set; }
        public Pagador Pagador { get; set; } = new Pagador();
        public DateTime DataEmissao { get; set; }
        public DateTime DataProcessamento { get; set; }
        public DateTime DataVencimento { get; set; }
        public DateTime DataCredito { get; set; }
        public decimal ValorTitulo { get; set; }
        public decimal ValorPago { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorMulta { get; set; }
        public decimal ValorJuros { get; set; }
        public decimal PercentualMulta { get; set; }
        public decimal PercentualJuros { get; set; }
        public TipoPercentualJuros TipoPercentualJuros { get; set; }
        public DateTime DataMulta { get; set; }
        public DateTime DataJuros { get; set; }
        public string NossoNumero { get; set; } = "";
        public string NossoNumeroDV { get; set; } = "";
        public string NossoNumeroFormatado { get; set; } = "";
        public string NumeroDocumento { get; set; } = "";
        public string NumeroControleParticipante { get; set; } = "";
        public TipoEspecieDocumento EspecieDocumento { get; set; } = TipoEspecieDocumento.DM;
        /// <summary>
        /// Written as a single character in both remittance layouts.
        /// </summary>
        public string Aceite { get; set; } = "N";
        public string ParcelaInformativo { get; set; } = "";
        public string AvisoDebitoAutomaticoContaCorrente { get; set; } = "";
        public string MensagemArquivoRemessa { get; set; } = "";
        public string MensagemInstrucoesCaixa { get; set; } = "";
        public bool ImprimirMensagemInstrucao { get; set; }
        public bool ImprimirValoresAuxiliares { get; set; }
        public int DiasBaixaDevolucao { get; set; }
        public int Distribuicao { get; set; }
        public TipoCarteira TipoCarteira { get; set; }
        /// <summary>
        /// When blank, ValidarDados copies the account's CarteiraPadrao here before the campo livre
        /// is built.
        /// </summary>
        public string Carteira { get; set; } = "";
        public string VariacaoCarteira { get; set; } = "";
        public TipoCodigoProtesto CodigoProtesto { get; set; } = TipoCodigoProtesto.NaoProtestar;
        public int DiasProtesto { get; set; }
        /// <summary>Filled by a return file: the bank's movement code, two digits ("02" registered, "06" paid).</summary>
        public string CodigoMovimentoRetorno { get; set; } = "";
        /// <summary>
        /// Filled by CodigoBarras.Monta; getter-only, so the same instance stays attached to the
        /// slip.
        /// </summary>
        public CodigoBarra CodigoBarra { get; } = new CodigoBarra();

        /// <summary>
        /// Checks the slip and fills the formatted nosso número, the bar code and the linha digitável;
        /// throws BoletoStandardException on missing data.
        /// </summary>
        public void ValidarDados()
        {
            if (Banco == null) throw new BoletoStandardException("Boleto sem banco.");
            // Defaults come first so the bank's checks and the campo livre see a carteira and
            // variação.
            if (string.IsNullOrEmpty(Carteira)) Carteira = Banco.Beneficiario.ContaBancaria.CarteiraPadrao;
            if (string.IsNullOrEmpty(VariacaoCarteira)) VariacaoCarteira = Banco.Beneficiario.ContaBancaria.VariacaoCarteiraPadrao;
            if (ValorTitulo <= 0) throw new BoletoStandardException("Valor do título inválido.");
            // The default value is that of a date never assigned.
            if (DataVencimento == default) throw new BoletoStandardException("Data de vencimento não informada.");
            if (string.IsNullOrEmpty(Pagador?.CPFCNPJ)) throw new BoletoStandardException("CPF/CNPJ do pagador não informado.");
            // Order matters: the bank validates, then rewrites NossoNumero, and only then can
            // Monta build the campo livre from the formatted value.
            Banco.ValidaBoleto(this);
            Banco.FormataNossoNumero(this);
            CodigoBarras.Monta(this);
        }
    }
}
