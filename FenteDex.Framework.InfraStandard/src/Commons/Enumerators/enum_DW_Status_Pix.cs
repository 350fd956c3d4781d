using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Names follow the status text in upper case. Values 2 and 3 are two spellings with the same
    /// description, so both display alike.
    /// </summary>
    public enum enum_DW_Status_Pix
    {

        [Description("Ativa")]
        ATIVA = 0,

        [Description("Concluida")]
        CONCLUIDA = 1,

        [Description("Removida_Recebedor")]
        REMOVIDA_PELO_USUARIO_RECEBEDOR = 2,

        [Description("Removida_Recebedor")]
        REMOVIDO_PELO_USUARIO_RECEBEDOR = 3,

        [Description("Removida_Pagadors")]
        REMOVIDA_PELO_PSP = 4,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Description("Removida_Pagadors")]
        Removida_Pelo_PSP = REMOVIDA_PELO_PSP,
    }
}
