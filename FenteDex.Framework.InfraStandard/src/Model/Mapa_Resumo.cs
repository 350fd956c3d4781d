/*
 * Stores one summary record of a daily Z reduction as a data-annotated entity: nullable counters,
 * dates and money totals, a group of service totals that cannot be null, and a navigation to
 * Impressoras_Fiscais. The class has no behaviour, so any rules on these values live in the code
 * that fills and saves it. Every decimal marked "money" maps to the SQL Server money type, which
 * keeps four decimal places.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Armazena os Mapas Resumos das reduções Z diárias
    /// </summary>
    public class Mapa_Resumo
    {
        /// <summary>
        /// Código primário gerado pela UTC, armazenado como inteiro
        /// </summary>
        public int CodigoPK { get; set; }

        /// <summary>
        /// Codigo is separate from the key CodigoPK and is nullable, so a row can be saved without
        /// it.
        /// </summary>
        public int? Codigo { get; set; }

        public int? Codigo_ECF { get; set; }

        public int? Contador_Reduções { get; set; }

        public int? COO_Final { get; set; }

        public int? COO_Inicial { get; set; }

        public DateTime? Data { get; set; }

        /// <summary>
        /// GT_Final and GT_Inicial are nullable, so a null here means no value was recorded, which
        /// differs from a stored 0.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? GT_Final { get; set; }

        [Column(TypeName = "money")]
        public decimal? GT_Inicial { get; set; }

        /// <summary>
        /// T01 through T16 are sixteen nullable money columns with the same mapping. Adding another
        /// one needs both a new property and a matching column.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? T01 { get; set; }

        [Column(TypeName = "money")]
        public decimal? T02 { get; set; }

        [Column(TypeName = "money")]
        public decimal? T03 { get; set; }

        [Column(TypeName = "money")]
        public decimal? T04 { get; set; }

        [Column(TypeName = "money")]
        public decimal? T05 { get; set; }

        [Column(TypeName = "money")]
        public decimal? T06 { get; set; }

        [Column(TypeName = "money")]
        public decimal? T07 { get; set; }

        [Column(TypeName = "money")]
        public decimal? T08 { get; set; }

        [Column(TypeName = "money")]
        public decimal? T09 { get; set; }

        [Column(TypeName = "money")]
        public decimal? T10 { get; set; }

        [Column(TypeName = "money")]
        public decimal? T11 { get; set; }

        [Column(TypeName = "money")]
        public decimal? T12 { get; set; }

        [Column(TypeName = "money")]
        public decimal? T13 { get; set; }

        [Column(TypeName = "money")]
        public decimal? T14 { get; set; }

        [Column(TypeName = "money")]
        public decimal? T15 { get; set; }

        [Column(TypeName = "money")]
        public decimal? T16 { get; set; }

        [Column(TypeName = "money")]
        public decimal? Valor_Acrescimos { get; set; }

        [Column(TypeName = "money")]
        public decimal? Valor_Acrescimos_IOF { get; set; }

        [Column(TypeName = "money")]
        public decimal? Valor_Cancelamentos { get; set; }

        /// <summary>
        /// By convention the column name follows the property name, accents and Ñ included, so
        /// renaming a property changes the column it maps to.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? Valor_Contábil { get; set; }

        [Column(TypeName = "money")]
        public decimal? Valor_Departamento_Terceiros { get; set; }

        [Column(TypeName = "money")]
        public decimal? Valor_Descontos { get; set; }

        [Column(TypeName = "money")]
        public decimal? Valor_Isenção { get; set; }

        [Column(TypeName = "money")]
        public decimal? Valor_Ñ_Incidência { get; set; }

        [Column(TypeName = "money")]
        public decimal? Valor_Substituição { get; set; }

        public int? Contador_Reinício_Operação { get; set; }

        [Column(TypeName = "money")]
        public decimal? Valor_Departamento_Combustíveis { get; set; }

        [Column(TypeName = "money")]
        public decimal? Valor_Departamento_Lubrificantes { get; set; }

        [Column(TypeName = "money")]
        public decimal? Valor_Departamento_Serviços { get; set; }

        public DateTime? DataEmissao { get; set; }

        public DateTime? HoraEmissao { get; set; }

        /// <summary>
        /// Unlike the earlier Valor_ totals, the Valor_Servico_ group and Valor_OPNF are
        /// non-nullable. A new instance holds 0, and a NULL read from the database cannot be placed
        /// in them.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal Valor_Servico_Substituicao { get; set; }

        [Column(TypeName = "money")]
        public decimal Valor_Servico_Isencao { get; set; }

        [Column(TypeName = "money")]
        public decimal Valor_Servico_NaoIncidencia { get; set; }

        [Column(TypeName = "money")]
        public decimal Valor_Servico_Descontos { get; set; }

        [Column(TypeName = "money")]
        public decimal Valor_Servico_Acrescimos { get; set; }

        [Column(TypeName = "money")]
        public decimal Valor_Servico_Cancelamentos { get; set; }

        [Column(TypeName = "money")]
        public decimal Valor_OPNF { get; set; }

        /// <summary>
        /// Nullable, so a row can exist with no stamp set.
        /// </summary>
        public DateTime? SynchExport_Stamp { get; set; }

        /// <summary>
        /// Being virtual, this can be overridden by an Entity Framework lazy-loading proxy. Without
        /// proxies it stays null until it is loaded explicitly or included in the query.
        /// </summary>
        public virtual Impressoras_Fiscais Impressoras_Fiscais { get; set; }

    }
}
