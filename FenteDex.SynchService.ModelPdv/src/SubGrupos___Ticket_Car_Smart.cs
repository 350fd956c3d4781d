/*
 * Entity holding string SubGrupo, Descrição and Grupo values, with navigation to Bombas, Produtos
 * and one Grupos___Ticket_Car_Smart; unlike SubGrupos it has no Table or Key attribute.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System.Collections.Generic;
    
    public partial class SubGrupos___Ticket_Car_Smart
    {
        public SubGrupos___Ticket_Car_Smart()
        {
            // Both collections start empty rather than null on a new instance.
            this.Bombas = new HashSet<Bombas>();
            this.Produtos = new HashSet<Produtos>();
        }
    
        public string SubGrupo { get; set; }
        public string Descrição { get; set; }
        public string Grupo { get; set; }
    
        public virtual ICollection<Bombas> Bombas { get; set; }
        public virtual Grupos___Ticket_Car_Smart Grupos___Ticket_Car_Smart { get; set; }
        public virtual ICollection<Produtos> Produtos { get; set; }
    }
}
