/*
 * Shows a DateTime, or a parseable date string, as text in the client's time zone. ConvertBack
 * normalises edits to UTC. Both directions return the Unknown text for unparseable strings or
 * DateTime.MinValue, and an empty string for null or any other type.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class DateTimeToStringTimeZoneConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object retVal = string.Empty;
            if (value == null || (!(value is DateTime) && !(value is string)))
                return retVal;

            DateTime dateVal;
            if (value is string)
            {
                if (!DateTime.TryParse(value.ToString(), out dateVal))
                    return LocalizationResource.Unknown;
            }
            else
            {
                dateVal = (DateTime)value;
            }
            if (dateVal.Equals(DateTime.MinValue))
                return LocalizationResource.Unknown;

            // Local values are moved to UTC first so the zone shift starts from UTC. Utc and
            // Unspecified values pass through unchanged, and the fallback DateTime.ToLocalTime
            // treats Unspecified as UTC.
            if (dateVal.Kind == DateTimeKind.Local)
                dateVal = dateVal.ToUniversalTime();
            // The client's configured zone is preferred. Without a client or a zone, the machine's
            // local zone is used.
            if (JlContext.Client != null && JlContext.Client.TimeZoneInfo != null)
            {
                dateVal = JlContext.Client.ToLocalTime(dateVal);
            }
            else
            {
                dateVal = dateVal.ToLocalTime();
            }
            // A DateTime target receives the shifted value unformatted.
            if (targetType == typeof(DateTime))
            {
                retVal = dateVal;
            }
            else
            {
                // The date is turned into a string before formatting, so {0} in the parameter
                // receives plain text in the current culture's default format. Specifiers like
                // {0:d} therefore change nothing.
                retVal = parameter != null ? string.Format(parameter.ToString(), dateVal.ToString()) : dateVal.ToString();
            }
            return retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object retVal = string.Empty;
            if (value == null || (!(value is DateTime) && !(value is string)))
                return retVal;

            DateTime dateVal;
            if (value is string)
            {
                if (!DateTime.TryParse(value.ToString(), out dateVal))
                    return LocalizationResource.Unknown;
            }
            else
            {
                dateVal = (DateTime)value;
            }
            if (dateVal.Equals(DateTime.MinValue))
                return LocalizationResource.Unknown;

            // ConvertBack does not apply the client zone. It only converts Local values to UTC and
            // leaves Unspecified values as they are.
            if (dateVal.Kind == DateTimeKind.Local)
                dateVal = dateVal.ToUniversalTime();
            if (targetType == typeof(string))
            {
                // Without a parameter the text uses the "R" (RFC1123) pattern. With a parameter
                // the DateTime itself is formatted, so specifiers such as {0:yyyy} work here. Any
                // other targetType gets an empty string.
                retVal = parameter != null ? string.Format(parameter.ToString(), dateVal) : dateVal.ToString("R");
            }
            else if (targetType == typeof(DateTime))
            {
                retVal = dateVal;
            }
            return retVal;
        }
    }
}
