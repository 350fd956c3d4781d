/*
 * Document layouts with explicit numbers, so reordering the members does not change their values.
 */
namespace FenteDex.Framework.Infra.Enums.DFe
{
    public enum DanfeServiceDocType
    {
        NFe_Retrato = 0,
        NFe_Paisagem = 1,
        NFe_80mm = 2,
        NFCe_Normal = 3,
        NFCe_80mm = 4,
        CCe = 5
    }
}
