/*
 * Maps one row of "Códigos da Gestão", the principal that Créditos Recebidos, Contas a Receber and
 * CreditosRecebidos_CC point at through their gestão foreign keys.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("Códigos da Gestão")]
    public partial class Códigos_da_Gestão
    {
        /// <summary>
        /// DBModel configures the relationships to this key with WithMany() and no argument, so
        /// this class holds no collections of the rows that refer to it.
        /// </summary>
        [Key] public int Código { get; set; }
        public string ComputerName { get; set; }
        public int? Código_Pai { get; set; }
        public DateTime? DataHoraMovimento { get; set; }
        public DateTime? DataHoraSistema { get; set; }
        public string Histórico { get; set; }
        public int? IDCaixa { get; set; }
        /// <summary>
        /// These three flags are not nullable, so a null in any of their columns fails
        /// materialization.
        /// </summary>
        public bool IsConsolidado { get; set; }
        public bool IsEstornado { get; set; }
        public bool IsUnmaneged { get; set; }
        public string Observacao { get; set; }
        public string Origem { get; set; }
        public string ResumoOperacao { get; set; }
        public int? S001_ID { get; set; }
        public decimal? ValorOperacao { get; set; }
    }
}
