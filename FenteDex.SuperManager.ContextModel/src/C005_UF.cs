/*
 * Maps C005_UF, a one-column table keyed by a two-character code that Model stores as fixed
 * length.
 */
namespace FenteDex.SuperManager.ContextModel
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("C005_UF")]
    public class C005_UF
    {
        [Key]
        [StringLength(2)]
        [Column("C005_Sigla")]
        public string C005_Sigla { get; set; }
    }
}
