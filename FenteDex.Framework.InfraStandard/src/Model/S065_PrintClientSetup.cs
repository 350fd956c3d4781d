/*
 * Holds print settings for one station and operating-system user, with two optional flags and a
 * free-length text of mobile stations.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S065_PrintClientSetup
    {
        public int S065_ID { get; set; }

        [Required]
        [StringLength(250)]
        public string S065_Estacao { get; set; }

        /// <summary>
        /// A nullable bool has three states: true, false, or null when nothing is set.
        /// </summary>
        public bool? S065_NFe_Is80mm { get; set; }

        [Required]
        [StringLength(40)]
        public string S065_UsuarioSO { get; set; }

        public string S065_MobileStations { get; set; }

        public bool? S065_IsEscPos { get; set; }
    }
}
