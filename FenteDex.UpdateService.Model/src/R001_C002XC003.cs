/*
 * Link entity for table R001_Enderecos_EntidadesDeRelacimentos, joining a C002 address to a C003
 * entity.
 */
namespace FenteDex.UpdateService.Model
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("R001_Enderecos_EntidadesDeRelacimentos")]
    public class R001_C002XC003
    {
        public int C002_ID { get; set; }

        /// <summary>
        /// The key is (C003_ID, R001_IsEnderecoCobranca). Each entity can therefore hold at most
        /// two rows, one per flag value. C002_ID is not part of the key.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C003_ID { get; set; }

        [Key]
        [Column(Order = 1)]
        public bool R001_IsEnderecoCobranca { get; set; }

        public virtual C002_Address C002_Address { get; set; }

        public virtual C003_Entity C003_Entity { get; set; }

    }
}
