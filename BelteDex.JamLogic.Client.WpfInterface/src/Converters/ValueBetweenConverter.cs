/*
 * Returns whether an int lies in a range given as the converter parameter "min,max", for use in
 * bindings and triggers.
 */
using System;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class ValueBetweenConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Every malformed input gives false instead of throwing.
            if (value == null || !(value is int) || parameter == null || !(parameter is string))
            {
                return false;
            }

            var intValue = (int)value;
            var parameterStr = (string)parameter;

            var separetedValues = parameterStr.Split(',');
            if (separetedValues.Length != 2)
            {
                return false;
            }

            int minValue, maxValue;
            // int.TryParse accepts surrounding spaces, so "10, 20" parses as well.
            if (!int.TryParse(separetedValues[0], out minValue) || !int.TryParse(separetedValues[1], out maxValue))
            {
                return false;
            }

            // The range is half-open: with "10,20", both 10 and 19 give true and 20 gives false.
            return intValue >= minValue && intValue < maxValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                    System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
