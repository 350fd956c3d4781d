// Compile-only stand-in for Telerik UI for WPF (not served): the controls the suite's XAML names
// (RadButton, RadComboBox, RadListBox, RadMaskedCurrencyInput, RadMaskedTextInput), each the plain
// WPF control it extends, and the telerik XAML namespace mapped onto them.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class RadButton : Button { }

    public class RadComboBox : ComboBox { }

    public class RadListBox : ListBox { }

    public class RadMaskedTextInput : TextBox { }

    public class RadMaskedCurrencyInput : TextBox { }
}
