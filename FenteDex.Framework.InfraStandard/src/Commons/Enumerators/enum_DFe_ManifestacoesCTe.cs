/*
 * Plain ordinals 0 to 4; the names echo members of enum_DFe_EventosDocFiscal, whose values are
 * six-digit codes instead.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_DFe_ManifestacoesCTe
    {
        RegistroMultimodal = 0,
        InformacoesGTV = 1,
        ComprovanteEntrega = 2,
        CancelamentoComprovante = 3,
        ServicoEmDesacordo = 4
    }
}
