using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Tabela de Ocorrencia de Contingencia da NFCe OffLine do PAF-ECF
    /// </summary>
    public class T035_ContingenciaOffLine_Ocorrencias
    {
        public int T035_ID { get; set; }

        /// <summary>
        /// Entry time is always required, while the exit time below may be left open.
        /// </summary>
        public DateTime T035_DataHoraEntrada { get; set; }

        [Required]
        [StringLength(200)]
        public string T035_Motivo { get; set; }

        /// <summary>
        /// Null while the contingency event has not yet ended; it is set once the event closes.
        /// </summary>
        public DateTime? T035_DataHoraSaida { get; set; }

    }
}
