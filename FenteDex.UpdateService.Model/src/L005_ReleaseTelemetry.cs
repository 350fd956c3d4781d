/*
 * Entity for table L005_ReleaseTelemetry. For a C003 entity and one release attachment it records
 * a start time, an optional end time, a restart count and the attachment size.
 */
namespace FenteDex.UpdateService.Model
{
    using System;    
    using System.ComponentModel.DataAnnotations;           
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("L005_ReleaseTelemetry")]
    public class L005_ReleaseTelemetry
    {        
        /// <summary>
        /// The primary key spans six columns. Column Order 0 to 5 fixes their sequence, which EF6
        /// requires when a class declares more than one Key. A row is therefore unique per entity,
        /// product, version, build, release date and attachment. ForeignKey ties this column to the
        /// C003Entity navigation below.
        /// </summary>
        [Key]
        [Column("C003_Id", Order = 0)]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.None)]
        [ForeignKey("C003Entity")]
        public int C003Id { get; set; }

        [Key]
        [Column("L005_IdProduto", Order = 1)]        
        public Guid ProductId { get; set; }

        [Key]
        [Column("L005_VersaoProduto", Order = 2)]
        [StringLength(15)]
        public string ProductVersion { get; set; }

        [Key]
        [Column("L005_BuildProduto", Order = 3)]        
        public int ProductBuild { get; set; }

        [Key]
        [Column("L005_DataLiberacao", Order = 4)]        
        public DateTime ReleaseDate { get; set; }

        [Key]
        [Column("L005_Attachment", Order = 5)]
        public string Attachment { get; set; }

        [Column("L005_AttachmentSize")]
        [Required]
        public long AttachmentSize { get; set; }

        [Column("L005_Inicio")]
        [Required]
        public DateTime Start { get; set; }

        [Column("L005_ContadorDeReinicios")]
        [Required]
        public int RestartsCount { get; set; }

        /// <summary>
        /// Nullable, so a row with a Start but no End has no recorded finish.
        /// </summary>
        [Column("L005_Fim")]        
        public DateTime? End { get; set; }
              
        public virtual C003_Entity C003Entity { get; set; }
    }
}
