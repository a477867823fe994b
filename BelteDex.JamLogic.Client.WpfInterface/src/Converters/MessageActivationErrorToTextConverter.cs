using System;
using System.Globalization;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Shows why the last message activation failed (NTCIP dmsActivateMsgError): OK for None, else
    /// the error's name, e.g. "MessageCrc".
    /// </summary>
    public class MessageActivationErrorToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not DmsActivateMsgError error)
            {
                return LocalizationResource.NotAvailable;
            }

            return error == DmsActivateMsgError.None ? LocalizationResource.OK : error.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
