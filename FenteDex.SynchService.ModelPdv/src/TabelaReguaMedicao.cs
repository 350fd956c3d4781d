/*
 * Entity with a Codigo and a Descricao that owns TabelaReguaMedicao_Valores rows and is referenced
 * from Tanques, whose TabelaReguaMedicao navigation points back here.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System.Collections.Generic;
    
    public partial class TabelaReguaMedicao
    {
        public TabelaReguaMedicao()
        {
            // Both collections start empty rather than null.
            this.Tanques = new HashSet<Tanques>();
            this.TabelaReguaMedicao_Valores = new HashSet<TabelaReguaMedicao_Valores>();
        }
    
        public int Codigo { get; set; }
        public string Descricao { get; set; }
    
        public virtual ICollection<Tanques> Tanques { get; set; }
        public virtual ICollection<TabelaReguaMedicao_Valores> TabelaReguaMedicao_Valores { get; set; }
    }
}
