/*
 * Adds the tax-information block: a single row with the tax situation text, ICMS base, rate,
 * amount, base-reduction percentage and ST amount, copied from the values CTe_ReadXml's Impostos
 * stored in Vm_CTe.
 */
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    public partial class IDocAux_CTe : IDocAux
    {
        private class CTe_BlocoCalculoImposto : BlocoBase
        {
            #region Propriedades
            public override PosicaoBloco Posicao
            {
                get
                {
                    return PosicaoBloco.Topo;
                }
            }
            public override string Cabecalho
            {
                get
                {
                    return "INFORMAÇÕES RELATIVAS AO IMPOSTO";
                }
            }
            #endregion

            #region Construtores
            /// <summary>
            /// Numbers are formatted to two decimals and right-aligned. Any value Impostos did not
            /// set for the chosen ICMS group prints whatever Vm_CTe already held. Widths follow the
            /// field order: 0 for the situation text and 5 for the rate and reduction columns.
            /// </summary>
            public CTe_BlocoCalculoImposto(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                AdicionarLinhaCampos()
                    .ComCampo("SITUAÇÂO TRIBUTARIA", ViewModel.Vm_CTe.SubstituicaoTributaria, AlinhamentoHorizontal.Esquerda)
                    .ComCampo("BASE DE CALCULO", Formatador.FormatarCasaDecimal(ViewModel.Vm_CTe.BC_Icms, 2), AlinhamentoHorizontal.Direita)
                    .ComCampo("ALIQ. ICMS", Formatador.FormatarCasaDecimal(ViewModel.Vm_CTe.Aliq_Icms, 2), AlinhamentoHorizontal.Direita)
                    .ComCampo("VALOR DO ICMS", Formatador.FormatarCasaDecimal(ViewModel.Vm_CTe.Valor_Icms, 2), AlinhamentoHorizontal.Direita)
                    .ComCampo("% RED. BC.", Formatador.FormatarCasaDecimal(ViewModel.Vm_CTe.Reducao_BC_Icms, 2), AlinhamentoHorizontal.Direita)
                    .ComCampo("ICMS ST", Formatador.FormatarCasaDecimal(ViewModel.Vm_CTe.ST_Icms, 2), AlinhamentoHorizontal.Direita)
                    .ComLarguras(0f, 15f, 5f, 15f, 5f, 15f);
            }
            #endregion
        }
    }
}
