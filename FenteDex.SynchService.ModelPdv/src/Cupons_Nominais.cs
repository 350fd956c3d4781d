/*
 * Maps one row of "Cupons Nominais", which holds the customer, address and vehicle data of a named
 * receipt, keyed by a database-generated Código.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Cupons Nominais")]
    public partial class Cupons_Nominais
    {
        /// <summary>
        /// Identity key: EF leaves Código out of inserts and reads the generated value back after
        /// saving.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public string Carro { get; set; }
        public string CPF_CGC { get; set; }
        public DateTime? Data { get; set; }
        public string Endereço { get; set; }
        public string IE { get; set; }
        public string KM { get; set; }
        public string Motorista { get; set; }
        public string Nome { get; set; }
        public string Placa { get; set; }
        public string Bairro { get; set; }
        public string CEP { get; set; }
        public string Telefone { get; set; }
        public string Município { get; set; }
        public string UF { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string EMail { get; set; }
        /// <summary>
        /// This column is not nullable, so a null in it fails when EF materializes the row.
        /// </summary>
        public bool IsRecolherIrrfEmDFe { get; set; }
        /// <summary>
        /// DBModel drops this column from the model because its OtherStampColumn names it; a
        /// context that overrides that name keeps it.
        /// </summary>
        public DateTime? SynchPS_Stamp { get; set; }
    }
}
