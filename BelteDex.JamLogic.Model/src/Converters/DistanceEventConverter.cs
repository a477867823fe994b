using System;
using System.Globalization;


namespace BelteDex.JamLogic.Model.Converters
{
    public class DistanceEventConverter : IModelValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value passes straight through as null instead of throwing.
            if (value == null)
            {
                return null;
            }
            // The value must be a boxed uint, taken as metres; unboxing any other boxed type, even
            // int, throws InvalidCastException.
            var meters = new DistanceUnit()
            {
                Metres = (uint)value
            };
            var f = meters.ValueBig;
            // Formats with three decimals in the given culture; a null ValueBig yields null.
            return f?.ToString("F3",culture);
        }

        /// <summary>
        /// Reads the large-unit label from a default DistanceUnit; culture is ignored.
        /// </summary>
        public string GetUnit(CultureInfo culture)
        {
            var du = new DistanceUnit();
            return du.UnitBig;
        }
    }
}
