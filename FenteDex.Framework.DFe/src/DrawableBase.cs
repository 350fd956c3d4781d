/*
 * Gives page items a settable position and size. The layout containers set X, Y and Width on their
 * children before calling Draw. BoundingBox, Location and Size are rebuilt from those four values
 * on every read.
 */
using System.Drawing;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Anything placed on a page: a position and a size in millimetres, and a Draw step.
    /// </summary>
    public abstract class DrawableBase
    {
        protected DrawableBase(DanfeViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public DanfeViewModel ViewModel { get; protected set; }

        public float X { get; set; }

        public float Y { get; set; }

        public virtual float Width { get; set; }

        public virtual float Height { get; set; }

        public RectangleF BoundingBox => new RectangleF(X, Y, Width, Height);

        public PointF Location => new PointF(X, Y);

        public SizeF Size => new SizeF(Width, Height);

        public void SetPosition(float x, float y)
        {
            X = x;
            Y = y;
        }

        public void SetPosition(PointF p) => SetPosition(p.X, p.Y);

        public void SetSize(SizeF s)
        {
            Width = s.Width;
            Height = s.Height;
        }

        /// <summary>
        /// Draws nothing by default. Overrides read BoundingBox at the moment of drawing, so the
        /// position and size must be set before the call.
        /// </summary>
        public virtual void Draw(Gfx gfx)
        {
        }
    }
}
