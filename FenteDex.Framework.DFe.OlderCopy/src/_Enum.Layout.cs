/*
 * Layout enums; Orientacao members carry Description texts readable through reflection, while the
 * block-position and alignment enums rely only on implicit values starting at zero.
 */
using System.ComponentModel;

namespace FenteDex.Framework.DFe
{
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
    }

    public enum PosicaoBloco
    {
        Topo,
        Base
    }

    public enum AlinhamentoVertical
    {
        Topo,
        Centro,
        Base
    }

    public enum AlinhamentoHorizontal
    {
        Esquerda,
        Centro,
        Direita
    }
}
