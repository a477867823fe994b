/*
 * Converts speeds between km/h and miles per hour for en-US and en-GB, using the thread's UI
 * culture when none is given. Other cultures get the value back unchanged. GetUnit applies the
 * same culture test, so the unit matches the converted number.
 */
using System;
using System.Globalization;
using System.Threading;

namespace BelteDex.JamLogic.Model.Converters
{
    public class SpeedConverter : IModelValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            culture ??= Thread.CurrentThread.CurrentUICulture;

            return value == null ? null : ConvertKmToMile(value, culture);
        }

        public object ConvertToKm(object value, Type targetType, object parameter, CultureInfo culture)
        {
            culture ??= Thread.CurrentThread.CurrentUICulture;

            return value == null ? null : ConvertMileToKm(value, culture);
        }

        public string GetUnit(CultureInfo culture)
        {
            culture ??= Thread.CurrentThread.CurrentUICulture;

            return culture.Name is "en-US" or "en-GB" ? "MPH" : "km/h";
        }

        private static object ConvertKmToMile(object value, CultureInfo culture)
        {
            // For example, 100 km/h gives about 62.14. The value becomes a double only when it is
            // converted.
            return culture.Name is "en-US" or "en-GB" ? System.Convert.ToDouble(value) / 1.609344 : value;
        }

        private static object ConvertMileToKm(object value, CultureInfo culture)
        {
            // Inverse of ConvertKmToMile: 60 mph gives about 96.56.
            return culture.Name is "en-US" or "en-GB" ? System.Convert.ToDouble(value) * 1.609344 : value;
        }
    }
}
