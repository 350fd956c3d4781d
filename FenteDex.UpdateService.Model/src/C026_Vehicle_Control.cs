/*
 * Maps a row of table C026_ControleVeiculos to an Entity Framework entity for one vehicle trip. It
 * records the driver, the person responsible, the exit date and mileage, the arrival date and
 * mileage, fuel amount, itinerary, use type and an inspection flag. The exit values are
 * non-nullable and the arrival values are nullable, so a row can be stored before the vehicle's
 * return is recorded.
 */
namespace FenteDex.UpdateService.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("C026_ControleVeiculos")]
    public class C026_Vehicle_Control
    {
        [Key]
        public int C026_ID { get; set; }

        public int C021_ID { get; set; }
        
        [Column("C003_ID_Condutor")]
        public int C003_ID_Driver { get; set; }
        
        [Column("C003_ID_Responsavel")]
        public int C003_ID_Responsible { get; set; }

        [Column("C026_Data_Saida")]
        public DateTime C026_Exit_Date { get; set; }
        
        [Column("C026_KM_Saida")]
        public int C026_Mileage_From_Exit { get; set; }
        
        /// <summary>
        /// Stays null until the arrival is recorded, together with the nullable arrival mileage
        /// below.
        /// </summary>
        [Column("C026_Data_Chegada")]
        public DateTime? C026_Arrival_Date { get; set; }
        
        [Column("C026_KM_Chegada")]
        public int? C026_Mileage_Of_Arrival { get; set; }
        
        /// <summary>
        /// Stored as a fixed char column of one character. Required rejects null and empty values,
        /// and StringLength(1) rejects anything longer than one character.
        /// </summary>
        [Required]
        [StringLength(1)]
        [Column("C026_QuantidadeCombustivel", TypeName = "char")]
        public string C026_Amount_Of_Fuel { get; set; }
        
        [StringLength(80)]
        [Column("C026_Itinerario")]
        public string C026_Itinerary { get; set; }
        
        [Required]
        [StringLength(1)]
        [Column("C026_TipoUso", TypeName = "char")]
        public string C026_Use_Type { get; set; }
        
        [Column("C026_Vistoriado")]
        public bool C026_Inspected { get; set; }

        public virtual C021_Vehicles C021_Vehicles { get; set; }

        public virtual C003_Entity C003_Entity_Responsible { get; set; }

        public virtual C003_Entity C003_Entity_Driver { get; set; }

    }
}
