/*
 * Entity class mapped to the SubGrupos table, with a database-generated Código, a Descrição, an
 * optional Grupo value, and navigation to one Grupos and to many Produtos.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Collections.Generic;
    
    [Table("SubGrupos")]
    public partial class SubGrupos
    {
        public SubGrupos()
        {
            // The set starts empty, so products can be added to a new subgroup without a null
            // check.
            this.Produtos = new HashSet<Produtos>();
        }
    
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Código { get; set; }
        public string Descrição { get; set; }
        public Nullable<int> Grupo { get; set; }
    
        public virtual Grupos Grupos { get; set; }
        public virtual ICollection<Produtos> Produtos { get; set; }
    }
}
