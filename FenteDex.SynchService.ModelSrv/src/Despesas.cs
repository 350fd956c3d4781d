/*
 * Entity class for one Despesas row; nullable columns map to Nullable types, and a virtual
 * navigation leads to its Plano_de_Contas entry.
 */
namespace FenteDex.SynchService.ModelSrv
{
    using System;
    
    public class Despesas
    {
        public int Código { get; set; }
        public string Caixa { get; set; }
        public Nullable<int> Código_Origem { get; set; }
        public Nullable<System.DateTime> Data_Abertura { get; set; }
        public Nullable<System.DateTime> Data_Fechamento { get; set; }
        public Nullable<System.DateTime> Data_Movimento { get; set; }
        public string Histórico { get; set; }
        public string Origem { get; set; }
        public string Plano_Conta { get; set; }
        public Nullable<decimal> Valor { get; set; }
        public System.Guid Synch_ID { get; set; }
    
        /// <summary>
        /// The mapping, not this class, fixes which property carries the key for this navigation.
        /// </summary>
        public virtual Plano_de_Contas Plano_de_Contas { get; set; }
    }
}
