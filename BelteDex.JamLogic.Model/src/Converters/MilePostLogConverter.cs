/*
 * Formats float mile post values for display, ignoring the culture and reporting no unit.
 */
using System;
using System.Globalization;

namespace BelteDex.JamLogic.Model.Converters
{
    public class MilePostLogConverter : IModelValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not float)
            {
                return value;
            }

            var f = (float)value;
            if (f < 0)
            {
                return string.Empty;
            }

            // Rounds through text to at most two decimals, so 3.14159f becomes "3.14" and is
            // returned as the double 3.14. Negative values have already become empty strings
            // above, and non-floats, including null, pass through unchanged.
            return double.Parse(((float)value).ToString("0.##"));
        }

        public string GetUnit(CultureInfo culture)
        {
            return string.Empty;
        }
    }
}
