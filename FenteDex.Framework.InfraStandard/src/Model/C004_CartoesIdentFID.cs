/*
 * Entity for a C004_CartoesIdentFID row: a string id, a nullable disabled flag, one-character
 * level and permission codes and a nullable count, plus its R028_C027xC004 link rows.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class C004_CartoesIdentFID
    {
        public C004_CartoesIdentFID()
        {
            this.R028_C027xC004 = new HashSet<R028_C027xC004>();
        }

        /// <summary>
        /// Each Column attribute pins the column name, so renaming the property keeps the same
        /// database column.
        /// </summary>
        [Column("C004_Desativado")]
        public Nullable<bool> C004_Desativado { get; set; }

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
