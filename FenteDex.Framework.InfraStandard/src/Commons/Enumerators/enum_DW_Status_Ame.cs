/*
 * Maps status words to Portuguese Description texts; CANCELED and CANCELLED are separate values, 2
 * and 3, that share the label Cancelado.
 */
using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_DW_Status_Ame
    {
        [Description("Autorizado")]
        AUTHORIZED = 0,

        [Description("Negado")]
        DENIED = 1,

        [Description("Cancelado")]
        CANCELED = 2,

        [Description("Cancelado")]
        CANCELLED = 3,

        [Description("Capturado")]
        CAPTURED = 4,

        [Description("Sucesso")]
        SUCCESS = 5,

        [Description("Estornado")]
        REFUNDED = 6
    }
}
