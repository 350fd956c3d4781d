/*
 * Entity recording a note number with its model id, timestamp and T010_IsInutilizado flag, linked
 * to one Modelo_Notas_Fiscais row.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public partial class T010_NumerosDeNFEmitidas
    {
        public int T010_ID { get; set; }

        [StringLength(6)]
        public string IDModelo { get; set; }

        public DateTime T010_DataHora { get; set; }

        public bool T010_IsInutilizado { get; set; }

        public virtual Modelo_Notas_Fiscais Modelo_Notas_Fiscais { get; set; }
    }
}
