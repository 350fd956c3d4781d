namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Itens da nota fiscal.
    /// </summary>
    public class NotasFiscais_Itens
    {
        /// <summary>
        /// ID da nota fiscal.
        /// </summary>
        public int Codigo_NF { get; set; }

        /// <summary>
        /// ID da venda no PDV.
        /// </summary>
        public int Codigo_Venda { get; set; }

        /// <summary>
        /// The parent invoice, linked through Codigo_NF. Each item row joins an invoice to a
        /// point-of-sale sale through Codigo_Venda. The class has no single key property of its
        /// own, so the mapping has to supply the key.
        /// </summary>
        public virtual NotasFiscais_Movimentos NotasFiscais_Movimentos { get; set; }
    }
}
