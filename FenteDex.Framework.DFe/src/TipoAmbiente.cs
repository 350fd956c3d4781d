/*
 * Byte-backed enum with explicit values 1 and 2, so the default 0 matches no member.
 */
namespace FenteDex.Framework.DFe
{
    public enum TipoAmbiente : byte
    {
        Producao = 1,
        Homologacao = 2
    }
}
