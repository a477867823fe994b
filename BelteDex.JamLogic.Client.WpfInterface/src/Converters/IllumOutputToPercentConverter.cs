/*
 * Formats a light output reading as a whole percentage for one-way bindings: ConvertBack throws,
 * and any value other than a boxed int shows the localised not-available text.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Shows a sign's light output (NTCIP dmsIllumLightOutputStatus, 0 to 65535) as a percentage,
    /// e.g. 32768 gives "50 %".
    /// </summary>
    public class IllumOutputToPercentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not int output)
            {
                return LocalizationResource.NotAvailable;
            }

            // 65535 gives 100 %, 0 gives 0 %; no clamp applies above 65535.
            return $"{Math.Round(output * 100.0 / 65535)} %";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
