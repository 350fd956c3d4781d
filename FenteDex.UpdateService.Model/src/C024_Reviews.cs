/*
 * Maps one row of C024_Revisoes for Entity Framework. Each row ties a vehicle to two C003_Entity
 * rows, a supplier and a responsible one. It also holds a required description of at most 80
 * characters, a date, a mileage and an optional note.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FenteDex.UpdateService.Model;

namespace FenteDex.UpdateService.Model
{
    [Table("C024_Revisoes")]
    public class C024_Reviews
    {
        [Key]
        public int C024_ID {get;set;}
        public int C021_ID { get; set; }
        [Column("C003_ID_Fornecedor")]
        public int C003_ID_Supplier { get; set; }
        [Column("C003_ID_Responsavel")]
        public int C003_ID_Responsible { get; set; }
        [Required]
        [StringLength(80)]
        [Column("C024_Descricao")]
        public string C024_Description { get; set; }
        [Column("C024_Data_Movimento")]
        public DateTime C024_Date_Of_Movement { get; set; }
        [Column("C024_KM")]
        public int C024_Mileage { get; set; }
        [StringLength(250)]
        [Column("C024_Observacao")]
        public string C024_Comments { get; set; }

        public virtual C021_Vehicles C021_Vehicles { get; set; }
        /// <summary>
        /// Both navigations target C003_Entity, whose C024_Reviews_Responsible and
        /// C024_Reviews_Supplier collections mirror them.
        /// </summary>
        public virtual C003_Entity C003_Entity_Responsible { get; set; }
        public virtual C003_Entity C003_Entity_Supplier { get; set; }
    }
}
