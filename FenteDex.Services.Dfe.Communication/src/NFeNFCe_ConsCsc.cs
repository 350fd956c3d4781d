/*
 * Plain holder of a version string, a TipoOperacaoCSC value and a DadosCsc object, with no checks.
 */
using FenteDex.Framework.DFe.NF;

namespace FenteDex.Services.Dfe.Communication
{
    public class NFeNFCe_ConsCsc
    {
        public string Versao { get; set; }

        public TipoOperacaoCSC EnumTipoOp { get; set; }

        public DadosCsc DadosCsc { get; set; }
    }
}
