/*
 * Maps one row of the "Movimentações em Vendas - Automação" table for Entity Framework, keyed by a
 * database-assigned Código. Quantity and encerrante readings are double?, prices and totals are
 * decimal, and ids are strings or int?. Synch stamps and a Bombas navigation complete the row.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Movimentações em Vendas - Automação")]
    public partial class Movimentações_em_Vendas___Automação
    {
        /// <summary>
        /// Identity key: the database assigns it on insert, and Entity Framework reads it back
        /// after SaveChanges.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        /// <summary>
        /// Qtde is double? while ValorPorLitro is decimal, so a product such as Qtde *
        /// ValorPorLitro needs (decimal)Qtde.Value first.
        /// </summary>
        public double? Qtde { get; set; }
        public DateTime? Data_Movimento { get; set; }
        public DateTime? Hora_Movimento { get; set; }
        public bool? Venda { get; set; }
        public int? ECF { get; set; }
        public string Bomba { get; set; }
        public bool? IsBuffer { get; set; }
        public double? Encerrante { get; set; }
        public decimal ValorPorLitro { get; set; }
        public decimal ValorTotalDaVenda { get; set; }
        public string IDIdentFID { get; set; }
        public bool IsPrestadoConta { get; set; }
        public bool IsUtilizado { get; set; }
        public string TipoDeUso { get; set; }
        public int? IDVenda { get; set; }
        public string IDFuncionario { get; set; }
        public string IDCliente { get; set; }
        public string IDBomba { get; set; }
        public string IDTanque { get; set; }
        public double? EncerranteInicial { get; set; }
        public int? IDECF { get; set; }
        public int? COO { get; set; }
        public string StringAbastecimento { get; set; }
        public decimal ValorCusto { get; set; }
        public bool? IsPDVChecked { get; set; }
        public decimal? ValorPorLitroOriginal { get; set; }
        public string IDIdentFID_Cliente { get; set; }
        public string IDCaixeiro { get; set; }
        public DateTime? SynchPS_Stamp { get; set; }
        public Guid Synch_ID { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        /// <summary>
        /// A virtual navigation, so Entity Framework can fill it through a lazy-loading proxy when
        /// the context allows it. No attribute here names which column it follows as its foreign
        /// key.
        /// </summary>
        public virtual Bombas Bombas { get; set; }
    }
}
