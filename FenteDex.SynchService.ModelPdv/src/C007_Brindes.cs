namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("C007_Brindes")]
    public partial class C007_Brindes
    {
        [Key] public int C007_ID { get; set; }
        public virtual System.Collections.Generic.ICollection<C008_Brindes_ProdutosAssociados> C008_Brindes_ProdutosAssociados { get; set; }
        public virtual System.Collections.Generic.ICollection<R007_C007_Clientes> R007_C007_Clientes { get; set; }
        public virtual System.Collections.Generic.ICollection<R008_C007_FP> R008_C007_FP { get; set; }
    }
}
