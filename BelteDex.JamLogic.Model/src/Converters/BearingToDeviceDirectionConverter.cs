/*
 * Turns a nullable unsigned bearing into a localized direction string, giving an empty string when
 * the bearing is absent or 361, and reports no unit.
 */
using System;
using System.Globalization;
using BelteDex.JamLogic.Model.Translator;

namespace BelteDex.JamLogic.Model.Converters
{
    public class BearingToDeviceDirectionConverter : IModelValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any boxed type other than uint, such as an int, also becomes null here and so yields
            // an empty string.
            var val = value as uint?;
            if (val == null || val == 361u)
                return string.Empty;

            return InformativeStringBuilder.LocalizeAzimuthFromTrueNorthBearingDirection(val.Value);
        }

        public string GetUnit(CultureInfo culture)
        {
            return string.Empty;
        }
    }
}
