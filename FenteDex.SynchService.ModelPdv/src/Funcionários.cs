/*
 * Maps one employee row keyed on the string Código. It carries personal, address, reference and
 * identification-card fields, a password string, a Cargo number and synch identifiers.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Funcionários")]
    public partial class Funcionários
    {
        /// <summary>
        /// A string key with no generation, so every insert must supply it.
        /// </summary>
        [Key] public string Código { get; set; }
        public string Bairro { get; set; }
        public string CEP { get; set; }
        public string Cidade { get; set; }
        public string Cliente { get; set; }
        public string CPF { get; set; }
        public DateTime? Data_Cadastro { get; set; }
        public DateTime? Data_Nascimento { get; set; }
        public DateTime? Data_Última_Venda { get; set; }
        public string EMail { get; set; }
        public string Endereço { get; set; }
        public string Nome { get; set; }
        public string Plano_Conta { get; set; }
        public string OBS { get; set; }
        public string RG { get; set; }
        public decimal? Salário { get; set; }
        public string Telefone1 { get; set; }
        public string UF { get; set; }
        public decimal? Valor_Última_Venda { get; set; }
        public string Senha { get; set; }
        /// <summary>
        /// Under DBModel this is a plain nullable int column. The Cargos navigation below is
        /// ignored, so no relationship is built on this value.
        /// </summary>
        public int? Cargo { get; set; }
        public bool? Desativado { get; set; }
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
        public string Cofre_IdUsuarioCofre { get; set; }
        /// <summary>
        /// This column is not nullable, so a null in it fails materialization.
        /// </summary>
        public bool IsSistema { get; set; }
        public string IDIdentFID_1 { get; set; }
        public string IDIdentFID_2 { get; set; }
        /// <summary>
        /// Ignored under DBModel because it matches OtherStampColumn. Synch_ID below stays mapped
        /// and, as a non-nullable Guid, must hold a value in every row.
        /// </summary>
        public DateTime? SynchPS_Stamp { get; set; }
        public Guid Synch_ID { get; set; }
        /// <summary>
        /// Virtual, of a type in this namespace and absent from MappedNavigations, so DBModel drops
        /// it from the model. It stays null on entities this context loads.
        /// </summary>
        public virtual Cargos Cargos { get; set; }
    }
}
