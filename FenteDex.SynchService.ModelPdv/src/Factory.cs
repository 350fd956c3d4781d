namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("Factory")]
    public partial class Factory
    {
        [Key]
        public string Código { get; set; }
        public string CEP { get; set; }
        public string CGC { get; set; }
        public string CPF { get; set; }
        public string Cidade { get; set; }
        public string FAX { get; set; }
        public string Telefone1 { get; set; }
        public string Telefone2 { get; set; }
        public string Telefone3 { get; set; }
    }
}
