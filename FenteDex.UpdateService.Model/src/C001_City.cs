/*
 * Maps one row of table C001_Municipios to an object for Entity Framework. Its text columns carry
 * length and required rules, and it holds the C002_Address rows that point at it through their
 * C001_ID.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FenteDex.UpdateService.Model;

namespace FenteDex.UpdateService.Model
{
    [Table("C001_Municipios")]
    public class C001_City
    {
        /// <summary>
        /// The constructor creates an empty set so code can add addresses to a new city without a
        /// null check first.
        /// </summary>
        public C001_City()
        {
            this.C002_Address = new HashSet<C002_Address>();
        }

        [Key]
        public int C001_ID { get; set; }

        [Required]
        [StringLength(60)]
        [Column("C001_Nome")]
        public string C001_Name { get; set; }

        [Required]
        [StringLength(11)]
        public string C001_CEP { get; set; }

        [Required]
        [StringLength(2)]
        [Column("S001_Sigla")]
        public string S001_Acronym { get; set; }

        [Column("C001_IBGE")]
        public long? C001_IBGE { get; set; }

        [Column("C001_Distancia")]
        public int C001_Distance { get; set; }

        public virtual ICollection<C002_Address> C002_Address { get; set; }
    }
}
