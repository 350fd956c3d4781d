/*
 * Maps one row of the Bombas table to a property bag through data-annotation attributes, with no
 * behaviour of its own. Código is the primary key, while ID is filled by the database, so rows are
 * identified by Código.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Bombas")]
    public partial class Bombas
    {
        /// <summary>
        /// As a string key, Código must be set by the caller before saving, because nothing here
        /// generates it.
        /// </summary>
        [Key] public string Código { get; set; }
        public string Tanque { get; set; }
        /// <summary>
        /// These readings are nullable and may be absent, unlike ValorPersonalizado, which always
        /// holds a number.
        /// </summary>
        public double? Última_Abertura { get; set; }
        public double? Última_Aferição { get; set; }
        public double? Último_Fechamento { get; set; }
        public double? Valor { get; set; }
        public string Tanque_LMC { get; set; }
        public string Código_Automação { get; set; }
        public double? Aferição { get; set; }
        public double? Último_Encerrante { get; set; }
        public bool? Status { get; set; }
        public string Grupo_Ticket_Card_Smart { get; set; }
        public string BicoFisico { get; set; }
        public bool? Desativado { get; set; }
        public bool IsAbastecendo { get; set; }
        public bool IsBombaMecanica { get; set; }
        public bool IsBloqueado { get; set; }
        public string IDBomba { get; set; }
        public string Fabricante { get; set; }
        public string Modelo { get; set; }
        public int TipoDeMedicao { get; set; }
        public string Serie { get; set; }
        public bool IsControlaEncerrante { get; set; }
        /// <summary>
        /// The database assigns this identity value on insert, yet it is not the key.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int ID { get; set; }
        public string BicosAtreladoSensor { get; set; }
        public string IDIdentFID_Cliente { get; set; }
        public bool IsBloquearAutomacao { get; set; }
        public double ValorPersonalizado { get; set; }
        public DateTime? DateChangePrice { get; set; }
        public DateTime? DateCheckPrice { get; set; }
        public int? C027_ID { get; set; }
        public int QtdeCasasVpl { get; set; }
        public bool IsVlPersonalizadoEmNiveis { get; set; }
        public double? Valor_1 { get; set; }
        public double? Valor_2 { get; set; }
        /// <summary>
        /// Nullable, so a row may have no export timestamp, and this class never sets one.
        /// </summary>
        public DateTime? SynchExport_Stamp { get; set; }
    }
}
