/*
 * Renders a byte array as uppercase hexadecimal text, two digits per byte with no separator; any
 * other input gives null, and no unit is reported.
 */
using System;
using System.Globalization;
using System.Linq;

namespace BelteDex.JamLogic.Model.Converters
{
    public class BinaryConverter : IModelValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || !(value is byte[]))
            {
                return null;
            }

            var s = string.Empty;
            // For example, bytes 0x0A and 0xFF give "0AFF", and an empty array returns the empty
            // seed.
            return ((byte[])value).Aggregate(s, (current, t) => current + $"{t:X2}");
        }

        public string GetUnit(CultureInfo culture)
        {
            return string.Empty;
        }
    }
}
