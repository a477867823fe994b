/*
 * Shifts dates between UTC and the client's time zone as DateTime values rather than text. Convert
 * moves UTC into the client zone, and ConvertBack moves the edited value back to UTC. Null or
 * non-date input gives null. An unparseable string or DateTime.MinValue gives the Unknown text
 * even though the binding expects a DateTime.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class DateTimeToTimeZoneConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && (value is DateTime || value is string))
            {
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

                // DateTime.MinValue stands for an unset date and is shown as Unknown rather than
                // as a shifted year-one value.
                if (dateVal.Equals(DateTime.MinValue))
                    return LocalizationResource.Unknown;

                // Normalising Local values to UTC first keeps the shift from being applied
                // relative to the machine's zone as well as the client's.
                if (dateVal.Kind == DateTimeKind.Local)
                    dateVal = dateVal.ToUniversalTime();

                // Without a client or a configured zone, the shift uses the machine's local zone
                // instead.
                if (JlContext.Client != null && JlContext.Client.TimeZoneInfo != null)
                {
                    dateVal = JlContext.Client.ToLocalTime(dateVal);
                }
                else
                {
                    dateVal = dateVal.ToLocalTime();
                }
                return dateVal;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && (value is DateTime || value is string))
            {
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

                // In the fallback branch below, DateTime.ToUniversalTime leaves Utc values
                // unchanged and reads Unspecified values as machine-local time.
                if (dateVal.Kind == DateTimeKind.Local)
                    dateVal = dateVal.ToUniversalTime();

                if (JlContext.Client != null && JlContext.Client.TimeZoneInfo != null)
                {
                    // The client's zone interprets the edited value, mirroring the ToLocalTime
                    // call in Convert.
                    dateVal = JlContext.Client.ToUtcTime(dateVal);
                }
                else
                {
                    dateVal = dateVal.ToUniversalTime();
                }
                return dateVal;
            }
            return null;
        }
    }
}
