/*
 * Holds one row keyed by an int Codigo, with a description of up to 25 characters, a nullable
 * Grupo number, a navigation property to Grupos and a collection of Produtos.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class SubGrupos
    {
        public int Codigo { get; set; }

        [StringLength(25)]
        public string Descrição { get; set; }

        /// <summary>
        /// Nullable, so a row can have no Grupo value; Grupos is the matching navigation property.
        /// </summary>
        public int? Grupo { get; set; }

        public virtual Grupos Grupos { get; set; }

        public virtual ICollection<Produtos> Produtos { get; set; }

        /// <summary>
        /// The constructor creates an empty Produtos set, so the collection is never null on a new
        /// instance.
        /// </summary>
        public SubGrupos()
        {
            this.Produtos = new HashSet<Produtos>();
        }
    }
}
