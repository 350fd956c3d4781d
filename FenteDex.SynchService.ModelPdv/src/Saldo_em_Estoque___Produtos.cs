/*
 * Maps one row of the "Saldo em Estoque - Produtos" table for Entity Framework. Each row holds a
 * dated product balance with double? quantities and cost, a decimal? sale value, a stamp and a
 * Synch_ID.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Saldo em Estoque - Produtos")]
    public partial class Saldo_em_Estoque___Produtos
    {
        /// <summary>
        /// Identity key: the database assigns it on insert.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Codigo { get; set; }
        public DateTime? Data { get; set; }
        public string Produto { get; set; }
        public double? Qtde_Atual { get; set; }
        public double? Valor_Custo { get; set; }
        public decimal? Valor_Venda { get; set; }
        public double? Qtde_Almoxarifado { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        /// <summary>
        /// A non-nullable Guid with no generation option, so Entity Framework sends the property's
        /// value as it stands.
        /// </summary>
        public Guid Synch_ID { get; set; }
    }
}
