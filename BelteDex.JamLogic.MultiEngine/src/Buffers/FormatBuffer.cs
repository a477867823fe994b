/*
 * Produces the text of a format field. GetFieldString picks a time base from TimeZone, Fx selects
 * what to show (clock, date, temperature, radar speed, countdown or hour and minute parts), and Fy
 * sets the padded width. FieldBuffer.UpdateField draws the result whenever it changes. The
 * temperature, radar and countdown cases use fixed literal values.
 */
using System;
using System.Globalization;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Utilities;
using BelteDex.JamLogic.MultiEngine.Constants;

namespace BelteDex.JamLogic.MultiEngine.Buffers
{
	public class FormatBuffer : FieldBuffer
	{
		public int Fx;
		public int Fy;
		public string SignLanguage = "en-US";
		public string TimeZone = "Custome TimeZone";
		public FormatBuffer(int x, int y, Matrix matrix, int font, int spacing, int fx, int fy, uint foreground, uint background, bool startWithSpacing, JustificationLine justification,string language,string timeZone)
			: base(x, y, matrix, font, spacing, foreground, background, startWithSpacing, justification)
		{
			Fx = fx;
			Fy = fy;
			SignLanguage = language;
			TimeZone = timeZone;
		}
		protected override string GetFieldString()
		{
			string text = string.Empty;
			DateTime dt;
			int offsetValue;
            // An empty TimeZone or "Custom TimeZone" means UTC. A whole number is an offset in
            // seconds added to UTC, so "3600" gives UTC plus one hour. Anything else goes through
            // Time.CreateTimeZoneInfo, and a null result or any exception falls back to UTC.
            if (TimeZone == "Custom TimeZone" || TimeZone == String.Empty)
				dt = DateTime.UtcNow;
			else if (int.TryParse(TimeZone, out offsetValue))
				dt = DateTime.UtcNow + TimeSpan.FromSeconds((double)offsetValue);
			else
            {
                try
                {
                    var timezone = Time.CreateTimeZoneInfo(TimeZone);
					dt = timezone != null ? TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timezone) : DateTime.UtcNow;
                }
                catch
                {
                    dt = DateTime.UtcNow;
                }
			}

            switch (Fx)
			{
					// Hour 12-hour
				case (int)MultiFormatSubType.Hour12:
					// 13:05 becomes "1:05", 00:30 becomes "12:30" and 12 stays 12. PadLeft only
					// widens, so an Fy narrower than the text leaves the text unchanged.
					var hour = dt.Hour;
					if (hour > 12)
						hour -= 12;
					else if (hour == 0)
						hour = 12;
					text = string.Format("{0}:{1:D2}", hour, dt.Minute);
					text = text.PadLeft(Fy, ' ');
					break;
					// Hour 24-hour
				case (int)MultiFormatSubType.Hour24:
					// Pads with zeros, so with Fy 5 the time 9:07 becomes "09:07".
					text = string.Format("{0}:{1:D2}", dt.Hour, dt.Minute);
					text = text.PadLeft(Fy, '0');
					break;
					// Temperature Celsius
				case (int)MultiFormatSubType.TemperatureCelsius:
					// When the value is wider than Fy it becomes Fy spaces; Fy 2 turns "-12" into
					// "  ".
					text = "-12";
					if (text.Length > Fy)
						text = string.Empty;
					text = text.PadLeft(Fy, ' ');
					break;
					// Temperature Fahrenheit
				case (int)MultiFormatSubType.TemperatureFahrenheit:
					var c = -12;
					// Integer division truncates toward zero: -108 / 5 is -21, plus 32 gives 11.
					var f = c * 9 / 5 + 32;
                    text = f.ToString(CultureInfo.InvariantCulture);
					if (text.Length > Fy)
						text = string.Empty;
					text = text.PadLeft(Fy, ' ');
					break;
					// Radar KMH
				case (int)MultiFormatSubType.RadarKmH:
					// When the value is wider than Fy it becomes Fy dashes; Fy 2 gives "--".
					text = "105";
					if (text.Length > Fy)
					{
						text = string.Empty;
						text = text.PadLeft(Fy, '-');
					}
					else
						text = text.PadLeft(Fy, ' ');
					break;
					// Radar MPH
				case (int)MultiFormatSubType.RadarMpH:
					var kmh = 105.0;
					// Uses a factor of 0.6, so 105 gives 63.0, which is shown as "63".
					var mph = kmh * 60.0 / 100.0;
                    text = ((int)mph).ToString(CultureInfo.InvariantCulture);
					if (text.Length > Fy)
					{
						text = string.Empty;
						text = text.PadLeft(Fy, '-');
					}
					else
						text = text.PadLeft(Fy, ' ');
					break;
					// Date Day of Week
				case (int)MultiFormatSubType.DateDayOfWeek:
					// Day name in the sign language cut to three upper-case letters. An
					// abbreviation shorter than three characters is kept whole.
					text = dt.ToString("ddd", new CultureInfo(SignLanguage));
					text = text.Substring(0, Math.Min(3, text.Length)).ToUpper();
					break;
					// Date Day of month
				case (int)MultiFormatSubType.DateDayOfMonth:
					var day = dt.Day;
                    text = day.ToString(CultureInfo.InvariantCulture);
					text = text.PadLeft(Fy, '0');
					break;
					// Date Month
				case (int)MultiFormatSubType.DateMonth:
					var month = dt.Month;
                    text = month.ToString(CultureInfo.InvariantCulture);
					text = text.PadLeft(Fy, '0');
					break;
					// Date Year 2 digit
				case (int)MultiFormatSubType.DateYear2Digits:
					// Takes the year modulo 100, so a year ending in 07 gives 7, and Fy 2 pads it
					// to "07".
					text = (dt.Year % 100).ToString(CultureInfo.InvariantCulture);
					text = text.PadLeft(Fy, '0');
					break;
					// Date Year 4 digit
				case (int)MultiFormatSubType.DateYear4Digits:
					var year = dt.Year;
                    text = year.ToString(CultureInfo.InvariantCulture);
					text = text.PadLeft(Fy, '0');
					break;
					// Hour AM PM format 1(AM , PM)
				case (int)MultiFormatSubType.Hour12AmPmMaj:
					{
						// Hour 0 shows as 12 AM, noon stays 12 PM, and 13 to 23 drop by 12; 18:04
						// gives "6:04 PM".
						var ampm = "AM";
						var hour1 = dt.Hour;
						if (hour1 >= 12)
						{
							ampm = "PM";
							if (hour1 != 12)
								hour1 -= 12;
						}
						else if (hour1 == 0)
							hour1 = 12;
						var min1 = string.Format("{0:D2}", dt.Minute);
						text = hour1 + ":" + min1 + " " + ampm;
						text = text.PadLeft(Fy, ' ');
						break;
					}
					// Hour AM PM format 2(am , pm)
				case (int)MultiFormatSubType.Hour12AmPmMin:
					{
						// Same rules as the upper-case case above, with lower-case am and pm.
						var ampm = "am";
						var hour2 = dt.Hour;
						if (hour2 >= 12)
						{
							ampm = "pm";
							if (hour2 != 12)
								hour2 -= 12;
						}
						else if (hour2 == 0)
							hour2 = 12;
						var min2 = string.Format("{0:D2}", dt.Minute);
						text = hour2 + ":" + min2 + " " + ampm;
						text = text.PadLeft(Fy, ' ');
						break;
					}
				// The countdown parts return fixed two-digit strings and ignore Fy.
				case (int)MultiFormatSubType.CountdownDays:
					text = "45";
					break;
				case (int)MultiFormatSubType.CountdownHours:
					text = "12";
					break;
				case (int)MultiFormatSubType.CountdownMinutes:
					text = "14";
					break;
				case (int)MultiFormatSubType.CountdownSeconds:
					text = "59";
					break;
                // Values 50 to 52 are not named in MultiFormatSubType and ignore Fy. Value 50
                // gives a two-digit 12-hour hour without turning 0 into 12 (15 gives "03", 0 gives
                // "00"); 51 gives the 24-hour hour and 52 the minute.
                case 50:
                    {
                        var routeHour = dt.Hour;
                        if (routeHour > 12)
                            routeHour -= 12;
                        text = string.Format("{0:D2}", routeHour);
                        break;
                    }
                case 51:
                    text = string.Format("{0:D2}", dt.Hour);
                    break;
                case 52:
                    text = string.Format("{0:D2}", dt.Minute);
                    break;
			}

			// An Fx that matches no case returns an empty string.
			return text;
		}
	}
}
