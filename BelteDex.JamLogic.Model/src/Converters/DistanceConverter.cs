/*
 * Converts a distance to miles for the en-US and en-GB cultures and leaves it unchanged for
 * others, while GetUnit applies the same culture test to report "mi" or "km", so number and label
 * agree. In both methods a null culture falls back to the current thread's UI culture.
 */
using System;
using System.Globalization;
using System.Threading;

namespace BelteDex.JamLogic.Model.Converters
{
    public class DistanceConverter : IModelValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (culture == null)
            {
                culture = Thread.CurrentThread.CurrentUICulture;
            }
            if (value == null)
            {
                return null;
            }
            // Only these exact names match, so en-AU or neutral "en" stay in km.
            if (culture.Name == "en-US" || culture.Name == "en-GB")
            {
                // Dividing by the kilometres per mile turns 16.09344 into 10.0; the result is
                // always a double, while other cultures keep the original type.
                value = System.Convert.ToDouble(value) / 1.609344;
            }
            return value;
        }

        public string GetUnit(CultureInfo culture)
        {
            if (culture == null)
            {
                culture = Thread.CurrentThread.CurrentUICulture;
            }

            if (culture.Name == "en-US" || culture.Name == "en-GB")
            {
                return "mi";
            }
            return "km";
        }
    }
}
