/*
 * Treats an incoming DateTime as UTC whatever its Kind, converts it to the machine's local time
 * zone, and reports the unit "DateTime".
 */
using System;
using System.Globalization;

namespace BelteDex.JamLogic.Model.Converters
{
    public class DateTimeConverter : IModelValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws when value is null or not a DateTime.
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc), TimeZoneInfo.Local);
        }

        public string GetUnit(CultureInfo culture)
        {
            return "DateTime";
        }
    }
}
