/*
 * Entity for one Terceiros___Abastecimentos row keyed by int Código. It holds string Bomba, Caixa,
 * Tanque and Terceiro values, an optional Código_Venda and Número_Cupom_Fiscal, opening, closing
 * and movement dates, a quantity and decimal values, and links to one Bombas, Tanques and
 * Terceiros.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    
    public partial class Terceiros___Abastecimentos
    {
        public int Código { get; set; }
        public string Bomba { get; set; }
        public string Caixa { get; set; }
        public Nullable<int> Código_Venda { get; set; }
        public Nullable<System.DateTime> Data_Abertura { get; set; }
        public Nullable<System.DateTime> Data_Fechamento { get; set; }
        public Nullable<System.DateTime> Data_Movimento { get; set; }
        /// <summary>
        /// Hora is a nullable DateTime kept apart from Data_Movimento, so either may be set without
        /// the other.
        /// </summary>
        public Nullable<System.DateTime> Hora { get; set; }
        public Nullable<int> Número_Cupom_Fiscal { get; set; }
        public Nullable<double> Qtde { get; set; }
        public string Tanque { get; set; }
        public string Terceiro { get; set; }
        /// <summary>
        /// Valor and Valor_Diferença are decimals while Qtde is a double, so sums of quantity may
        /// carry binary rounding.
        /// </summary>
        public Nullable<decimal> Valor { get; set; }
        public Nullable<decimal> Valor_Diferença { get; set; }
        public Nullable<System.DateTime> SynchExport_Stamp { get; set; }
        public System.Guid Synch_ID { get; set; }
    
        public virtual Bombas Bombas { get; set; }
        public virtual Tanques Tanques { get; set; }
        public virtual Terceiros Terceiros { get; set; }
    }
}
