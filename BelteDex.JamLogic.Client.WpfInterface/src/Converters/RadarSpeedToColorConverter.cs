/*
 * Picks a traffic-light brush for a radar device's speed from a three-value multi-binding: current
 * speed, then an upper and a lower threshold. Missing or invalid input gives a transparent brush
 * instead of an exception. Every path ends at one label that wraps the chosen color in a new
 * SolidColorBrush.
 */
using System;
using System.Windows.Media;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class RadarSpeedToColorConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var color = Colors.Transparent;
            if (values == null || values.Length != 3 || values[0] == null || values[1] == null || values[2] == null)
                goto @default;

            // The as-casts accept only boxed floats; a boxed double or int becomes null and falls
            // back to transparent.
            float? currentDeviceSpeed = values[0] as float?;
            if (currentDeviceSpeed == null)
                goto @default;

            float? fromSpeed = values[1] as float?;
            if (fromSpeed == null)
                goto @default;

            float? toSpeed = values[2] as float?;
            if (toSpeed == null)
                goto @default;

            currentDeviceSpeed = (float?)values[0];
            var fromDeviceSpeed = (float?)values[1];
            var toDeviceSpeed = (float?)values[2];

            // Thresholds are tested from the top down, so values[1] should be at least values[2];
            // e.g. from 50, to 30: a current speed of 55 gives green, 40 yellow, 20 red.
            if (currentDeviceSpeed >= fromDeviceSpeed)
            {
                color = Colors.Green;
            }
            else if (currentDeviceSpeed >= toDeviceSpeed)
            {
                color = Colors.Yellow;
            }
            else
            {
                color = Colors.Red;
            }

            @default:
            return new SolidColorBrush(color);
        }

        // ConvertBack is not implemented for a OneWay binding.
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
