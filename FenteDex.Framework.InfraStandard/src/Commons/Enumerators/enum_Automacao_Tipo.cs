/*
 * Automation device kinds, numbered 0 to 3 in declaration order, each with a Description text to
 * show in place of the member name.
 */
using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators {
    public enum enum_Automacao_Tipo {
        [Description("Super Gerente")]
        SuperManager,
        [Description("Tank Monitor")]
        TankMonitor,
        [Description("Placar Eletronico")]
        PlacarEletronico,
        [Description("Twc")]
        Twc
    }
}
