namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("Códigos da Gestão")]
    public partial class Códigos_da_Gestão
    {
            [Key] public int Código { get; set; }
    }
}
