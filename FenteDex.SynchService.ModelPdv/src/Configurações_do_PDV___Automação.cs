/*
 * Maps "Configurações do PDV - Automação", whose rows hold a command, a pump, a value, schedule
 * times, an attempt count and a return message.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Configurações do PDV - Automação")]
    public partial class Configurações_do_PDV___Automação
    {
        /// <summary>
        /// The key is named Codigo without an accent, unlike Código in other tables.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Codigo { get; set; }
        public string Comando { get; set; }
        public string Bomba { get; set; }
        /// <summary>
        /// Required columns, so a new row must set them or keep their C# defaults of zero and
        /// DateTime.MinValue.
        /// </summary>
        public decimal Valor { get; set; }
        public DateTime DataHoraAgendamento { get; set; }
        public DateTime DataHoraParaReajuste { get; set; }
        public int QtdeDeTentativas { get; set; }
        public string MsgRetorno { get; set; }
    }
}
