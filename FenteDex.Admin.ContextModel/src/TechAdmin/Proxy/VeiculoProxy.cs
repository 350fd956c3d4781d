/*
 * Flat data holder for a vehicle record. Most fields carry the C021_ prefix. C039_ID, S014_ID and
 * S026_ID are integer identifiers with other prefixes. It has no attributes or behavior.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin.Proxy
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class VeiculoProxy
    {
        public int C021_ID { get; set; }
        public short C021_AnoFabricacao { get; set; }
        public short C021_AnoModelo { get; set; }
        public string C021_Chassi { get; set; }
        /// <summary>
        /// This is a non-nullable DateTime, so an unset value reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime C021_DataVectoGarantia { get; set; }
        public bool C021_IsDesativado { get; set; }
        public bool C021_IsNaGarantia { get; set; }
        public bool C021_IsQuitado { get; set; }
        public bool C021_IsRastreador { get; set; }
        public string C021_Motor { get; set; }
        public string C021_Observacoes { get; set; }
        public string C021_Placa { get; set; }
        public string C021_Renavam { get; set; }
        public int C039_ID { get; set; }
        public int S014_ID { get; set; }
        public int S026_ID { get; set; }

    }
}
