/*
 * Shows a km/h value in the unit of the binding culture's region and converts edits back to km/h.
 * Metric regions other than GB keep kilometres and the rest get miles; e.g. 100 km/h shows as 62,
 * and 62 converts back to 100 (99.78 rounded).
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class SpeedUnitKmhToRegionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var kmph = System.Convert.ToSingle(value);

            // The region is built from the LCID, so the culture needs to be specific; a neutral
            // culture has no region.
            var reg = new RegionInfo(culture.LCID);
            if (reg.IsMetric && reg.Name != "GB")
            {
                // Math.Round works on the float promoted to double, returns a double, and rounds
                // halves to even.
                return Math.Round(kmph);
            }
            else
            {
                return Math.Round(kmph * 0.621371f);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var speed = System.Convert.ToSingle(value);

            var reg = new RegionInfo(culture.LCID);
            if (reg.IsMetric && reg.Name != "GB")
            {
                return Math.Round(speed);
            }
            else
            {
                return Math.Round(speed * 1.609344f);
            }
        }
    }
}
