namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("CreditosRecebidos_ID")]
    public partial class CreditosRecebidos_ID
    {
        public string CPF_CNPJ { get; set; }
        public DateTime? DataHora_Cadastro { get; set; }
        public DateTime? DataHora_UltimoMovimento { get; set; }
        [Key, DatabaseGenerated(DatabaseGeneratedOption.None)] public int IDCredito { get; set; }
        public string Nome { get; set; }
    }
}
