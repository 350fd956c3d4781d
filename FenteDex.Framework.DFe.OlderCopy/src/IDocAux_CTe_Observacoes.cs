/*
 * Adds the general-observations block at the page base, showing Vm_CTe.Observacoes as a single
 * simple-text element.
 */
using org.pdfclown.documents;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    public partial class IDocAux_CTe : IDocAux
    {
        /// <summary>
        /// Classe do BlocoObservacoes Geras
        /// </summary>
        private class CTe_BlocoObservacoes : BlocoBase
        {
            #region Propriedades

            public override PosicaoBloco Posicao
            {
                get
                {
                    return PosicaoBloco.Base;
                }
            }

            public override string Cabecalho
            {
                get
                {
                    return "Observações Gerais";
                }
            }

            #endregion

            #region Contrutores

            public CTe_BlocoObservacoes(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                // The text is top-left aligned and 7-point, in a row AlturaPadrão − 3 high. For a
                // normal CT-e, CTe_ReadXml sets Observacoes to an empty string, so the text is
                // blank.
                MainVerticalStack.Add(new TextoSimples(Estilo, viewModel.Vm_CTe.Observacoes)
                { Height = LinhaCampos.AlturaPadrão - 3, AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda, AlinhamentoVertical = AlinhamentoVertical.Topo, TamanhoFonte = 7 });
            }

            #endregion

            public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
            {
                base.Draw(gfx, PossuiContorno, danfe);
            }
        }
    }
}
