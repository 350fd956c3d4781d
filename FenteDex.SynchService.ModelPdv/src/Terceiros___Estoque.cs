/*
 * Entity holding a Qtde_Atual and a Valor_Médio with string Tanque and Terceiro values, the last
 * entry date, an optional Código_Entrada and Código_Gestão, and navigation to Tanques and
 * Terceiros.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    
    public partial class Terceiros___Estoque
    {
        public int Código { get; set; }
        public Nullable<int> Código_Entrada { get; set; }
        public Nullable<System.DateTime> Data_Última_Entrada { get; set; }
        public Nullable<double> Qtde_Atual { get; set; }
        public string Tanque { get; set; }
        public string Terceiro { get; set; }
        public Nullable<double> Valor_Médio { get; set; }
        public Nullable<int> Código_Gestão { get; set; }
    
        public virtual Tanques Tanques { get; set; }
        public virtual Terceiros Terceiros { get; set; }
    }
}
