// Compile-only stand-in for Telerik UI for WPF (not served): LocalizationManager, where the shell
// sets the resources its grids read their captions from.
using System.Resources;

namespace Telerik.Windows.Controls
{
    public static class LocalizationManager
    {
        public static ResourceManager DefaultResourceManager { get; set; }
    }
}
