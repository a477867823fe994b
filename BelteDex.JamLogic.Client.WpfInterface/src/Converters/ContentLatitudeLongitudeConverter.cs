/*
 * Formats a signed decimal-degree double as its absolute value followed by a hemisphere letter
 * taken from LocalizationResource. For example, -73.5 with a true (longitude) parameter gives
 * "73.5°" followed by the west letter. A false or null parameter means latitude. A null value
 * gives null.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Converts latitude and longitude from decimal degrees to N, S, E, and W 
    /// </summary>
    public class ContentLatitudeLongitudeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string strLatorLng = null;
            string hemi = null;
            string format = "{0}°";

            if (value != null)
            {
                try
                {
                    // If the parameter cannot be read as a bool, the catch runs while format is
                    // still "{0}°", so the final text carries no hemisphere letter.
                    bool isLongitude = System.Convert.ToBoolean(parameter);

                    if (value is double)
                    {
                        if (isLongitude)
                            hemi = ((double)value < 0) ? LocalizationResource.WestShort : LocalizationResource.EastShort;
                        else
                            hemi = ((double)value < 0) ? LocalizationResource.SouthShort : LocalizationResource.NorthShort;

                        // double.Epsilon is the smallest positive double, so only an exact 0 (or
                        // -0) matches this test. Zero is shown as "0°" with no letter.
                        format = (Math.Abs((double)value) < double.Epsilon) ? "{0}°" : "{0}° {1}";
                    }
                }
                catch
                {
                    strLatorLng = string.Format(format, Math.Abs((double)value));
                }
            }

            if (value != null)
            {
                // The chosen format string records whether a hemisphere was picked, so hemi is
                // only used when it was set.
                if (format == "{0}° {1}")
                {
                    strLatorLng = string.Format(format, Math.Abs((double)value), hemi);
                }
                else
                {
                    strLatorLng = string.Format(format, Math.Abs((double)value));
                }
            }

            return strLatorLng;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
