namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Payable (table [Contas a Pagar]); the two sync fields are mapped only in the modes that
    /// synchronize.
    /// </summary>
    public class Contas_a_Pagar
    {
        public int Codigo { get; set; }

        [StringLength(12)]
        public string Plano_Conta { get; set; }

        public Nullable<int> C023_ID { get; set; }

        public Nullable<System.DateTime> SynchPS_Stamp { get; set; }

        public System.Guid Synch_ID { get; set; }

        public virtual C023_TipoDoc_CtasPagar C023_TipoDoc_CtasPagar { get; set; }

        public virtual Plano_de_Contas Plano_de_Contas { get; set; }
    }
}
