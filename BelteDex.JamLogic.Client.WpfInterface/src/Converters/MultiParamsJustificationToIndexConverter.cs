/*
 * Maps a JustificationPage to a selector index (Top 0, Middle 1, Bottom 2, Other 3) and back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
	public class MultiParamsJustificationToIndexConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Full and any other unlisted value give 0, so after a round trip through ConvertBack
			// they come back as Top.
			var index = 0;
			var value2 = (JustificationPage)value;
			if (value2 == JustificationPage.Top)
			{
				index = 0;
			}
			else if (value2 == JustificationPage.Middle)
			{
				index = 1;
			}
			else if (value2 == JustificationPage.Bottom)
			{
				index = 2;
			}
			else if (value2 == JustificationPage.Other)
			{
				index = 3;
			}

			return index;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var index = (int)value;
			// Indexes outside 0 to 3 yield Full, the only way ConvertBack produces that value.
			var control = JustificationPage.Full;
			if (index == 0)
			{
				control = JustificationPage.Top;
			}
			else if (index == 1)
			{
				control = JustificationPage.Middle;
			}
			else if (index == 2)
			{
				control = JustificationPage.Bottom;
			}
			else if (index == 3)
			{
				control = JustificationPage.Other;
			}

			return control;
		}
	}
}
