/*
 * Maps one group row with its description, three chart-of-accounts codes and a turn setting, keyed
 * by a database-generated Código.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Grupos")]
    public partial class Grupos
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public string Descrição { get; set; }
        public string Plano_Conta_Custo { get; set; }
        public string Plano_Conta_Estoque { get; set; }
        public string Plano_Conta_Venda { get; set; }
        public string MultiCaixa_Turnos { get; set; }
        /// <summary>
        /// Ignored under DBModel, which drops the column named by OtherStampColumn.
        /// </summary>
        public DateTime? SynchPS_Stamp { get; set; }
    }
}
