using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Lists the errors set in the controller error status (NTCIP dmsStatControllerErrorStatus), each name followed by a space,
    /// e.g. Power|Pixel gives "Power Pixel "; with no error set it shows OK.
    /// </summary>
    public class ControllerErrorStatusToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not ControllerErrorStatus status)
            {
                return LocalizationResource.NotAvailable;
            }

            var errors = Enum.GetValues<ControllerErrorStatus>().Where(e => e != 0 && status.HasFlag(e));
            return errors.Any() ? string.Concat(errors.Select(e => e + " ")) : LocalizationResource.OK;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
