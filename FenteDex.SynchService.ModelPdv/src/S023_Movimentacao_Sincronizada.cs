namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("S023_Movimentacao_Sincronizada")]
    public partial class S023_Movimentacao_Sincronizada
    {
        public string S023_ColumnPk { get; set; }
        [Key] public int S023_Id { get; set; }
        public string S023_Registro { get; set; }
        public string S023_ValuePk { get; set; }
        public string S023_Data { get; set; }
    }
}
