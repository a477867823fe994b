/*
 * Converts Celsius to Fahrenheit only for en-US; en-GB and all other cultures keep Celsius, and
 * GetUnit uses the same check.
 */
using System;
using System.Globalization;
using System.Threading;

namespace BelteDex.JamLogic.Model.Converters
{
    public class TemperatureConverter : IModelValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            culture ??= Thread.CurrentThread.CurrentUICulture;

            // The value is converted to double before multiplying, so 9 / 5 is not integer
            // division: 25 becomes 25 × 9 / 5 + 32 = 77.
            return value == null
                ? null
                : culture.Name == "en-US" ? System.Convert.ToDouble(value) * 9 / 5 + 32 : value;
        }

        public string GetUnit(CultureInfo culture)
        {
            culture ??= Thread.CurrentThread.CurrentUICulture;

            return culture.Name switch
            {
                "en-US" => "°F",

                _ => "°C"
            };
        }
    }
}
