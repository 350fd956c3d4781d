/*
 * WPF one-way value converter that shows an element when the bound value is true and collapses it
 * when false; converting back always throws.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace FenteDex.Services.Dfe.Communication.Converters
{
  public class BoolToVisibility : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The value is cast directly, so a null or non-bool source throws here instead of being
      // treated as false.
      return ((bool)value) ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
