/*
 * Formats a Unix timestamp in whole seconds as a local date-time string. Zero means no time and
 * gives an empty string. Otherwise the client's configured time zone is used when one is set, with
 * the machine's local zone as the fallback.
 */
using System;
using System.Globalization;
using System.Windows.Data;


namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class UnixTimeToLocalDateStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed int; any other type throws on unboxing.
            var unixTime = (double)(int)value;

            if (unixTime == 0)
                return string.Empty;

            var time = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            time = time.AddSeconds(unixTime);
            if (time.Kind == DateTimeKind.Local)
            {
                time = time.ToUniversalTime();
            }

            if (JlContext.Client != null && JlContext.Client.TimeZoneInfo != null)
            {
                time = JlContext.Client.ToLocalTime(time);
            }
            else
            {
                // The epoch DateTime has unspecified kind, which ToLocalTime treats as UTC.
                time = time.ToLocalTime();
            }

            if (parameter == null)
			{
				return time.ToString();
			}
			// The parameter is a composite format whose {0} receives the already formatted date
			// string, e.g. "Updated {0}".
			return string.Format(parameter.ToString(), time.ToString());
		}

        // ConvertBack is not implemented for a OneWay binding.
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
