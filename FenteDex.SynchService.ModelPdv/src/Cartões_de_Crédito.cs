/*
 * Maps "Cartões de Crédito", whose name has an accent and a space. Each row carries account plan
 * references, card kind flags, optional wallet operator and integrator codes, and a collection of
 * R011_Cartao_TEF rows.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Cartões de Crédito")]
    public partial class Cartões_de_Crédito
    {
        /// <summary>
        /// Identity: the database assigns Código when the row is inserted.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public string Descrição { get; set; }
        public string IDFornecedor { get; set; }
        public string Conta_Corrente { get; set; }
        public string Plano_Conta { get; set; }
        public string Plano_Conta_Juros { get; set; }
        public string Rede { get; set; }
        /// <summary>
        /// These flags are required bools, so every row has an explicit true or false.
        /// </summary>
        public bool Desativado { get; set; }
        public bool IsCartaoDeDebito { get; set; }
        public bool IsFrota { get; set; }
        public bool IsPix { get; set; }
        public bool IsCarteiraDigital { get; set; }
        /// <summary>
        /// Nullable ints, so a row can have no wallet operator or integrator.
        /// </summary>
        public int? OperadoraDigital { get; set; }
        public int? Integradora { get; set; }
        public string S051_ID { get; set; }
        public string S019_Id { get; set; }
        /// <summary>
        /// Virtual, so EF can lazy-load the related rows when proxies are enabled.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<R011_Cartao_TEF> R011_Cartao_TEF { get; set; }
    }
}
