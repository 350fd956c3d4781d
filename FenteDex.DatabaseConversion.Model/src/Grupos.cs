/*
 * Group row keyed by its int Código; subgroups and products point to it through their own Grupo
 * fields, and both sets start empty. A product's Grupo and SubGrupo are separate keys, so nothing
 * here ties a product's subgroup to its group.
 */
using System.Collections.Generic;

namespace FenteDex.DatabaseConversion.Model
{
    public class Grupos
    {
        public Grupos()
        {
            this.Produtos = new HashSet<Produtos>();
            this.SubGrupos = new HashSet<SubGrupos>();
        }
    
        public int Código { get; set; }
        public string Descrição { get; set; }
        public string Plano_Conta_Custo { get; set; }
        public string Plano_Conta_Estoque { get; set; }
        public string Plano_Conta_Venda { get; set; }
        public string MultiCaixa_Turnos { get; set; }
    
        public virtual ICollection<Produtos> Produtos { get; set; }
        public virtual ICollection<SubGrupos> SubGrupos { get; set; }
    }
}
