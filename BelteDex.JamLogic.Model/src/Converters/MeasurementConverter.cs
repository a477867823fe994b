/*
 * Converts millimetre readings to inches for the en-US and en-GB cultures and names the matching
 * unit; any other culture keeps millimetres.
 */
using System;
using System.Globalization;
using System.Threading;

namespace BelteDex.JamLogic.Model.Converters
{
    public class MeasurementConverter : IModelValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            culture ??= Thread.CurrentThread.CurrentUICulture;
            if (value == null)
            {
                return null;
            }

            // The culture name must match exactly: 25.4 becomes about 1.0, while "en-CA" or plain
            // "en" pass the value through unchanged in its original type.
            if (culture.Name is "en-US" or "en-GB")
            {
                value = System.Convert.ToDouble(value) * 0.0393701; //mm to in
            }
            return value;
        }

        public string GetUnit(CultureInfo culture)
        {
            culture ??= Thread.CurrentThread.CurrentUICulture;

            return culture.Name is "en-US" or "en-GB" ? "in." : "mm";
        }
    }
}
