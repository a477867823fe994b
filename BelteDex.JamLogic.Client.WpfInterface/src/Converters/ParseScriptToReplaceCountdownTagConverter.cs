/*
 * Fills countdown tags in a script text with two-digit numbers derived from a count, for display;
 * the first binding value is the script and the second the count.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
	public class ParseScriptToReplaceCountdownTagConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// A null script is treated as empty text.
			if (values[0] == null)
			{
				values[0] = string.Empty;
			}
			string scriptTextStr = values[0].ToString();

			ushort seconds = 0xFFFF;
			// A count that is unparsable, or exactly 0xFFFF, leaves every tag as it is.
			if (!ushort.TryParse(values[1].ToString(), out seconds))
			{
				seconds = 0xFFFF;
			}
			
			if (scriptTextStr.Contains("[f53") ||
				scriptTextStr.Contains("[f54") ||
				scriptTextStr.Contains("[f55") ||
				scriptTextStr.Contains("[f56"))
			{
				string tagValue = string.Empty;
				//Create Compensated Countdown Display Tag
				if (seconds < 0xFFFF)
				{
					//Days 53
					tagValue = String.Format("{0:d2}", Math.Max(0, seconds / 1440 - 1));
					scriptTextStr = scriptTextStr.Replace("[f53,2]", tagValue);
					//Hours 54
					tagValue = String.Format("{0:d2}", Math.Max(0, (seconds % 1440) / 60 - 1));
					scriptTextStr = scriptTextStr.Replace("[f54,2]", tagValue);
					//Minutes 55
					tagValue = String.Format("{0:d2}", Math.Max(0, (seconds % 60) - 1));
					scriptTextStr = scriptTextStr.Replace("[f55,2]", tagValue);
					//Seconds 56
					scriptTextStr = scriptTextStr.Replace("[f56,2]", "00");
				}
			}
			
			return scriptTextStr;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
