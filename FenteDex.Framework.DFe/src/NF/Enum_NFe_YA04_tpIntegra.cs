/*
 * Values are set explicitly to 1 and 2, so the default value 0 matches no member.
 */
namespace FenteDex.Framework.DFe.NF
{
    public enum Enum_NFe_YA04_tpIntegra
    {
        PagamentoIntegrado = 1,
        PagamentoNaoIntegrado = 2
    }
}
