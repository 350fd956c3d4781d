/*
 * Display modes, each with a PosAtt text. No values are given, so _001_Apagar is 0 and _006_Troco
 * is 5, not the numbers in the names.
 */
using FenteDex.Framework.InfraStandard.Commons.Attributes;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Equip_GertecA112_DisplaysTipos
    {
        [PosAtt(Display = "Apagar")]
        _001_Apagar,

        [PosAtt(Display = "Nenhuma")]
        _002_Nenhuma,

        [PosAtt(Display = "Unidade")]
        _003_Unidade,

        [PosAtt(Display = "Total")]
        _004_Total,

        [PosAtt(Display = "Pago")]
        _005_Pago,

        [PosAtt(Display = "Troco")]
        _006_Troco
    }
}
