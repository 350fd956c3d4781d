using System.Collections.Generic;

namespace FenteDex.DatabaseConversion.Model
{
    /// <summary>
    /// Product subgroup. Grupo points at Grupos.Código; a subgroup may have no group.
    /// </summary>
    public class SubGrupos
    {
        public SubGrupos()
        {
            this.Produtos = new HashSet<Produtos>();
        }

        public int Código { get; set; }
        public string Descrição { get; set; }
        public System.Nullable<int> Grupo { get; set; }

        public virtual Grupos Grupos { get; set; }
        public virtual ICollection<Produtos> Produtos { get; set; }
    }
}
