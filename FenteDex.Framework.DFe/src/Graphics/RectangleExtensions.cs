using System.Drawing;

namespace FenteDex.Framework.DFe.Graphics
{
    /// <summary>
    /// Rectangle helpers for the layouts; all values are in millimetres.
    /// </summary>
    public static class RectangleExtensions
    {
        /// <summary>Shrinks the rectangle by the same amount on every side.</summary>
        public static RectangleF InflatedRetangle(this RectangleF rect, float valor) => rect.InflatedRetangle(valor, valor, valor);

        /// <summary>Shrinks the rectangle: topo from the top, base_ from the bottom, horizonal from each side.</summary>
        public static RectangleF InflatedRetangle(this RectangleF rect, float topo, float base_, float horizonal)
        {
            return new RectangleF(rect.X + horizonal, rect.Y + topo, rect.Width - 2 * horizonal, rect.Height - topo - base_);
        }
    }
}
