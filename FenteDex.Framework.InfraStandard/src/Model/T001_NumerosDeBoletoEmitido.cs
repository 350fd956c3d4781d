/*
 * Holds one numbered record tied to a required six-character IDModelo, with a timestamp, an int
 * number, an int key and a navigation property to Modelo_Boletos_Bancarios.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class T001_NumerosDeBoletoEmitido
    {
        [Required]
        [StringLength(6)]
        public string IDModelo { get; set; }

        public DateTime T001_DataHora { get; set; }

        /// <summary>
        /// Required does not change validation on a non-nullable int: an unset number reads as 0
        /// and still passes.
        /// </summary>
        [Required]
        public int T001_Numero { get; set; }

        public int T001_ID { get; set; }

        public virtual Modelo_Boletos_Bancarios Modelo_Boletos_Bancarios { get; set; }
    }
}
