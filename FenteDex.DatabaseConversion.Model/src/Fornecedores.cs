/*
 * Supplier row with no navigation properties, mapped to a table named Fornecedores and keyed by
 * the string Código.
 */
using System;

namespace FenteDex.DatabaseConversion.Model
{
    public class Fornecedores
    {
        /// <summary>
        /// String key with no generated value, so it must be set before the row is saved.
        /// </summary>
        public string Código { get; set; }
        public string Área { get; set; }
        public string Bairro { get; set; }
        public string CEP { get; set; }
        public string CGC { get; set; }
        public string Cidade { get; set; }
        public string Contato { get; set; }
        public string CPF { get; set; }
        public Nullable<System.DateTime> Data_Cadastro { get; set; }
        public Nullable<System.DateTime> Data_Último_Movimento { get; set; }
        public string EMail { get; set; }
        public string Endereço { get; set; }
        public string FAX { get; set; }
        public string HP { get; set; }
        public string IE { get; set; }
        public string Nome { get; set; }
        public string OBS { get; set; }
        public string Plano_Conta { get; set; }
        public string RG { get; set; }
        /// <summary>
        /// Nullable decimal, so null and 0 are stored as different values.
        /// </summary>
        public Nullable<decimal> Saldo { get; set; }
        public string Telefone1 { get; set; }
        public string Telefone2 { get; set; }
        public string Telefone3 { get; set; }
        public string UF { get; set; }
        public Nullable<decimal> Valor_Último_Movimento { get; set; }
        /// <summary>
        /// Nullable, so a supplier may be marked neither active nor inactive, and code reading it
        /// has to handle null itself.
        /// </summary>
        public Nullable<bool> Desativado { get; set; }
        public string NomeFantasia { get; set; }
        public string CaixaPostal { get; set; }
        public string OutrasFormasDeContato { get; set; }
        public string Complemento { get; set; }
        public string Numero { get; set; }
        /// <summary>
        /// These three flags are plain bools, so their columns must not hold null, and an unset
        /// object writes false.
        /// </summary>
        public bool IsInscritoNoSIMPLESNACIONAL { get; set; }
        public bool IsFornecedorDeServicos { get; set; }
        public bool IsPermitirNFEntrada { get; set; }

    }

}
