namespace FenteDex.Framework.DFe.NF
{
    /// <summary>
    /// All values are strings, so any number formatting is left to the caller.
    /// </summary>
    public class NFe_I52
    {
        /// <summary>
        /// Número do Registro de Exportação
        /// </summary>
        public string nRE { get; set; }

        /// <summary>
        /// Chave de Acesso da NF-e recebida para exportação
        /// </summary>
        public string chNFe { get; set; }

        /// <summary>
        /// Quantidade do item realmente exportado
        /// *Obs: Verificar campo Qtd Commercial
        /// </summary>
        public string qExport { get; set; }
    }
}
