/*
 * Binds a minute count to a TimeSpan, optionally formatted as text, and parses a TimeSpan string
 * back to a minute count.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
	public class MinuteToTimeSpanConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null ||
				(value is double && double.IsNaN((double)value)) ||
				(value is float && float.IsNaN((float)value)))
			{
				return null;
			}

			double totalMinutes;
			// Parsing the ToString text accepts numbers and numeric strings alike, using the
			// current culture, and infinities are rejected.
			if (!double.TryParse(value.ToString(), out totalMinutes) || double.IsInfinity(totalMinutes))
				return null;

			// Values at or beyond the TimeSpan limits return null rather than letting FromMinutes
			// throw; e.g. 90 gives 01:30:00.
			if (TimeSpan.MinValue.TotalMinutes >= totalMinutes || totalMinutes >= TimeSpan.MaxValue.TotalMinutes)
				return null;

			var span = TimeSpan.FromMinutes(totalMinutes);
			if (parameter != null)
			{
				// The parameter is used as a composite format string with the span as argument 0.
				return string.Format((string)parameter, span);
			}

			return span;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			TimeSpan span;
			// Text that does not parse as a TimeSpan yields 0 minutes.
			return TimeSpan.TryParse(value.ToString(), out span) ? span.TotalMinutes : 0;
		}
	}
}
