using System;
using System.Windows;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Device state to visibility converter.
    /// </summary>
    public class DeviceStateToVisibilityConverter : IValueConverter, IMultiValueConverter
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
            bool isSuitable = false;

            // Null returns false, not Collapsed, even when the target type is Visibility.
            if (value == null)
            {
                return isSuitable;
            }

            // The value and the parameter must both be DeviceState, or the casts throw.
            DeviceState deviceState = (DeviceState)value;
            DeviceState requeredState = (DeviceState)parameter;

            // Ok needs an exact match. Any other required state is matched as flags, so it
            // is true when every required bit is set, even if other bits are set too.
            if (requeredState == DeviceState.Ok)
            {
                isSuitable = deviceState == DeviceState.Ok;
            }
            else
            {
                isSuitable = (deviceState & requeredState) == requeredState;
            }

            if (targetType == typeof(Visibility))
            {
                return isSuitable ? Visibility.Visible : Visibility.Collapsed;
            }

            return isSuitable;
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

        /// <summary>
        /// Converts value.
        /// </summary>
        /// <param name="values">The value to covert.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;
            // When no DeviceState is among the values, the state is treated as OK.
            DeviceState state = DeviceState.Ok;
            foreach (var value in values)
            {
                if (value is DeviceState)
                {
                    state = (DeviceState)value;
                }
            }

            DeviceState requeredState = (DeviceState)parameter;

            // Matched as in the single-value Convert: Ok exactly, any other state as flags.
            if (requeredState == DeviceState.Ok && state == DeviceState.Ok)
            {
                result = Visibility.Visible;
            }
            else if (requeredState != DeviceState.Ok && (state & requeredState) == requeredState)
            {
                result = Visibility.Visible;
            }

            return result;
        }

        /// <summary>
        /// Converts back value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetTypes">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
