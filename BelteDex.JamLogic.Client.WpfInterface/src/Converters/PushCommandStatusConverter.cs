/*
 * Turns a PushCommandStatus flag set into localized text listing each pending command, one per
 * line, for display. Flags are checked in a fixed order and each set flag appends its resource
 * string, with a line break before it whenever text is already present. Conversion back is not
 * supported.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
	public class PushCommandStatusConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			StringBuilder stringBuilder = new StringBuilder();
			PushCommandStatus pushCommandStatus;
			// Anything that is not a boxed PushCommandStatus, including null, gives an empty
			// string.
			if (value is PushCommandStatus)
			{
				pushCommandStatus = (PushCommandStatus)value;
			}
			else
			{
				return stringBuilder.ToString();
			}


			// The first possible entry never needs a separator, so it appends directly.
			if (pushCommandStatus.HasFlag(PushCommandStatus.UpdateCongestionLevelConditions))
			{
				stringBuilder.Append(LocalizationResource.UpdateCongestionLevelConditions);
			}

			if (pushCommandStatus.HasFlag(PushCommandStatus.UpdateHbFrequency))
			{
				// Testing for existing text rather than counting entries means an entry whose
				// resource string is empty adds no line and causes no leading break; e.g. Reboot
				// plus Synchonize gives the Reboot text, a newline, then the Sychronize text.
				if (!string.IsNullOrEmpty(stringBuilder.ToString()))
				{
					stringBuilder.AppendLine();
				}

				stringBuilder.Append(LocalizationResource.UpdateHbFrequency);
			}

			if (pushCommandStatus.HasFlag(PushCommandStatus.UpdateSamplingPeriod))
			{
				if (!string.IsNullOrEmpty(stringBuilder.ToString()))
				{
					stringBuilder.AppendLine();
				}

				// UpdateSamplingPeriod is shown with the UpdatePushPeriod resource text.
				stringBuilder.Append(LocalizationResource.UpdatePushPeriod);
			}

			if (pushCommandStatus.HasFlag(PushCommandStatus.UpdateWakeUpTimeExt))
			{
				if (!string.IsNullOrEmpty(stringBuilder.ToString()))
				{
					stringBuilder.AppendLine();
				}
				stringBuilder.Append(LocalizationResource.UpdateWakeUpTimeExt);
			}

			if (pushCommandStatus.HasFlag(PushCommandStatus.Reboot))
			{
				if (!string.IsNullOrEmpty(stringBuilder.ToString()))
				{
					stringBuilder.AppendLine();
				}
				stringBuilder.Append(LocalizationResource.Reboot);
			}

			if (pushCommandStatus.HasFlag(PushCommandStatus.Synchonize))
			{
				if (!string.IsNullOrEmpty(stringBuilder.ToString()))
				{
					stringBuilder.AppendLine();
				}
				stringBuilder.Append(LocalizationResource.Sychronize);
			}

			// Each following block repeats the same separator rule, so the order of these blocks
			// decides the order of the lines.
			if (pushCommandStatus.HasFlag(PushCommandStatus.UpdateMobileWzMode))
			{
				if (!string.IsNullOrEmpty(stringBuilder.ToString()))
				{
					stringBuilder.AppendLine();
				}

				stringBuilder.Append(LocalizationResource.UpdateMobileWzMode);
			}

			if (pushCommandStatus.HasFlag(PushCommandStatus.UpdateMobileWzGpsSampling))
			{
				if (!string.IsNullOrEmpty(stringBuilder.ToString()))
				{
					stringBuilder.AppendLine();
				}

				stringBuilder.Append(LocalizationResource.UpdateMobileWzGpsSampling);
			}

			if (pushCommandStatus.HasFlag(PushCommandStatus.UpdatePushDebugMode))
			{
				if (!string.IsNullOrEmpty(stringBuilder.ToString()))
				{
					stringBuilder.AppendLine();
				}

				stringBuilder.Append(LocalizationResource.UpdatePushDebugMode);
			}

			if (pushCommandStatus.HasFlag(PushCommandStatus.UpdateBearingTolerence))
			{
				if (!string.IsNullOrEmpty(stringBuilder.ToString()))
				{
					stringBuilder.AppendLine();
				}

				stringBuilder.Append(LocalizationResource.UpdateBearingTolerence);
			}

			if (pushCommandStatus.HasFlag(PushCommandStatus.UpdateGpsTolerence))
			{
				if (!string.IsNullOrEmpty(stringBuilder.ToString()))
				{
					stringBuilder.AppendLine();
				}

				stringBuilder.Append(LocalizationResource.UpdateGpsTolerence);
			}

			if (pushCommandStatus.HasFlag(PushCommandStatus.UpdateFirmware))
			{
				if (!string.IsNullOrEmpty(stringBuilder.ToString()))
				{
					stringBuilder.AppendLine();
				}
				// UpdateFirmware is shown with the UpdatePusherFirmwarePending resource text.
				stringBuilder.Append(LocalizationResource.UpdatePusherFirmwarePending);
			}


			// When none of the checked flags is set, the result is an empty string.
			return stringBuilder.ToString();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
