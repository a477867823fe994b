using System;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Translator;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Device direction name converter.
    /// </summary>
    public class DeviceDirectionNameConverter : IValueConverter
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
            // A null value or any type other than DeviceDirection is treated as Unknown.
            DeviceDirection direction = value is DeviceDirection directionValue ? directionValue : DeviceDirection.Unset;

            // A parameter of true hides Unknown as empty text. Without it, Unknown is translated
            // like any other direction. A parameter that cannot be parsed as a boolean throws.
            if (System.Convert.ToBoolean(parameter) && direction == DeviceDirection.Unset)
            {
                return string.Empty;
            }

            return EnumTranslator.LocalizeDeviceDirection(direction);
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
