namespace FenteDex.Framework.DFe.NF
{
    /// <summary>
    /// Values are strings, written exactly as the caller formats them.
    /// </summary>
    public class NFe_LA07
    {
        /// <summary>
        /// Base de cálculo da CIDE
        /// </summary>
        public string qBCProd { get; set; }

        /// <summary>
        /// Alíquota da CIDE (em reais)
        /// </summary>
        public string vAliqProd { get; set; }

        /// <summary>
        /// Valor da CIDE
        /// </summary>
        public string vCIDE { get; set; }
    }
}
