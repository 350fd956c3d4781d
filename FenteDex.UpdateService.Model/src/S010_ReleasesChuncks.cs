namespace FenteDex.UpdateService.Model
{    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Entity holding one piece of an S005 attachment: a byte array and its long position. It is
    /// keyed by S005_Id together with a store-generated S010_Id.
    /// </summary>
    public class S010_ReleasesChuncks
    {        
        [Key]
        [Column(Order = 0)]        
        public int S005_Id { get; set; }

        /// <summary>
        /// Identity makes the database assign S010_Id on insert, while S005_Id must be set by the
        /// caller.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int S010_Id { get; set; }

        [Column("S010_Posicao")]        
        public long S010_Position { get; set; }

        [Column("S010_Dados")]
        public byte[] S010_Data { get; set; }
        
        public virtual S005_ReleasesAttachs S005_Releases_Anexos { get; set; }
    }
}
