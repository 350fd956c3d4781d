namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Till settings (table [Configurações do PDV]); the first row is the one read.
    /// </summary>
    public class Configuracoes_do_PDV
    {
        public int ID { get; set; }

        /// <summary>
        /// Text printed on fiscal receipts.
        /// </summary>
        public string MensagemPromocional { get; set; }
    }
}
