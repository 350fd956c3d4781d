/*
 * Maps one wide row of 65 columns, numbered by Column Order 0 to 64 in declaration order with no
 * gaps or repeats. Orders 0 to 21 carry TypeName "C" and orders 22 to 64 carry TypeName "TS", so
 * the split falls between Bloqueado and Bloqueio_Automatico. The bool, int, decimal and DateTime
 * columns can't hold null, so unset ones read as false, 0 or DateTime.MinValue. Only attributes
 * are declared; no member computes or checks a value.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    public class Table_Cliente
    {
        /* CLIENTES */
        [Column(Order = 0, TypeName = "C")]
        public string ID { get; set; }

        [Column(Order = 1, TypeName = "C")]
        public string Nome { get; set; }

        [Column(Order = 2, TypeName = "C")]
        public string CGC_CPF { get; set; }

        [Column(Order = 3, TypeName = "C")]
        public string RG { get; set; }

        [Column(Order = 4, TypeName = "C")]
        public string IE { get; set; }

        /// <summary>
        /// The End_ columns, orders 5 to 11, are all strings, End_Numero and End_CEP included, so
        /// nothing here parses or checks them as numbers.
        /// </summary>
        [Column(Order = 5, TypeName = "C")]
        public string End_Logradouro { get; set; }

        [Column(Order = 6, TypeName = "C")]
        public string End_Bairro { get; set; }

        [Column(Order = 7, TypeName = "C")]
        public string End_Numero { get; set; }

        [Column(Order = 8, TypeName = "C")]
        public string End_Complemento { get; set; }

        [Column(Order = 9, TypeName = "C")]
        public string End_Cidade { get; set; }

        [Column(Order = 10, TypeName = "C")]
        public string End_UF { get; set; }

        [Column(Order = 11, TypeName = "C")]
        public string End_CEP { get; set; }

        [Column(Order = 12, TypeName = "C")]
        public string Codigo_Parceiro { get; set; }

        [Column(Order = 13, TypeName = "C")]
        public string Descricao_Parceiro { get; set; }

        /// <summary>
        /// DtCadastro is a non-nullable DateTime; a row built without it carries DateTime.MinValue.
        /// </summary>
        [Column(Order = 14, TypeName = "C")]
        public System.DateTime DtCadastro { get; set; }

        [Column(Order = 15, TypeName = "C")]
        public bool IsAtivo { get; set; }

        /// <summary>
        /// Limite is a decimal that defaults to 0, so an unset limit and a limit of zero look the
        /// same.
        /// </summary>
        [Column(Order = 16, TypeName = "C")]
        public decimal Limite { get; set; }

        /// <summary>
        /// Telefone1 to Telefone3 take orders 17 to 19, and Email follows at 20.
        /// </summary>
        [Column(Order = 17, TypeName = "C")]
        public string Telefone1 { get; set; }

        [Column(Order = 18, TypeName = "C")]
        public string Telefone2 { get; set; }

        [Column(Order = 19, TypeName = "C")]
        public string Telefone3 { get; set; }

        [Column(Order = 20, TypeName = "C")]
        public string Email { get; set; }


        /// <summary>
        /// Bloqueado, Order 21, is the last "C" column. Inserting a column anywhere above
        /// CaixaPostal shifts every later Order number, while a column appended after CaixaPostal
        /// simply takes Order 65.
        /// </summary>
        [Column(Order = 21, TypeName = "C")]
        public bool Bloqueado { get; set; }

        /// <summary>
        /// Bloqueio_Automatico opens the "TS" run at Order 22.
        /// </summary>
        [Column(Order = 22, TypeName = "TS")]
        public bool Bloqueio_Automatico { get; set; }

        [Column(Order = 23, TypeName = "TS")]
        public int Carencia { get; set; }

        [Column(Order = 24, TypeName = "TS")]
        public bool Cheque { get; set; }

        /// <summary>
        /// Data_Bloqueio and Data_Nascimento are non-nullable DateTime, so an absent date reads as
        /// DateTime.MinValue.
        /// </summary>
        [Column(Order = 25, TypeName = "TS")]
        public System.DateTime Data_Bloqueio { get; set; }

        [Column(Order = 26, TypeName = "TS")]
        public System.DateTime Data_Nascimento { get; set; }

        [Column(Order = 27, TypeName = "TS")]
        public string EstadoCivil { get; set; }

        [Column(Order = 28, TypeName = "TS")]
        public string Fax { get; set; }

        [Column(Order = 29, TypeName = "TS")]
        public string Nacionalidade { get; set; }

        [Column(Order = 30, TypeName = "TS")]
        public string Naturalidade { get; set; }

        [Column(Order = 31, TypeName = "TS")]
        public string NomeMae { get; set; }

        [Column(Order = 32, TypeName = "TS")]
        public string NomePai { get; set; }

        [Column(Order = 33, TypeName = "TS")]
        public int Prazo { get; set; }

        [Column(Order = 34, TypeName = "TS")]
        public decimal Renda_Mensal { get; set; }

        [Column(Order = 35, TypeName = "TS")]
        public bool Requisicao { get; set; }

        /// <summary>
        /// Ref_Finan_ columns take orders 36 to 41 and the Ref_Pessoal_ columns take orders 42 to
        /// 45, all strings.
        /// </summary>
        [Column(Order = 36, TypeName = "TS")]
        public string Ref_Finan_Agencia { get; set; }

        [Column(Order = 37, TypeName = "TS")]
        public string Ref_Finan_Banco { get; set; }

        [Column(Order = 38, TypeName = "TS")]
        public string Ref_Finan_Conta_Corrente { get; set; }

        [Column(Order = 39, TypeName = "TS")]
        public string Ref_Finan_Telefone { get; set; }

        [Column(Order = 40, TypeName = "TS")]
        public string Ref_Finan_Telefone2 { get; set; }

        [Column(Order = 41, TypeName = "TS")]
        public string Ref_Finan_Telefone3 { get; set; }

        [Column(Order = 42, TypeName = "TS")]
        public string Ref_Pessoal_Nome { get; set; }

        [Column(Order = 43, TypeName = "TS")]
        public string Ref_Pessoal_Telefone { get; set; }

        [Column(Order = 44, TypeName = "TS")]
        public string Ref_Pessoal_Nome2 { get; set; }

        [Column(Order = 45, TypeName = "TS")]
        public string Ref_Pessoal_Telefone2 { get; set; }

        [Column(Order = 46, TypeName = "TS")]
        public decimal Saldo { get; set; }

        [Column(Order = 47, TypeName = "TS")]
        public bool Vale_Cliente { get; set; }

        [Column(Order = 48, TypeName = "TS")]
        public bool Vale_Frete { get; set; }

        [Column(Order = 49, TypeName = "TS")]
        public decimal Valor_Ultimo_Movimento { get; set; }

        [Column(Order = 50, TypeName = "TS")]
        public decimal Valor_Ultimo_Pagto { get; set; }

        /// <summary>
        /// The five Vecto_ columns, orders 51 to 55, are ints, so a day that was never set reads as
        /// 0.
        /// </summary>
        [Column(Order = 51, TypeName = "TS")]
        public int Vecto_Ate_Dia { get; set; }

        [Column(Order = 52, TypeName = "TS")]
        public int Vecto_Ate_Dia2 { get; set; }

        [Column(Order = 53, TypeName = "TS")]
        public int Vecto_Dia { get; set; }

        [Column(Order = 54, TypeName = "TS")]
        public int Vecto_Dia2 { get; set; }

        [Column(Order = 55, TypeName = "TS")]
        public int Vecto_Todo_Dia { get; set; }

        [Column(Order = 56, TypeName = "TS")]
        public string OBS { get; set; }


        [Column(Order = 57, TypeName = "TS")]
        public bool ClienteEspecial { get; set; }

        /// <summary>
        /// The Juros_ columns take orders 58 to 63. Nothing here ties Juros_TaxaPersonalizada to
        /// Juros_IsUtilizarTaxaPersonalizada; both are stored exactly as set.
        /// </summary>
        [Column(Order = 58, TypeName = "TS")]
        public bool Juros_IsPermitirCobranca { get; set; }

        [Column(Order = 59, TypeName = "TS")]
        public bool Juros_IsUtilizarTaxaPersonalizada { get; set; }

        [Column(Order = 60, TypeName = "TS")]
        public decimal Juros_TaxaPersonalizada { get; set; }

        [Column(Order = 61, TypeName = "TS")]
        public bool Juros_IsJuroComposto { get; set; }

        [Column(Order = 62, TypeName = "TS")]
        public int Juros_DiasDeCarencia { get; set; }

        [Column(Order = 63, TypeName = "TS")]
        public bool Juros_IsCobrarAPartirDoVectoDoDocumento { get; set; }

        /// <summary>
        /// CaixaPostal closes the row at Order 64.
        /// </summary>
        [Column(Order = 64, TypeName = "TS")]
        public string CaixaPostal { get; set; }
    }
}
