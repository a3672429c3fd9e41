/*
 * Two one-way WPF converters for availability display: CellAvailabilityConverter takes a
 * DataGridCell and reads the "Availability" text of the DataRowView behind it, and
 * CellAvailabilityTooltipConverter turns such an availability string into a localized message. The
 * tooltip converter checks fixed codes ("OK", "NO" and several "ERR(...)" forms) in sequence and
 * returns the raw string for any code it does not list. Neither converter supports converting
 * back.
 */
using Kernel.dotnet;
using System;

namespace Presentation.WPF.SumList.Converters
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// The binding must hand over the cell itself, not its content, because the value is read from
    /// the row behind the cell rather than from the bound value.
    /// </summary>
    public class CellAvailabilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Get the data context as a DataRowView
            if (!(value is DataGridCell cell))
                return null;

            // Cells whose DataContext is not a DataRowView, such as the new-item placeholder row,
            // give null.
            if (!(cell.DataContext is DataRowView rowView))
                return null;

            // A DBNull value gives null, but a table without an Availability column
            // throws.
            string availabilityValue = rowView.Row["Availability"] as string;

            // Also null when the column holds a non-string value, because the "as" cast does not
            // throw.
            return availabilityValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Not required for one-way binding
            throw new NotSupportedException();
        }
    }

    public class CellAvailabilityTooltipConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null availability gives no tooltip, so cells without a value show nothing on
            // hover.
            if (value == null)
            {
                return null;
            }

            // A new localization object is created on every conversion; each Translate call takes
            // a numeric key and a default text.
            HN_Localization localization = new HN_Localization("SUM_LIST");

            // A direct cast, so a non-string input throws InvalidCastException instead of falling
            // through.
            var availabilityValue = (string)value;
            // Comparisons are exact and case-sensitive, so "ok" matches no branch and is returned
            // unchanged.
            if (availabilityValue == "OK")
            {
                return localization.Translate(62, "__Item is available");
            }
            else if (availabilityValue == "NO")
            {
                return localization.Translate(63, "__Item is not available for now");
            }
            //M3 errors
            else if (availabilityValue == "ERR(406(V1))")
            {
                return localization.Translate(64, "__Item is marked for deletion");
            }
            else if (availabilityValue == "ERR(004(ZCOMALU))")
            {
                return localization.Translate(65, "__Item is not available for internet sales");
            }
            else if (availabilityValue == "ERR(382(V1))")
            {
                return localization.Translate(66, "__Item is not defined for current sales org");
            }
            else if (availabilityValue == "ERR(005(ZCOMALU))" || availabilityValue == "ERR(011(ZCOMALU))" || availabilityValue == "ERR(012(ZCOMALU))" || availabilityValue == "ERR(012(ZOE))" || availabilityValue == "ERR(012(ZOE))")
            {
                return localization.Translate(67, "__Configuration data inconsistency");
            }
            else if (availabilityValue == "ERR(028(V1))")
            {
                return localization.Translate(68, "__Item is not available for sales");
            }
            else if (availabilityValue == "ERR(305(M3))")
            {
                return localization.Translate(69, "__Item doesn't exist or is not activated");
            }
            else if (availabilityValue == "ERR(351(M3))")
            {
                return localization.Translate(70, "__Item is not maintened in given plant");
            }
            else if (availabilityValue == "ERR(328(MM))")
            {
                return localization.Translate(71, "__Quantities cannot be converted for the item");
            }
            //Web services errors
            else if (availabilityValue == "ERR(001(HTTP))" || availabilityValue == "ERR(000(WEBSERVICE))")
            {
                return localization.Translate(72, "__Something went wrong on server side. Please, contact the support.");
            }
            else if (availabilityValue == "ERR(000(TOKEN))")
            {
                return localization.Translate(73, "__Software must be restarted");
            }

            // Unlisted codes are shown as they are, e.g. "ERR(999(X))" becomes the tooltip text
            // itself.
            return availabilityValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Not required for one-way binding
            throw new NotSupportedException();
        }
    }
}
