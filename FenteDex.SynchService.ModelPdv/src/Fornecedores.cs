/*
 * Maps one supplier row keyed on the string Código. It carries contact, address, tax registration
 * and balance fields, plus a database-generated ID that is not the key.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Fornecedores")]
    public partial class Fornecedores
    {
        /// <summary>
        /// The key is a string, so EF generates nothing for it. Every insert must supply a Código,
        /// and two suppliers cannot share one.
        /// </summary>
        [Key] public string Código { get; set; }
        public string Área { get; set; }
        public string Bairro { get; set; }
        public string CEP { get; set; }
        public string CGC { get; set; }
        public string Cidade { get; set; }
        public string Contato { get; set; }
        public string CPF { get; set; }
        public DateTime? Data_Cadastro { get; set; }
        public DateTime? Data_Último_Movimento { get; set; }
        public string EMail { get; set; }
        public string Endereço { get; set; }
        public string FAX { get; set; }
        public string HP { get; set; }
        public string IE { get; set; }
        public string Nome { get; set; }
        public string OBS { get; set; }
        public string Plano_Conta { get; set; }
        public string RG { get; set; }
        public decimal? Saldo { get; set; }
        public string Telefone1 { get; set; }
        public string Telefone2 { get; set; }
        public string Telefone3 { get; set; }
        public string UF { get; set; }
        public decimal? Valor_Último_Movimento { get; set; }
        public bool? Desativado { get; set; }
        public string NomeFantasia { get; set; }
        public string CaixaPostal { get; set; }
        public string OutrasFormasDeContato { get; set; }
        public string Complemento { get; set; }
        public string Numero { get; set; }
        /// <summary>
        /// These three flags are not nullable, so a null in any of their columns fails
        /// materialization.
        /// </summary>
        public bool IsInscritoNoSIMPLESNACIONAL { get; set; }
        public bool IsFornecedorDeServicos { get; set; }
        public bool IsPermitirNFEntrada { get; set; }
        public string Plano_Conta_Servico { get; set; }
        /// <summary>
        /// Marked Identity although it is not the key: EF leaves ID out of inserts and reads the
        /// database value back after an insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int ID { get; set; }
    }
}
