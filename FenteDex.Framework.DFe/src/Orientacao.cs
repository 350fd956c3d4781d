using System.ComponentModel;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Description holds the label shown, for example "80mm em A4" for Continuo_80mmEmA4.
    /// </summary>
    public enum Orientacao
    {
        [Description("Retrato")]
        Retrato,

        [Description("Paisagem")]
        Paisagem,

        [Description("80mm")]
        Continuo_80mm,

        [Description("80mm em A4")]
        Continuo_80mmEmA4,

        /// <summary>The landscape sheet under the name the stub text uses.</summary>
        Horizontal = Paisagem,

        [Description("58mm")]
        Bobina58mm = 4,

        // Other spellings the callers use.
        portrait = Retrato,
        Bobina80mm = Continuo_80mm,
    }
}
