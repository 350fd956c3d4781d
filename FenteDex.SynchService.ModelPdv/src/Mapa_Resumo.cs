/*
 * Entity Framework mapping for table Mapa Resumo. Each row is a per-ECF summary with counters,
 * starting and ending totals, sixteen slots from T01 to T16, and department and tax-category
 * values. Goods values are nullable decimals, while the service values are non-nullable and
 * default to 0.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Mapa Resumo")]
    public partial class Mapa_Resumo
    {
        /// <summary>
        /// This identity surrogate is the only key, assigned by the database on insert.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int CodigoPK { get; set; }
        /// <summary>
        /// Código and Código_ECF are plain ints and not part of the key. The model itself does not
        /// stop two rows from sharing the same pair.
        /// </summary>
        public int Código { get; set; }
        public int Código_ECF { get; set; }
        public int? Contador_Reduções { get; set; }
        public int? COO_Final { get; set; }
        public int? COO_Inicial { get; set; }
        public DateTime? Data { get; set; }
        public decimal? GT_Final { get; set; }
        public decimal? GT_Inicial { get; set; }
        /// <summary>
        /// T01 through T16 are fixed nullable slots, not a collection. Summing them needs null
        /// handling, because 5m plus null gives null under lifted arithmetic.
        /// </summary>
        public decimal? T01 { get; set; }
        public decimal? T02 { get; set; }
        public decimal? T03 { get; set; }
        public decimal? T04 { get; set; }
        public decimal? T05 { get; set; }
        public decimal? T06 { get; set; }
        public decimal? T07 { get; set; }
        public decimal? T08 { get; set; }
        public decimal? T09 { get; set; }
        public decimal? T10 { get; set; }
        public decimal? T11 { get; set; }
        public decimal? T12 { get; set; }
        public decimal? T13 { get; set; }
        public decimal? T14 { get; set; }
        public decimal? T15 { get; set; }
        public decimal? T16 { get; set; }
        public decimal? Valor_Acrescimos { get; set; }
        public decimal? Valor_Acrescimos_IOF { get; set; }
        public decimal? Valor_Cancelamentos { get; set; }
        public decimal? Valor_Contábil { get; set; }
        public decimal? Valor_Departamento_Terceiros { get; set; }
        public decimal? Valor_Descontos { get; set; }
        public decimal? Valor_Isenção { get; set; }
        public decimal? Valor_Ñ_Incidência { get; set; }
        public decimal? Valor_Substituição { get; set; }
        public int? Contador_Reinício_Operação { get; set; }
        public decimal? Valor_Departamento_Combustíveis { get; set; }
        public decimal? Valor_Departamento_Lubrificantes { get; set; }
        public decimal? Valor_Departamento_Serviços { get; set; }
        /// <summary>
        /// Date and hour of issue are held in two separate nullable DateTime columns.
        /// </summary>
        public DateTime? DataEmissao { get; set; }
        public DateTime? HoraEmissao { get; set; }
        /// <summary>
        /// These are non-nullable, so an unset value is stored as 0 rather than null, unlike the
        /// nullable goods counterparts above.
        /// </summary>
        public decimal Valor_Servico_Substituicao { get; set; }
        public decimal Valor_Servico_Isencao { get; set; }
        public decimal Valor_Servico_NaoIncidencia { get; set; }
        public decimal Valor_Servico_Descontos { get; set; }
        public decimal Valor_Servico_Acrescimos { get; set; }
        public decimal Valor_Servico_Cancelamentos { get; set; }
        public decimal Valor_OPNF { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        public Guid Synch_ID { get; set; }
    }
}
