/*
 * Maps a card row from C004_CartoesIdentFID, keyed by the string C004_ID, with its level,
 * permission and count of open fuelings, and the link rows that tie it to automation units.
 */
namespace FenteDex.SuperManager.ContextModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("C004_CartoesIdentFID")]
    public class C004_CartoesIdentFID
    {
        public C004_CartoesIdentFID()
        {
            // The set starts empty so link rows can be added without a null check; Model turns off
            // cascade delete for them, so they are not removed along with the card.
            this.R028_C027xC004 = new HashSet<R028_C027xC004>();
        }

        [Column("C004_Desativado")]
        public Nullable<bool> C004_Desativado { get; set; }

        [Key]
        [Column("C004_ID")]
        public string C004_ID { get; set; }

        [StringLength(1)]
        [Column("C004_Nivel")]
        public string C004_Nivel { get; set; }

        [StringLength(1)]
        [Column("C004_Permissao")]
        public string C004_Permissao { get; set; }

        [Column("C004_QtdeDeAbastecimentosEmAberto")]
        public Nullable<int> C004_QtdeDeAbastecimentosEmAberto { get; set; }

        public virtual ICollection<R028_C027xC004> R028_C027xC004 { get; set; }
    }
}
