namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Bank slip issued to a customer from a slip template (Modelo_Boletos_Bancarios).
    /// </summary>
    public class T018_BoletosEmitidos
    {
        public int T018_ID { get; set; }

        [StringLength(6)]
        public string IDModelo { get; set; }

        [StringLength(6)]
        public string IDCliente { get; set; }

        public virtual Modelo_Boletos_Bancarios Modelo_Boletos_Bancarios { get; set; }

        public virtual Clientes Clientes { get; set; }
    }
}
