using System.Drawing;

namespace FenteDex.Framework.InfraStandard.Commons.Extensions
{
    /// <summary>
    /// Layout steps of the DANFE/DACTE drawing: what is left of a box after a strip is taken off.
    /// </summary>
    public static class rectangles
    {
        public static RectangleF CutTop(this RectangleF r, float height)
        {
            return new RectangleF(r.X, r.Y + height, r.Width, r.Height - height);
        }

        public static RectangleF CutLeft(this RectangleF r, float width)
        {
            return new RectangleF(r.X + width, r.Y, r.Width - width, r.Height);
        }
    }
}
