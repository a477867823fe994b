/*
 * Maps a JustificationLine to a selector index (Left 0, Center 1, Right 2) and back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
	public class MultiParamsAlignmentToIndexConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Any other enum value keeps 0, the same index as Left.
			var index = 0;
			// The value must be a boxed JustificationLine, or the cast throws.
			var value2 = (JustificationLine)value;
			if (value2 == JustificationLine.Left)
			{
				index = 0;
			}

			if (value2 == JustificationLine.Center)
			{
				index = 1;
			}

			if (value2 == JustificationLine.Right)
			{
				index = 2;
			}

			return index;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var index = (int)value;
			// An index outside 0 to 2 falls back to Center.
			var control = JustificationLine.Center;
			if (index == 0)
			{
				control = JustificationLine.Left;
			}

			if (index == 1)
			{
				control = JustificationLine.Center;
			}

			if (index == 2)
			{
				control = JustificationLine.Right;
			}

			return control;
		}
	}
}
