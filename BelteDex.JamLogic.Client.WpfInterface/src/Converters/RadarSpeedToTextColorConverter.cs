/*
 * Chooses a text brush for a radar device's speed from the same three-value layout: current speed,
 * first set point, second set point. Brushes are looked up by system resource key through
 * Application.Current.FindResource, so an application instance must exist when the binding is
 * evaluated.
 */
using System;
using System.Windows;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class RadarSpeedToTextColorConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Ordinary control text is the default, both for invalid input and for speeds outside
            // the band below.
            var color = SystemColors.ControlTextBrushKey;
            if (values == null || values.Length != 3 || values[0] == null || values[1] == null || values[2] == null)
                goto @default;

            float? currentDeviceSpeed = values[0] as float?;
            if (currentDeviceSpeed == null)
                goto @default;

            float? setPoint1Speed = values[1] as float?;
            if (setPoint1Speed == null)
                goto @default;

            float? setPoint2Speed = values[2] as float?;
            if (setPoint2Speed == null)
                goto @default;

            currentDeviceSpeed = (float?)values[0];
            var setPoint1Speed1 = (float?)values[1];
            var setPoint2Speed2 = (float?)values[2];

            // Half-open band values[2] <= current < values[1]; with set points 50 and 30, speeds
            // of 30 or 45 are dimmed and 50 is not. This is the band RadarSpeedToColorConverter
            // paints yellow for the same inputs.
            if (currentDeviceSpeed >= setPoint2Speed2 && currentDeviceSpeed < setPoint1Speed1)
            {
                color = SystemColors.ControlDarkBrushKey;
            }

            @default:
            return System.Windows.Application.Current.FindResource(color);
        }

        // ConvertBack is not implemented for a OneWay binding.
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
