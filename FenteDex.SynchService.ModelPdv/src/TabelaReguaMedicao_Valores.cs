/*
 * Entity holding one Leitura and Litros pair, both nullable doubles, under a nullable Tabela
 * value, with navigation to its TabelaReguaMedicao.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    
    public partial class TabelaReguaMedicao_Valores
    {
        public int Codigo { get; set; }
        public Nullable<int> Tabela { get; set; }
        public Nullable<double> Leitura { get; set; }
        public Nullable<double> Litros { get; set; }
    
        public virtual TabelaReguaMedicao TabelaReguaMedicao { get; set; }
    }
}
