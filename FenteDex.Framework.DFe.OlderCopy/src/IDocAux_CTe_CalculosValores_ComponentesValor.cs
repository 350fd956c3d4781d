/*
 * Builds the value-components block: ten numbered name/value slots laid out as five two-row
 * columns, then a column with the total service value and the amount to receive. The slot rows use
 * the static IDocAux_CTe.EstiloModificado, so BaseDoc must already exist when this block is
 * constructed, as it does when Bloco_Todos builds it.
 */
using System.Collections.Generic;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    public partial class IDocAux_CTe : IDocAux
    {
        private class CTe_BlocoComponentesValor : BlocoBase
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
                    return "COMPONENTES DO VALOR DA PRESTAÇÃO DE SERVIÇO";
                }
            }
            #endregion

            #region Construtores
            public CTe_BlocoComponentesValor(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                List<VerticalStack> StackComposicao = new List<VerticalStack> { };
                // Ten slots give five columns. The row below indexes StackComposicao[0] to [4], so
                // a total under 10 would make those indexes fail, and components past the tenth
                // are never shown.
                int total = 10;
                int j = 0;
                // Each pass fills list positions j and j+1 and labels them j+1 and j+2. For
                // example, the third pass has j = 4 and shows slots 5 and 6.
                for (int i = 0; i < total / 2; i++)
                {
                    FlexibleLine linha1 = new LinhaCampos(IDocAux_CTe.EstiloModificado) { Height = LinhaCampos.AlturaPadrão - 3 }
                            .ComCampo(string.Format("{0}. Nome => Valor", j + 1), GetValueComposition(ViewModel.Vm_CTe.ComposicaoServico, j), AlinhamentoHorizontal.Esquerda).ComLarguras(0);
                    FlexibleLine linha2 = new LinhaCampos(IDocAux_CTe.EstiloModificado) { Height = LinhaCampos.AlturaPadrão - 3 }
                            .ComCampo(string.Format("{0}. Nome => Valor", j + 2), GetValueComposition(ViewModel.Vm_CTe.ComposicaoServico, j + 1), AlinhamentoHorizontal.Esquerda).ComLarguras(0);
                    VerticalStack box1 = new VerticalStack();
                    box1.Add(linha1, linha2);

                    StackComposicao.Add(box1);

                    j += 2;
                }
                Campo cValorTotalServico = new Campo("Valor Total do Serviço", Formatador.FormatarCasaDecimal(ViewModel.Vm_CTe.ValorDoServico,2), Estilo, AlinhamentoHorizontal.Direita);
                Campo cValorReceber = new Campo("Valor a Receber", Formatador.FormatarCasaDecimal(ViewModel.Vm_CTe.ValorReceber,2), Estilo, AlinhamentoHorizontal.Direita);
                VerticalStack vertServ = new VerticalStack();
                vertServ.Add(cValorTotalServico, cValorReceber);

                // The row height comes from the totals stack; the five slot columns get width 17
                // each and the totals column gets 0.
                FlexibleLine linhaPrincipal = new FlexibleLine() { Height = vertServ.Height }.ComElemento(StackComposicao[0])
                        .ComElemento(StackComposicao[1])
                        .ComElemento(StackComposicao[2])
                        .ComElemento(StackComposicao[3])
                        .ComElemento(StackComposicao[4])
                        .ComElemento(vertServ).ComLarguras(17f, 17f, 17f, 17f, 17f, 0f);

                MainVerticalStack.Add(linhaPrincipal);
            }
            /// <summary>
            /// Returns an empty string for any index past the end of the list. A CT-e with a single
            /// component therefore fills slot 1 with "Nome =&gt; value" at two decimals and leaves
            /// slots 2 to 10 blank.
            /// </summary>
            private string GetValueComposition(List<QuantidadeValorViewModel> data, int index)
            {
                if (data.Count <= index)
                {
                    return string.Empty;
                }
                return data[index].Nome + " => " + Formatador.FormatarCasaDecimal(data[index].Valor, 2);
            }
            #endregion
        }
    }
}
