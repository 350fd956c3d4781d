namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Ordinals from 0. EM_PROCESSAMENTO is the default value.
    /// </summary>
    public enum enum_DW_Status_Devolucao
    {
        EM_PROCESSAMENTO = 0,
        DEVOLVIDO = 1,
        NAO_REALIZADO = 2,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        EmProcessamento = EM_PROCESSAMENTO,
        NaoRealizado = NAO_REALIZADO,
        Sucesso = DEVOLVIDO,
    }
}
