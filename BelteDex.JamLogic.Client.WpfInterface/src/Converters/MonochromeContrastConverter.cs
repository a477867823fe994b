/*
 * Picks black or white for text on a background by averaging the red, green and blue bytes of a
 * Color, a SolidColorBrush or every stop of a LinearGradientBrush.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
	public class MonochromeContrastConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null) return null;
			var rgbGroup = new List<byte>();
			if (value is LinearGradientBrush)
			{
				foreach (var stop in (value as LinearGradientBrush).GradientStops)
				{
					rgbGroup.Add(stop.Color.R);
					rgbGroup.Add(stop.Color.G);
					rgbGroup.Add(stop.Color.B);
				}
			}
			else if (value is Color)
			{
				var color = (Color)value;
				rgbGroup.Add(color.R);
				rgbGroup.Add(color.G);
				rgbGroup.Add(color.B);
			}
			else if (value is SolidColorBrush)
			{
				var color = (SolidColorBrush)value;
				rgbGroup.Add(color.Color.R);
				rgbGroup.Add(color.Color.G);
				rgbGroup.Add(color.Color.B);
			}

			// Other value types, and a gradient with no stops, give null.
			if (rgbGroup.Count == 0) return null;

			// Averages above 127 count as light and get black; e.g. stops (0,0,0) and
			// (255,255,255) average 127.5 and give black, while a grey of 127 on each channel
			// gives white.
			return rgbGroup.Average(T => T) > 127 ? Brushes.Black : Brushes.White;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
