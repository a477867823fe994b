using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Lists the flags set in a status value of type T, each name followed by a space, e.g.
    /// Power|Pixel gives "Power Pixel "; with no flag set it shows OK.
    /// </summary>
    public abstract class FlagsToTextConverter<T> : IValueConverter where T : struct, Enum
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not T status)
            {
                return LocalizationResource.NotAvailable;
            }

            var errors = Enum.GetValues<T>().Where(e => System.Convert.ToInt64(e) != 0 && status.HasFlag(e));
            return errors.Any() ? string.Concat(errors.Select(e => e + " ")) : LocalizationResource.OK;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
