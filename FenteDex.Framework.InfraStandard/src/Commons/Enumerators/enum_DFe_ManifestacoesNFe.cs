/*
 * Manifestation states as ordinals 0 to 4, with NaoManifestada as the zero default.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_DFe_ManifestacoesNFe
    {
        NaoManifestada = 0,
        Confirmacao = 1,
        Desconhecimento = 2,
        NaoRealizada = 3,
        Ciencia = 4
    }
}
