namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("C008_Brindes_ProdutosAssociados")]
    public partial class C008_Brindes_ProdutosAssociados
    {
    }
}
