using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// The description of Espera is "EmEspera", which differs from the member name. Parsing must
    /// use the same source, name or description, that produced the text.
    /// </summary>
    public enum enum_DW_Status
    {
        [Description("Nenhum")]
        Nenhum = 0,

        [Description("EmAberto")]
        EmAberto = 1,

        [Description("Concluida")]
        Concluida = 2,

        [Description("Cancelada")]
        Cancelada = 3,

        [Description("EmEspera")]
        Espera = 4
    }
}
