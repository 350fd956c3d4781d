/*
 * Maps a row of T004_AtivacoesDeProdutos, keyed by C003_ID, C006_ID and R007_ID, that records
 * three DateTime values and two flags.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.UpdateService.Model
{
    public class T004_AtivacoesDeProdutos
    {
        /// <summary>
        /// Only one row can exist for each combination of the three IDs, and Order fixes their
        /// sequence in the key.
        /// </summary>
        [Key, Column(Order = 0)]
        public int C003_ID { get; set; }

        [Key, Column(Order = 1)]
        public int C006_ID { get; set; }

        [Key, Column(Order = 2)]
        public int R007_ID { get; set; }

        public DateTime T004_DataDeExpiracaoAnterior { get; set; }

        public DateTime T004_DataDeExpiracaoAtual { get; set; }

        public DateTime T004_DataHora_Movimento { get; set; }

        public bool T004_IsCarencia { get; set; }

        public bool T004_IsWSLicense { get; set; }
    }
}
