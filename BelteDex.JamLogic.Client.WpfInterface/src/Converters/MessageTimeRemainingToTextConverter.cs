using System;
using System.Globalization;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Shows a sign's message time remaining (NTCIP dmsMsgTimeRemaining, in minutes) as hours and
    /// minutes, e.g. 90 gives "01:30:00"; 65535 means the message has no end and shows "∞".
    /// </summary>
    public class MessageTimeRemainingToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not int minutes)
            {
                return LocalizationResource.NotAvailable;
            }

            return minutes == 65535 ? "∞" : TimeSpan.FromMinutes(minutes).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
