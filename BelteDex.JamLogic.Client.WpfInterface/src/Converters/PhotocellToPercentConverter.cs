using System;
using System.Globalization;
using System.Windows.Data;
using BelteDex.JamLogic.Model;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Shows a sign's photocell level as a percentage of its maximum level, e.g. level 512 of 1024
    /// gives "50 %"; N/A when either is missing or the maximum is 0.
    /// </summary>
    public class PhotocellToPercentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not VmsStatus status || status.IlluminationPhotocellLevelStatus == null ||
                status.IlluminationMaxPhotocellLevel is null or 0)
            {
                return LocalizationResource.NotAvailable;
            }

            return $"{Math.Round(status.IlluminationPhotocellLevelStatus.Value * 100.0 / status.IlluminationMaxPhotocellLevel.Value)} %";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
