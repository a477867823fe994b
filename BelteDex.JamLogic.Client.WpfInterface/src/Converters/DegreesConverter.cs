using System;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Degrees value converter.
    /// </summary>
    public class DegreesConverter : IValueConverter
    {
        /// <summary>
        /// Converts value.
        /// </summary>
        /// <param name="value">The value to covert.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null shows as blank text. Other values must fit in 0 to 65535, or Convert.ToUInt16
            // throws OverflowException.
            if (value == null)
            {
                return string.Empty;
            }

            // Fractional degrees are rounded to the nearest whole number, with halves going to
            // even. For example, 90.5 shows as "90°".
            ushort valueAsInt = System.Convert.ToUInt16(value);

            return $"{valueAsInt}°";
        }

        /// <summary>
        /// Converts back value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
