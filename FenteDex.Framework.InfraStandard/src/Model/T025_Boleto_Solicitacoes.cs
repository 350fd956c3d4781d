namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Request on an issued slip (T018_ID), one per type and station, optionally tied to a
    /// remittance (T004_ID).
    /// </summary>
    public class T025_Boleto_Solicitacoes
    {
        public int T025_Tipo { get; set; }

        [StringLength(50)]
        public string T025_Estacao { get; set; }

        public int T018_ID { get; set; }

        public Nullable<int> T004_ID { get; set; }

        public virtual T004_RemessaDeBoletoEmitido T004_RemessaDeBoletoEmitido { get; set; }
    }
}
