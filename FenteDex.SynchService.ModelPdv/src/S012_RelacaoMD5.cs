namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("S012_RelacaoMD5")]
    public partial class S012_RelacaoMD5
    {
        [Key] public string S012_Arquivo { get; set; }
        public string S012_MD5 { get; set; }
    }
}
