using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Presentation.WPF.Email.View
{
  /// <summary>
  /// Shows an address list of the e-mail view model as one text, the addresses separated by ';',
  /// and reads the text typed back into the list, each address as typed.
  /// </summary>
  public class AddressListConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      IEnumerable<string> addresses = value as IEnumerable<string>;
      return addresses == null ? "" : string.Join(";", addresses);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return ((string)value ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
    }
  }
}
