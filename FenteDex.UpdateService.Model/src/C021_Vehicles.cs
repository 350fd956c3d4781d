/*
 * Maps one row of C021_Veiculos for Entity Framework. Most properties carry a Column attribute, so
 * the C# names differ from the stored column names, and LINQ queries must use the C# names. The
 * supply, inspection, review, fine and control tables each point back at a vehicle through
 * C021_ID. Those rows are gathered here in collections that the constructor starts empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FenteDex.UpdateService.Model;

namespace FenteDex.UpdateService.Model
{
    [Table("C021_Veiculos")]
    public class C021_Vehicles
    {
        public C021_Vehicles()
        {
            this.C022_Supplies = new HashSet<C022_Supplies>();
            this.C023_Inspection = new HashSet<C023_Inspection>();
            this.C024_Reviews = new HashSet<C024_Reviews>();
            this.C025_Fines = new HashSet<C025_Fines>();
            this.C026_Vehicle_Control = new HashSet<C026_Vehicle_Control>();
        }

        [Key]
        public int C021_ID { get; set; }

        [Required]
        [StringLength(50)]
        [Column("C021_Marca")]
        public string C021_Mark { get; set; }

        [Required]
        [StringLength(50)]
        [Column("C021_Modelo")]
        public string C021_Model { get; set; }

        /// <summary>
        /// At most 8 characters and Required, so a null or empty plate fails validation.
        /// </summary>
        [Required]
        [StringLength(8)]
        [Column("C021_Placa")]
        public string C021_Plate { get; set; }

        /// <summary>
        /// Int16 holds -32768 to 32767, and assigning an int value to it needs an explicit cast.
        /// </summary>
        [Required]
        [Column("C021_AnoFabricacao")]
        public Int16 C021_Manufacturing_Year { get; set; }

        [Required]
        [Column("C021_AnoModelo")]
        public Int16 C021_Model_Year { get; set; }

        [Required]
        [Column("C021_AnoExercicio")]
        public Int16 C021_Exercise_Year { get; set; }

        [StringLength(30)]
        [Column("C021_Chassi")]
        public string C021_Chassis { get; set; }

        [StringLength(30)]
        [Column("C021_Motor")]
        public string C021_Engine { get; set; }

        [Required]
        [StringLength(15)]
        [Column("C021_Renavam")]
        public string C021_Renavam { get; set; }

        [Required]
        [StringLength(20)]
        [Column("C021_Cor")]
        public string C021_Color { get; set; }

        /// <summary>
        /// TypeName "char" sets a fixed one-character non-Unicode SQL type instead of the default
        /// Unicode text column.
        /// </summary>
        [Required]
        [StringLength(1)]
        [Column("C021_Tipo_Veiculo", TypeName = "char")]
        public string C021_Vehicle_Type { get; set; }

        [Required]
        [StringLength(1)]
        [Column("C021_Tipo_Combustivel", TypeName = "char")]
        public string C021_Fuel_Type { get; set; }

        [Required]
        [Column("C021_KM_Proxima_Troca_Oleo")]
        public int C021_Km_Next_Exchange_Oil { get; set; }

        [StringLength(25)]
        [Column("C021_CAP_POT_CIL")]
        public string C021_Cap_Pot_Cil { get; set; }

        /// <summary>
        /// A byte, so tank and reserve capacities are whole numbers from 0 to 255.
        /// </summary>
        [Required]
        [Column("C021_Capacidade_Tanque")]
        public byte C021_Tank_Capacity { get; set; }

        [Required]
        [Column("C021_Kilometragem")]
        public int C021_Mileage { get; set; }

        [Required]
        [Column("C021_Capacidade_Reserva")]
        public byte C021_Reserve_Capacity { get; set; }

        /// <summary>
        /// Unlike the other properties, Garantia and IsDisabled have no C021_ prefix. Queries must
        /// use these names even though the columns keep the prefix.
        /// </summary>
        [Required]
        [Column("C021_Garantia")]
        public DateTime Garantia { get; set; }

        [Required]
        [Column("C021_IsDesativado")]
        public bool IsDisabled { get; set; }

        [StringLength(100)]
        [Column("C021_Observacoes")]
        public string C021_Observations { get; set; }

        /// <summary>
        /// Being virtual lets Entity Framework proxies load each collection on first access when
        /// lazy loading is on.
        /// </summary>
        public virtual ICollection<C022_Supplies> C022_Supplies { get; set; }
        public virtual ICollection<C023_Inspection> C023_Inspection { get; set; }
        public virtual ICollection<C024_Reviews> C024_Reviews { get; set; }
        public virtual ICollection<C025_Fines> C025_Fines { get; set; }
        public virtual ICollection<C026_Vehicle_Control> C026_Vehicle_Control { get; set; }
    }
}
