/*
 * Piece of an attachment's data, keyed by the attachment number and a database-generated chunk id,
 * and recording where the piece goes in the file.
 */
namespace FenteDex.Update.Client.Model
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class S003_ReleaseChuncks
    {
        [Key]
        [Column(Order = 0)]
        public int S002_Id { get; set; }

        /// <summary>
        /// The database assigns this id on insert, so any value set before saving is not what gets
        /// stored.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int S003_Id { get; set; }

        /// <summary>
        /// The property is mapped to a differently named column, S003_Posicao.
        /// </summary>
        [Column("S003_Posicao")]
        public long S003_Position { get; set; }

        [Column("S003_Dados")]
        public byte[] S003_Data { get; set; }

        public virtual S002_ReleasesAttachment S002_ReleasesAttachment { get; set; }
    }
}
