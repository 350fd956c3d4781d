/*
 * Maps one row of the "Movimentações em Cheques - Acumulado" table for Entity Framework. Each row
 * holds one CPF_CGC value with its bank details and the results of the last online query. The
 * class has no behaviour; its rules come only from the attributes and the property types.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Movimentações em Cheques - Acumulado")]
    public partial class Movimentações_em_Cheques___Acumulado
    {
        /// <summary>
        /// String key with no generation option, so the caller sets it before inserting. A second
        /// tracked row with the same value makes the save fail.
        /// </summary>
        [Key] public string CPF_CGC { get; set; }
        public string Nome { get; set; }
        public string Placa { get; set; }
        public DateTime? Data_Cadastro { get; set; }
        public DateTime? Data_Último_Movimento { get; set; }
        public string Agencia { get; set; }
        public string ContaCorrente { get; set; }
        public DateTime? OnLine_DataHoraUltimaConsulta { get; set; }
        public string OnLine_NomeDaRedeUltimaConsulta { get; set; }
        /// <summary>
        /// A plain bool, so a NULL in this column makes loading the row fail.
        /// </summary>
        public bool OnLine_IsNadaConsta { get; set; }
        public string OnLine_RetornoDaUltimaConsulta { get; set; }
        public string Banco { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
    }
}
