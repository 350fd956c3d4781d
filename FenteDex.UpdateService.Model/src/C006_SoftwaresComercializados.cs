/*
 * Maps one row of a software-product table through data-annotation attributes, with an optional
 * link to another row of the same table and a collection of related status records.
 */
using System;

using System.Collections.Generic;

using System.ComponentModel.DataAnnotations;

using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.UpdateService.Model
{
    public class C006_SoftwaresComercializados
    {
        /// <summary>
        /// Both collections start empty, so code can add to them on a new instance without a null
        /// check.
        /// </summary>
        public C006_SoftwaresComercializados()
        {
            S016_Sistema_Status = new HashSet<S016_Sistema_Status>();
            C006_Parent = new List<C006_SoftwaresComercializados>();
        }

        [Key]

        [Column("C006_ID")]

        public int C006_ID { get; set; }

        [Required]

        [Column("C006_Descricao")]

        [StringLength(30)]

        public string C006_Descricao { get; set; }

        [Required]

        [StringLength(20)]

        [Column("C006_Versao")]

        public string C006_Versao { get; set; }

        /// <summary>
        /// Unlike description and version, the build is not marked Required.
        /// </summary>
        [StringLength(20)]

        [Column("C006_Build")]

        public string C006_Build { get; set; }

        /// <summary>
        /// The property name differs from its column name, which is spelled C006_Parente_ID; being
        /// nullable, a row may have no linked record.
        /// </summary>
        [Column("C006_Parente_ID")]

        public int? C006_Parent_ID { get; set; }

        [Column("C006_Guid_Sistema")]

        public Guid? C006_Guid_Sistema { get; set; }

        public virtual C006_SoftwaresComercializados C006_Softwares { get; set; }

        public virtual ICollection<C006_SoftwaresComercializados> C006_Parent { get; set; }

        public virtual ICollection<S016_Sistema_Status> S016_Sistema_Status { get; set; }
    }
}
