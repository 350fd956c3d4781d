namespace FenteDex.Framework.InfraStandard.Model
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Command queue from the tills to the pump automation service (table
    /// [Configurações do PDV - Automação]). A row is pending while QtdeDeTentativas is 0 to 10
    /// and MsgRetorno is empty; the service writes MsgRetorno and sets -1 when done.
    /// </summary>
    public class Configuracoes_do_PDV_Automacao
    {
        public int Codigo { get; set; }

        [StringLength(50)]
        public string Comando { get; set; }

        [StringLength(3)]
        public string Bomba { get; set; }

        /// <summary>
        /// Value of the command (a price to set, or the totalizer read back).
        /// </summary>
        [Column(TypeName = "money")]
        public decimal Valor { get; set; }

        public System.DateTime DataHoraAgendamento { get; set; }

        public System.DateTime DataHoraParaReajuste { get; set; }

        public int QtdeDeTentativas { get; set; }

        public string MsgRetorno { get; set; }
    }
}
