namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum TipoDeDocumentoIDEnum 
    {
        /// <summary>
        /// Zero is the default of an unset field, so such a field reads as Unknown.
        /// </summary>
        Unknown = 0,
        CPF = 1,
        CNPJ = 2
    }
}
