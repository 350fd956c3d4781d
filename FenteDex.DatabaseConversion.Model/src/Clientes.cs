/*
 * Customer row with no navigation properties, mapped by DBEntities to a table named Clientes and
 * keyed by the string Código. The Nullable fields accept a database null. The plain bool, int and
 * double interest and billing fields do not, so a null in those columns fails when a row is
 * loaded, and a new object writes false or 0 for them when they are left unset.
 */
using System;

namespace FenteDex.DatabaseConversion.Model
{
    public class Clientes
    {
        /// <summary>
        /// Primary key set in DBEntities; no value is generated for a string key, so it must be set
        /// before the row is saved.
        /// </summary>
        public string Código { get; set; }
        public string Área { get; set; }
        public string Bairro { get; set; }
        public Nullable<bool> Bloqueado { get; set; }
        public Nullable<bool> Bloqueio_Automático { get; set; }
        /// <summary>
        /// Nullable short, so a stored value lies between -32768 and 32767, and null means no
        /// value.
        /// </summary>
        public Nullable<short> Carência { get; set; }
        public string CEP { get; set; }
        public string CGC { get; set; }
        public Nullable<bool> Cheque { get; set; }
        public string Cidade { get; set; }
        public string Contato { get; set; }
        public string CPF { get; set; }
        public Nullable<System.DateTime> Data_Bloqueio { get; set; }
        public Nullable<System.DateTime> Data_Cadastro { get; set; }
        public Nullable<System.DateTime> Data_Nascimento { get; set; }
        public Nullable<System.DateTime> Data_Último_Movimento { get; set; }
        public Nullable<System.DateTime> Data_Último_Pagto { get; set; }
        public string EMail { get; set; }
        public string Endereço { get; set; }
        public string Estado_Civil { get; set; }
        public string FAX { get; set; }
        public string HP { get; set; }
        public string IE { get; set; }
        /// <summary>
        /// Limite, Saldo and the movement and payment amounts are nullable decimals, so they keep
        /// exact cents, and null stays distinct from 0.
        /// </summary>
        public Nullable<decimal> Limite { get; set; }
        public string Nacionalidade { get; set; }
        public string Naturalidade { get; set; }
        public string Nome { get; set; }
        public string Nome_Mãe { get; set; }
        public string Nome_Pai { get; set; }
        public string Prazo { get; set; }
        public Nullable<decimal> Renda_Mensal { get; set; }
        public Nullable<bool> Requisição { get; set; }
        public string RG { get; set; }
        public string Referência_Financeira_Agência { get; set; }
        public string Referência_Financeira_Banco { get; set; }
        public string Referência_Financeira_Conta_Corrente { get; set; }
        public string Referência_Financeira_Estabelecimento1 { get; set; }
        public string Referência_Financeira_Estabelecimento2 { get; set; }
        public string Referência_Financeira_Telefone1 { get; set; }
        public string Referência_Financeira_Telefone2 { get; set; }
        public string Referência_Financeira_Telefone3 { get; set; }
        public string Referência_Financeira_Telefone4 { get; set; }
        public string Referência_Financeira_Telefone5 { get; set; }
        public string Referência_Pessoal_Nome1 { get; set; }
        public string Referência_Pessoal_Nome2 { get; set; }
        public string Referência_Pessoal_Telefone1 { get; set; }
        public string Referência_Pessoal_Telefone2 { get; set; }
        public string Referência_Pessoal_Telefone3 { get; set; }
        public string Referência_Pessoal_Telefone4 { get; set; }
        public Nullable<decimal> Saldo { get; set; }
        public string Telefone1 { get; set; }
        public string Telefone2 { get; set; }
        public string Telefone3 { get; set; }
        public string UF { get; set; }
        public Nullable<bool> Vale_Cliente { get; set; }
        public Nullable<bool> Vale_Frete { get; set; }
        public Nullable<decimal> Valor_Último_Movimento { get; set; }
        public Nullable<decimal> Valor_Último_Pagto { get; set; }
        /// <summary>
        /// The Vecto day fields are nullable ints with no range check in this class, so any int,
        /// including 0 or a number above 31, is stored as given.
        /// </summary>
        public Nullable<int> Vecto_Até_Dia1 { get; set; }
        public Nullable<int> Vecto_Até_Dia2 { get; set; }
        public Nullable<int> Vecto_Dia1 { get; set; }
        public Nullable<int> Vecto_Dia2 { get; set; }
        public Nullable<int> Vecto_Todo_Dia { get; set; }
        public Nullable<bool> Vem_Pagar { get; set; }
        public string OBS { get; set; }
        public Nullable<bool> Arquivo_Morto { get; set; }
        public Nullable<bool> ClienteEspecial { get; set; }
        /// <summary>
        /// From here on the fields are non-nullable, so their columns must hold a value in every
        /// row for loading to succeed.
        /// </summary>
        public bool Juros_IsPermitirCobranca { get; set; }
        public bool Juros_IsUtilizarTaxaPersonalizada { get; set; }
        /// <summary>
        /// A double, unlike the decimal money fields above, so the stored rate is a binary
        /// floating-point value.
        /// </summary>
        public double Juros_TaxaPersonalizada { get; set; }
        public bool Juros_IsJuroComposto { get; set; }
        public int Juros_DiasDeCarencia { get; set; }
        public bool Juros_IsCobrarAPartirDoVectoDoDocumento { get; set; }
        public int Faturamento_DiasDePrazo { get; set; }
        /// <summary>
        /// Address and contact strings with no length or format check in this class.
        /// </summary>
        public string CaixaPostal { get; set; }
        public string OutrasFormasDeContato { get; set; }
        public string Complemento { get; set; }
        public string Numero { get; set; }
    }
}
