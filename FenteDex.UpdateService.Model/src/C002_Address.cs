/*
 * Maps one row of table C002_Enderecos to an object for Entity Framework. The text columns carry
 * length limits and some are required. Each address points at one C001_City, and R001_C002XC003
 * holds its link rows to entities. A new address starts with that collection empty, not null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FenteDex.UpdateService.Model;

namespace FenteDex.UpdateService.Model
{
    [Table("C002_Enderecos")]
    public class C002_Address
    {
        public C002_Address()
        {
            this.R001_C002XC003 = new HashSet<R001_C002XC003>();
        }

        /// <summary>
        /// A plain int with the same name as C001_City's key, so an address cannot be stored
        /// without a city id.
        /// </summary>
        public int C001_ID { get; set; }

        [Key]
        public int C002_ID { get; set; }

        [Required]
        [StringLength(60)]
        [Column("C002_Bairro")]
        public string C002_District { get; set; }

        /// <summary>
        /// Without Required, this column and the other unmarked strings may be null.
        /// </summary>
        [StringLength(10)]
        [Column("C002_CaixaPostal")]
        public string C002_Pobox { get; set; }

        [Required]
        [StringLength(11)]
        [Column("C002_CEP")]
        public string C002_Zipcode { get; set; }

        [StringLength(60)]
        [Column("C002_Complemento")]
        public string C002_Complement { get; set; }

        [Required]
        [StringLength(100)]
        [Column("C002_Logradouro")]
        public string C002_Street { get; set; }

        [StringLength(15)]
        [Column("C002_Numero")]
        public string C002_Number { get; set; }

        public virtual C001_City C001_City { get; set; }
        public virtual ICollection<R001_C002XC003> R001_C002XC003 { get; set; }
    }
}
