/*
 * Maps one row of C023_Vistorias for Entity Framework. Each row holds a vehicle, a responsible
 * entity and a condutor entity, a date, a one-character C003_Held code, a long run of yes/no
 * columns and a free-text note. The table's columns are prefixed C023_, but most C# properties
 * here are prefixed C003_. Code must use the property names, while SQL uses the C023_ names given
 * in each Column attribute.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FenteDex.UpdateService.Model;

namespace FenteDex.UpdateService.Model
{
    [Table("C023_Vistorias")]
    public class C023_Inspection
    {
        [Key]
        public int C023_ID {get;set;}
        public int C021_ID { get; set; }
        [Column("C003_ID_Responsavel")]
        public int C003_ID_Responsible { get; set; }
        [Column("C003_ID_Condutor")]
        public int C003_ID_Condutor { get; set; }
        /// <summary>
        /// Despite its C003 prefix, this date belongs to this table and is not a field of
        /// C003_Entity.
        /// </summary>
        [Column("C023_Data_Movimento")]
        public DateTime C003_Data_Movement { get; set; }
        /// <summary>
        /// Required char(1) column, so a null or empty string fails validation, and the model
        /// allows at most one character.
        /// </summary>
        [Required]
        [StringLength(1)]
        [Column("C023_Realizado", TypeName = "char")]
        public string C003_Held { get; set; }
        /// <summary>
        /// Each bool below is a non-nullable column that starts false on a new instance, so any
        /// item not set explicitly is saved as false.
        /// </summary>
        [Column("C023_Documentos")]
        public bool C003_Documents { get; set; }
        [Column("C023_CintoSeguraca")]
        public bool C003_Seat_Belt { get; set; }
        [Column("C023_Buzina")]
        public bool C003_Horn { get; set; }
        [Column("C023_Velocimetro")]
        public bool C003_Speedometer { get; set; }
        [Column("C023_Som")]
        public bool C003_Sound { get; set; }
        [Column("C023_PainelGeral")]
        public bool C003_General_Panel { get; set; }
        [Column("C023_Bancos")]
        public bool C003_Car_Seats { get; set; }
        [Column("C023_ParaSol")]
        public bool C003_Parasol { get; set; }
        [Column("C023_Extintor")]
        public bool C003_Fire_Extinguisher { get; set; }
        /// <summary>
        /// Column gives the name verbatim, so the database column must match it character for
        /// character, accented letters included, as with C023_Observações below.
        /// </summary>
        [Column("C023_FreioMão")]
        public bool C003_Hand_Brake { get; set; }
        [Column("C023_ComandoDuplo")]
        public bool C003_Dual_Command { get; set; }
        [Column("C023_EspelhoRetroviso")]
        public bool C003_Rear_View_Mirror { get; set; }
        [Column("C023_Higiene")]
        public bool C003_Hygiene { get; set; }
        [Column("C023_TrilhoBanco")]
        public bool C003_Seat_Rail { get; set; }
        [Column("C023_ParaChoque")]
        public bool C003_Bumper { get; set; }
        [Column("C023_PiscaAlerta")]
        public bool C003_Blinking_Alert { get; set; }
        [Column("C023_LuzBaixa")]
        public bool C003_Low_Light { get; set; }
        [Column("C023_LuzMedia")]
        public bool C003_Medium_Light { get; set; }
        [Column("C023_LuzAlta")]
        public bool C003_High_Light { get; set; }
        [Column("C023_LuzFreio")]
        public bool C003_Brake_Light { get; set; }
        [Column("C023_LuzRe")]
        public bool C003_Reverse_Light { get; set; }
        [Column("C023_LuzPlaca")]
        public bool C003_Plate_Light { get; set; }
        [Column("C023_LimpadoresParabrisa")]
        public bool C003_Windshield_Wipers { get; set; }
        [Column("C023_TrincasParabrisa")]
        public bool C003_Broken_Windshield { get; set; }
        [Column("C023_Placas")]
        public bool C003_Plate { get; set; }
        [Column("C023_Pneus")]
        public bool C003_Tires { get; set; }
        [Column("C023_Estepe")]
        public bool C003_Steppe { get; set; }
        [Column("C023_ChaveRoda")]
        public bool C003_Tire_Iron { get; set; }
        [Column("C023_Triangulo")]
        public bool C003_Triangle { get; set; }
        [Column("C023_Macaco")]
        public bool C003_Monkey { get; set; }
        [Column("C023_PinturaLataria")]
        public bool C003_Bodywork_Painting { get; set; }
        [Column("C023_AmassadosArranhados")]
        public bool C003_Kneaded_Scratched { get; set; }
        [Column("C023_SilenciadorRuidosMotor")]
        public bool C003_Engine_Noise_Silencer { get; set; }
        /// <summary>
        /// Optional note of at most 250 characters; it has no Required, so it may be null.
        /// </summary>
        [StringLength(250)]
        [Column("C023_Observações")]
        public string C003_Comments { get; set; }

        public virtual C021_Vehicles C021_Vehicles { get; set; }
        /// <summary>
        /// Both navigations target C003_Entity, which holds C023_Inspection_Responsible and
        /// C023_Inspection_Condutor as its matching collections.
        /// </summary>
        public virtual C003_Entity C003_Entity_Responsible { get; set; }
        public virtual C003_Entity C003_Entity_Condutor { get; set; }
    }
}
