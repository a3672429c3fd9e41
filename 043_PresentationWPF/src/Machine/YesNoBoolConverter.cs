/*
 * Converts a bool to localized "Yes"/"No" text and converts that text back to a bool.
 */
namespace Presentation.WPF.Machine
{
    using System;

    using Kernel.dotnet;

    public class YesNoBoolConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            HN_Localization localization = new HN_Localization("WU_MACHINE");
            // Any value that is not a true bool, including null, shows as "No".
            if (!(value is bool) || (bool)value == false)
                return localization.Translate(56, "__No");
            return localization.Translate(55, "__Yes");
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            HN_Localization localization = new HN_Localization("WU_MACHINE");
            // Only text exactly equal to the translated "Yes" gives true; any other text,
            // including null or different casing, gives false.
            return (value != null && value.ToString() == localization.Translate(55, "__Yes"));
        }  
      }
}
