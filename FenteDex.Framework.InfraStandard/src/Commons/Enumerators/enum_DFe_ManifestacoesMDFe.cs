/*
 * Two plain ordinals, Encerrada 0 and IncluidoFormaPgto 1, with no attributes.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_DFe_ManifestacoesMDFe
    {
        Encerrada = 0,
        IncluidoFormaPgto = 1
    }
}
