using System.Drawing;

namespace FenteDex.Admin.Bases.Properties
{
    /// <summary>
    /// The button icons of the grid screen. The image files are not in the tree, so each icon is a
    /// blank (transparent) 16x16 placeholder.
    /// </summary>
    internal static class Resources
    {
        static Bitmap Blank() => new Bitmap(16, 16);

        internal static Bitmap actions => Blank();
        internal static Bitmap add => Blank();
        internal static Bitmap close => Blank();
        internal static Bitmap edit => Blank();
        internal static Bitmap excel => Blank();
        internal static Bitmap pdf => Blank();
        internal static Bitmap print => Blank();
        internal static Bitmap refresh => Blank();
        internal static Bitmap trash => Blank();
    }
}
