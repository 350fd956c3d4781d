/*
 * Draws a block's title line. The constructor sizes the line from the block heading font plus the
 * top padding. Draw outlines nothing and writes the text upper-cased on the baseline, inset by the
 * style paddings.
 */
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// The title line above a block, in upper case and without an outline.
    /// </summary>
    public class CabecalhoBloco : ElementoBase
    {
        public CabecalhoBloco(DanfeViewModel viewModel, Estilo estilo, string cabecalho, AlinhamentoHorizontal alinhamento = AlinhamentoHorizontal.Esquerda) : base(estilo, viewModel)
        {
            Cabecalho = cabecalho ?? string.Empty;
            Alinhamento = alinhamento;
            PossuiContorno = false;
            // The height is fixed here from the style, so changing the font or the padding later
            // does not resize the line.
            Height = estilo.FonteBlocoCabecalho.AlturaLinha + estilo.PaddingSuperior;
        }

        public string Cabecalho { get; set; }

        public AlinhamentoHorizontal Alinhamento { get; set; }

        public override void Draw(Gfx gfx)
        {
            base.Draw(gfx);
            gfx.DrawString(Cabecalho.ToUpper(), BoundingBox.InflatedRetangle(Estilo.PaddingSuperior, 0, Estilo.PaddingHorizontal), Estilo.FonteBlocoCabecalho, Alinhamento, AlinhamentoVertical.Base);
        }
    }
}
