/*
 * Unit-of-measure row keyed by its C003_Unidade text in DBEntities; the Produtos set starts empty
 * and gathers products whose Unidade holds this key.
 */
using System.Collections.Generic;

namespace FenteDex.DatabaseConversion.Model
{
    public class C003_UnidadesDeMedida
    {
        public C003_UnidadesDeMedida()
        {
            this.Produtos = new HashSet<Produtos>();
        }

        public string C003_Unidade { get; set; }
        public string C003_Descricao { get; set; }
    
        public virtual ICollection<Produtos> Produtos { get; set; }
    }
}
