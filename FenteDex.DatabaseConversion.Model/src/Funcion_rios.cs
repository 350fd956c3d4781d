/*
 * Employee row keyed by the string Código in DBEntities, with one optional link: Cargo holds the
 * int key of a Cargos row and Cargos is its navigation property, tied together in OnModelCreating.
 */
using System;

namespace FenteDex.DatabaseConversion.Model
{
    public class Funcionários
    {
        /// <summary>
        /// String key with no generated value, so it is set before the row is saved.
        /// </summary>
        public string Código { get; set; }
        public string Bairro { get; set; }
        public string CEP { get; set; }
        public string Cidade { get; set; }
        /// <summary>
        /// A plain string with no relationship declared, so nothing in the model ties it to a
        /// Clientes row.
        /// </summary>
        public string Cliente { get; set; }
        /// <summary>
        /// Nullable double, unlike the decimal Salário, so a stored commission is binary floating
        /// point.
        /// </summary>
        public Nullable<double> Comissão { get; set; }
        public string CPF { get; set; }
        public Nullable<System.DateTime> Data_Cadastro { get; set; }
        public Nullable<System.DateTime> Data_Nascimento { get; set; }
        public Nullable<System.DateTime> Data_Última_Venda { get; set; }
        public string EMail { get; set; }
        public string Endereço { get; set; }
        public string Nome { get; set; }
        public string Plano_Conta { get; set; }
        public string OBS { get; set; }
        public string RG { get; set; }
        public Nullable<decimal> Salário { get; set; }
        public string Telefone1 { get; set; }
        public string UF { get; set; }
        public Nullable<decimal> Valor_Última_Venda { get; set; }
        public string Senha { get; set; }
        /// <summary>
        /// Nullable to match the optional link: null means no role, and a non-null value must equal
        /// the Código of an existing Cargos row when the row is saved.
        /// </summary>
        public Nullable<int> Cargo { get; set; }
        public Nullable<bool> Desativado { get; set; }
        public string CaixaPostal { get; set; }
        public string OutrasFormasDeContato { get; set; }
        public string Complemento { get; set; }
        public string Numero { get; set; }
        public string HP { get; set; }
        public string Telefone2 { get; set; }
        public string Celular1 { get; set; }
        public string Celular2 { get; set; }
        public string Referencia_Comercial_Nome { get; set; }
        public string Referencia_Comercial_Contato { get; set; }
        public string Referencia_Comercial_Telefone { get; set; }
        public string Referencia_Pessoal_Nome { get; set; }
        public string Referencia_Pessoal_Telefone { get; set; }
        public string Referencia_Profissional_Nome { get; set; }
        public string Referencia_Profissional_Contato { get; set; }
        public string Referencia_Profissional_Telefone { get; set; }
        public string Referencia_Profissional_UF { get; set; }
        public string Referencia_Profissional_Municipio { get; set; }
        public string IDIdentFID { get; set; }
    
        /// <summary>
        /// Virtual so Entity Framework can fill it lazily through a proxy when it is first read.
        /// </summary>
        public virtual Cargos Cargos { get; set; }
    }
}
