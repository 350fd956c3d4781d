/*
 * Each member's Display text joins an equipment firmware version and a DLL version. Device holds
 * the DLL file name, which encodes the same version with underscores, as in 2_0_6_2 for v2.0.6.2.
 * Values 0 to 3 rise with the DLL version.
 */
using FenteDex.Framework.InfraStandard.Commons.Attributes;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Pos_VersionPTI
    {
        [PosAtt(Display = "***EQUIP*** POS MUXX v4.0.73.3 >= ***DLL*** PTI_DLL_v2.0.5.0", Device = "PTI_DLL_2_0_5_0.dll")]
        _001_v2_0_5_0 = 0,
        [PosAtt(Display = "***EQUIP*** POS MUXX v4.0.86.6 >= ***DLL*** PTI_DLL_v2.0.6.2", Device = "PTI_DLL_2_0_6_2.dll")]
        _001_v2_0_6_2 = 1,
        [PosAtt(Display = "***EQUIP*** POS MUXX v4.0.91.13 >= ***DLL*** PTI_DLL_v2.0.6.5", Device = "PTI_DLL_2_0_6_5.dll")]
        _001_v2_0_6_5 = 2,
        [PosAtt(Display = "***EQUIP*** POS MUXX v4.1.11.0 >= ***DLL*** PTI_DLL_v2.0.6.6", Device = "PTI_DLL_2_0_6_6.dll")]
        _001_v2_0_6_6 = 3,
    }
}
