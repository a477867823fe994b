/*
 * Builds the threshold label shown beside a traffic state for a device, from a two-value binding
 * of device and state. Radar loggers and speed trailers report speed thresholds. Route devices
 * report travel-time thresholds, formatted as hh:mm:ss through MinuteToTimeSpanConverter. Any
 * other device, missing input or unmatched state gives an empty string.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class SwzDesignDeviceConditionConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null || values.Length != 2)
            {
                return string.Empty;
            }
            
            Device device = values[0] as Device;
            if (device == null)
            {
                return string.Empty;
            }

            // This is an unboxing cast, so values[1] must be a boxed TravelTimeState; anything
            // else throws.
            TravelTimeState state = (TravelTimeState)values[1];

            if (device is RadarDataLoggerDevice radarDevice)
            {
                if (state == TravelTimeState.Ok)
                {
                    // Ok means above the slow threshold, so the slow speed gets a "> " prefix;
                    // e.g. SlowSpeed 40 yields "> 40".
                    return "> " + radarDevice.SlowSpeed;
                }
                if (state == TravelTimeState.Stopped)
                {
                    return radarDevice.StoppedSpeed.ToString();
                }
                if (state == TravelTimeState.Slow)
                {
                    return radarDevice.SlowSpeed.ToString();
                }
            }

            // A radar device whose state matched none of the cases above does not return there and
            // continues into the checks below.
            if (device is SpeedTrailerDevice speedTrailer)
            {
                if (state == TravelTimeState.Ok)
                {
                    return "> " + speedTrailer.SlowSpeed;
                }
                if (state == TravelTimeState.Stopped)
                {
                    return speedTrailer.StoppedSpeed.ToString();
                }
                if (state == TravelTimeState.Slow)
                {
                    return speedTrailer.SlowSpeed.ToString();
                }
            }
            else if(device is IRoute routeDevice)
            {
                var converter = new MinuteToTimeSpanConverter();
                if (state == TravelTimeState.Ok)
                {
                    // The result is cast to string, so the inner converter must return a string
                    // for this format parameter.
                    return "< " + (string)converter.Convert(routeDevice.ModerateTravelTime, typeof(string), "{0:hh\\:mm\\:ss}", culture);
                }
                if (state == TravelTimeState.Stopped)
                {
                    return converter.Convert(routeDevice.MajorTravelTime, typeof(string), "{0:hh\\:mm\\:ss}", culture);
                }
                if (state == TravelTimeState.Slow)
                {
                    return converter.Convert(routeDevice.ModerateTravelTime, typeof(string), "{0:hh\\:mm\\:ss}", culture);
                }
            }

            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
