/*
 * Entity Framework mapping for table L001_SangriaSuprimento_MovimentacoesDeCaixa. Each row is one
 * cash movement keyed by L001_ID. It records a nullable amount, a type string, the user, the
 * machine and the time, and carries SynchExport_Stamp and Synch_ID for the synch service.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("L001_SangriaSuprimento_MovimentacoesDeCaixa")]
    public partial class L001_SangriaSuprimento_MovimentacoesDeCaixa
    {
        public DateTime? SynchExport_Stamp { get; set; }
        /// <summary>
        /// This is a single int key with no DatabaseGenerated attribute, so EF6 conventions treat
        /// it as a store-generated identity.
        /// </summary>
        [Key] public int L001_ID { get; set; }
        public int? IDCaixa { get; set; }
        public int? IDFuncionario { get; set; }
        public string L001_ComputerName { get; set; }
        public DateTime? L001_DataHoraMovimento { get; set; }
        public string L001_IP { get; set; }
        public bool? L001_IsComSenha { get; set; }
        public bool? L001_IsLancamentoInterno { get; set; }
        public string L001_OBS { get; set; }
        public string L001_Tipo { get; set; }
        public string L001_Usuario { get; set; }
        public decimal? L001_Valor { get; set; }
        public Guid Synch_ID { get; set; }
    }
}
