/*
 * Entity for a T005_ID row under an IDECF, holding optional COO, GNF, GRG and CDC numbers, a
 * required movement timestamp, optional T005_DataHoraFinalEmissao and T005_DataECF times, and a
 * link to one Impressoras_Fiscais.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    
    public partial class T005_DocumentosEmitidosNoECF
    {
        public int IDECF { get; set; }
        public int T005_ID { get; set; }
        public Nullable<int> T005_COO { get; set; }
        public Nullable<System.DateTime> T005_DataHoraFinalEmissao { get; set; }
        /// <summary>
        /// This is the only non-nullable date in the class, so every row must carry it.
        /// </summary>
        public System.DateTime T005_DataHoraMovimento { get; set; }
        public Nullable<int> T005_GNF { get; set; }
        public Nullable<int> T005_GRG { get; set; }
        public Nullable<int> T005_CDC { get; set; }
        public string T005_Denominacao { get; set; }
        public Nullable<System.DateTime> T005_DataECF { get; set; }
        public Nullable<System.DateTime> SynchExport_Stamp { get; set; }
        public System.Guid Synch_ID { get; set; }
    
        public virtual Impressoras_Fiscais Impressoras_Fiscais { get; set; }
    }
}
