using System;
using System.Windows.Data;
using System.Windows.Media;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Device State color and brush converter.
    /// </summary>
    public class DeviceStateColorConverter : IValueConverter, IMultiValueConverter
    {
        private static Brush GetBrush(TravelTimeState state, Type targetType, object parameter)
        {
            return new SolidColorBrush(GetColor(state, parameter));
        }

        private static Color GetColor(TravelTimeState state, object parameter)
        {
            // With a parameter of "true", every state except Err becomes transparent, so only
            // errors are drawn.
            if (parameter != null &&
                parameter.ToString().ToLower() == "true" &&
                state != TravelTimeState.Err)
            {
                return Colors.Transparent;
            }

            switch (state)
            {
                case TravelTimeState.Unknown:
                    return Colors.Gray;
                case TravelTimeState.Ok:
                    return Colors.Green;
                case TravelTimeState.CongestionMoving:
                    return Colors.Yellow;
                case TravelTimeState.CongestionStopped:
                    return Colors.OrangeRed;
                case TravelTimeState.CongestionQueingDelayRed:
                case TravelTimeState.Err:
                    return Colors.Red;
                default:
                    return Colors.White;
            }
        }

        private static object GetColorOrBrush(TravelTimeState state, Type targetType, object parameter)
        {
            // A Color target always gets a Color. Every other target gets a brush.
            if (targetType == typeof(Color))
            {
                return GetColor(state, parameter);
            }

            // With "onlycolor", GetColor sees a parameter that is not "true", so the state colour
            // is never blanked.
            if (parameter != null && parameter.ToString().ToLower() == "onlycolor")
            {
                return new SolidColorBrush(GetColor(state, parameter));
            }

            if (parameter != null && parameter.ToString().ToLower() == "true" &&
                state != TravelTimeState.Err)
            {
                return Brushes.Transparent;
            }

            return GetBrush(state, targetType, parameter);
        }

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
            // A single DeviceState forces the "true" behaviour: an OK device is transparent and
            // any other state is red.
            TravelTimeState state = TravelTimeState.Unknown;

            if (value is DeviceState deviceState)
            {
                parameter = true;
                state = deviceState == DeviceState.Ok ? TravelTimeState.Ok : TravelTimeState.Err;
            }
            else if (value is TravelTimeState ttmState)
            {
                state = ttmState;
            }

            return GetColorOrBrush(state, targetType, parameter);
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
            TravelTimeState state = TravelTimeState.Unknown;
            DeviceState deviceState = DeviceState.Ok;
            int percent = 0;
            bool isCriticalFailure = false;
            // Later values of the same type overwrite earlier ones. Unrecognised and null values
            // are skipped.
            foreach (var value in values)
            {
                if (value is DeviceState)
                {
                    deviceState = (DeviceState)value;
                }
                else if (value is TravelTimeState)
                {
                    state = (TravelTimeState)value;
                }
                else if (value is int)
                {
                    percent = (int)value;
                }
                else if (value is bool)
                {
                    isCriticalFailure = (bool)value;
                }
            }

            // A faulty device turns red unless the failure is critical and the percent is below 3.
            // In that case the travel-time state colour is kept.
            if (deviceState != DeviceState.Ok)
            {
                if (!isCriticalFailure || percent >= 3)
                {
                    state = TravelTimeState.Err;
                }
            }

            return GetColorOrBrush(state, targetType, parameter);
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
