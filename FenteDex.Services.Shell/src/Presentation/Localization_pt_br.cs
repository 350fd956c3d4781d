using System.Resources;

namespace FenteDex.Framework.Presentation.GridView
{
    /// <summary>
    /// The pt-BR texts the grids read through the localization manager (Localization_pt_br.resx).
    /// </summary>
    internal class Localization_pt_br
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan is null)
                    resourceMan = new ResourceManager("FenteDex.Framework.Presentation.GridView.Localization_pt_br", typeof(Localization_pt_br).Assembly);
                return resourceMan;
            }
        }
    }
}
