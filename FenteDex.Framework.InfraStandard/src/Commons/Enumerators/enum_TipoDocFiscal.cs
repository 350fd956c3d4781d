using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Values 0 and 1 match NFe and NFCe in enum_BeltaDex_T039_EscPos.
    /// </summary>
    public enum enum_TipoDocFiscal
    {
        [Display(Name = "NFe")]
        NFe = 0,
        [Display(Name = "NFCe")]
        NFCe = 1
    }
}
