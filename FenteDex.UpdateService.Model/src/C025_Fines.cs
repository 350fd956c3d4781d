/*
 * Maps one row of C025_Multas for Entity Framework. Each row ties a vehicle and an employee entity
 * to a due date, a movement date, points, a one-character C025_Gravity code and a decimal value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FenteDex.UpdateService.Model;

namespace FenteDex.UpdateService.Model
{
    [Table("C025_Multas")]
    public class C025_Fines
    {
        [Key]
        public int C025_ID { get; set; }
        [Column("C003_ID_Funcionario")]
        public int C003_ID_Employee { get; set; }
        public int C021_ID { get; set; }
        [Column("C025_Data_Vencimento")]
        public DateTime C025_Date_Due { get; set; }
        [Column("C025_Data_Movimento")]
        public DateTime C025_Date_Movement { get; set; }
        /// <summary>
        /// A byte, so points range from 0 to 255.
        /// </summary>
        [Column("C025_Pontos")]
        public byte C025_Points { get; set; }
        /// <summary>
        /// Not Required, so unlike the other char code columns in these tables it may be null.
        /// </summary>
        [StringLength(1)]
        [Column("C025_Gravidade", TypeName = "char")]
        public string C025_Gravity { get; set; }
        [Column("C025_Valor")]
        public decimal C025_Value { get; set; }

        public virtual C021_Vehicles C021_Vehicles { get; set; }
        public virtual C003_Entity C003_Entity_Employee { get; set; }
    }
}
