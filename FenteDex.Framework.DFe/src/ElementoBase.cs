using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// A drawable with a style. On A4 layouts (PossuiContorno) its box is outlined.
    /// </summary>
    public abstract class ElementoBase : DrawableBase
    {
        protected ElementoBase(Estilo estilo, DanfeViewModel viewModel) : base(viewModel)
        {
            Estilo = estilo;
            PossuiContorno = viewModel != null && viewModel.PossuiContorno;
        }

        public Estilo Estilo { get; protected set; }

        public virtual bool PossuiContorno { get; set; }

        /// <summary>Table of an element that continues across pages; null for other elements.</summary>
        public virtual Blocos.Tabela Tabela { get; set; }

        /// <summary>False while an element that spans pages still has rows to draw.</summary>
        public virtual bool CompletamenteDesenhada => true;

        public override void Draw(Gfx gfx)
        {
            if (PossuiContorno && Width > 0 && Height > 0)
                gfx.StrokeRectangle(BoundingBox, 0.25f);
        }
    }
}
