/*
 * Builds the cargo-information block. Content is added only when the view model's orientation is
 * in Utils.OrientacaoA4: a row with predominant product, other cargo characteristics and cargo
 * value, then a single row holding one field per load quantity.
 */
using System.Collections.Generic;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    public partial class IDocAux_CTe : IDocAux
    {
        private class CTe_BlocoCarga : BlocoBase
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
                    return "INFORMAÇÕES DA CARGA";
                }
            }
        
            #endregion

            #region Construtores
            public CTe_BlocoCarga(DanfeViewModel viewModel, Estilo campoEstilo) : base(viewModel, campoEstilo)
            {
                // Outside those orientations, no rows are added.
                if (Utils.OrientacaoA4.Contains(ViewModel.Orientacao))
                {
                    AdicionarLinhaCampos()
                        .ComCampo("Produto Predominante", ViewModel.Vm_CTe.ProdutoPredominante, AlinhamentoHorizontal.Esquerda)
                        .ComCampo("Outras Caracteristicas da Carga", ViewModel.Vm_CTe.OutrasCaractDaCarga, AlinhamentoHorizontal.Esquerda)
                        .ComCampo("Valor Total da Mercadoria", Formatador.FormatarCasaDecimal(ViewModel.Vm_CTe.ValorDaCarga, 2), AlinhamentoHorizontal.Direita)
                        .ComLarguras(0f, 30f, 18f);

                    List<Campo> campos = new List<Campo>();
                    foreach (QuantidadeValorViewModel item in ViewModel.Vm_CTe.CargaQtdes)
                    {
                        // Each quantity prints as "code - measure type => quantity" with the
                        // #,0.00## pattern. A unit code read from 01 shows as 1, and a quantity of
                        // 10 keeps two decimals.
                        campos.Add(new Campo("Unidade/Quantidade", string.Format("{0} - {1} => {2}", item.CodigoDaUnidade, item.TipoMedicao, Formatador.Formatar(item.QtdeCarga, "#,0.00##")), Estilo, AlinhamentoHorizontal.Esquerda));
                    }

                    // All quantities share one row with equal widths, however many there are.
                    AdicionarLinhaCampos().ComCampos(campos).ComLargurasIguais();
                }
            }

            #endregion
        }
    }
}
