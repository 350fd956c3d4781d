namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Ordinals from 0. EM_PROCESSAMENTO is the default value.
    /// </summary>
    public enum enum_DW_Status_Devolucao
    {
        EM_PROCESSAMENTO = 0,
        DEVOLVIDO = 1,
        NAO_REALIZADO = 2
    }
}
