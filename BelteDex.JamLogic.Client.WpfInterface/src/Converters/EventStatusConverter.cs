/*
 * Maps an EventStatus to its display word and back, with "Unknown" standing for a null or unlisted
 * status in both directions.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters;

public class EventStatusConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var eventStatusToBeConverted = (EventStatus?)value;
        if (eventStatusToBeConverted != null)
        {
            // Any status outside these five cases falls through the switch to "Unknown".
            switch (eventStatusToBeConverted)
            {
                case EventStatus.Planned:
                    return "Planned";
                case EventStatus.Pending:
                    return "Pending";
                case EventStatus.Active:
                    return "Active";
                case EventStatus.Cancelled:
                    return "Cancelled";
                case EventStatus.Completed:
                    return "Completed";
            }
        }

        return "Unknown";
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value == null || value.ToString() == "Unknown")
        {
            return null;
        }

        // The TryParse result is not checked, so an unparsable string leaves convertedBack at the
        // enum's default value, and that is what gets returned. Parsing is case-sensitive and also
        // accepts numeric strings such as "2".
        Enum.TryParse(value.ToString(), out EventStatus convertedBack);
        return convertedBack;
    }
}
