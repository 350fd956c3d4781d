/*
 * Modal codes 1 to 6; the default value zero matches no named member.
 */
namespace FenteDex.Framework.DFe
{
    public enum CteModal
    {
        Rodoviario    = 1,
        Aereo         = 2,
        Aquaviario    = 3,
        Ferroviario   = 4,
        Dutoviario    = 5,
        Multimodal    = 6
    }
}
