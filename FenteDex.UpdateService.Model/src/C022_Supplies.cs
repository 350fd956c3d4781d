/*
 * Maps one row of C022_Abastecimentos for Entity Framework. It links a vehicle through C021_ID and
 * two C003_Entity rows through C003_ID_Fuel_Station and C003_ID_Employee, whose columns carry
 * different names.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FenteDex.UpdateService.Model;

namespace FenteDex.UpdateService.Model
{
    [Table("C022_Abastecimentos")]
    public class C022_Supplies
    {
        [Key]
        public int C022_ID { get; set; }
        public int C021_ID { get; set; }
        [Column("C003_ID_Posto")]
        public int C003_ID_Fuel_Station { get; set; }
        [Column("C003_ID_Funcionario")]
        public int C003_ID_Employee { get; set; }
        [Column("C022_Data_Movimento")]
        public DateTime C022_Data_Movement { get; set; }
        /// <summary>
        /// Required one-character char code, so a null or empty value fails validation.
        /// </summary>
        [Required]
        [StringLength(1)]
        [Column("C022_Tipo_Abastecimento", TypeName = "char")]
        public string C022_Supply_Type { get; set; }
        [Required]
        [StringLength(1)]
        [Column("C022_Combustivel", TypeName = "char")]
        public string C022_Fuel { get; set; }
        /// <summary>
        /// Unit value, total and quantity are stored as independent decimal columns, and this class
        /// does no arithmetic between them.
        /// </summary>
        [Column("C022_Valor_Unitario")]
        public decimal C022_Unit_Value { get; set; }
        [Column("C022_Valor_Total")]
        public decimal C022_Total_Value { get; set; }
        [Column("C022_Quantidade")]
        public decimal C022_Quantity {get;set;}
        [Column("C022_KM")]
        public int C022_Mileage { get; set; }

        public virtual C021_Vehicles C021_Vehicles { get; set; }
        /// <summary>
        /// Both references point at C003_Entity, which holds the C022_Supplies_Fuel_Station and
        /// C022_Supplies_Employeen collections on its side.
        /// </summary>
        public virtual C003_Entity C003_Entity_Fuel_Station { get; set; }
        public virtual C003_Entity C003_Entity_Employee { get; set; }
    }
}
