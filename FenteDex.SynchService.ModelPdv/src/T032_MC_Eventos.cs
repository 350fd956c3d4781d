/*
 * Entity recording a T032_Operacao with T032_Observacao, T032_ComputerName, a timestamp, a
 * required IDCaixa and optional S001_ID and S037_ID, linked to one Movimentações.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    
    public partial class T032_MC_Eventos
    {
        public int IDCaixa { get; set; }
        public Nullable<int> S001_ID { get; set; }
        public string S037_ID { get; set; }
        public string T032_ComputerName { get; set; }
        public System.DateTime T032_DataHoraMovimento { get; set; }
        public int T032_ID { get; set; }
        public string T032_Observacao { get; set; }
        public string T032_Operacao { get; set; }
    
        public virtual Movimentações Movimentações { get; set; }
    }
}
