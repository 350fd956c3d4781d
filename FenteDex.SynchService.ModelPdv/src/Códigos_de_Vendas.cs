/*
 * Maps one row of "Códigos de Vendas", the sale that T001, T011 and T012 rows refer to through
 * their optional IDVenda foreign key.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Códigos de Vendas")]
    public partial class Códigos_de_Vendas
    {
        /// <summary>
        /// Identity key: inserts leave it to the database, and EF reads the generated value back.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public DateTime? Data { get; set; }
        public string IDFuncionario { get; set; }
        public int? IDECF { get; set; }
        public int? IDCaixa { get; set; }
        public int? C013_ID { get; set; }
        public string Caixa { get; set; }
        public DateTime? Data_Abertura { get; set; }
        public DateTime? Data_Fechamento { get; set; }
    }
}
