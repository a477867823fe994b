/*
 * Chains two value converters: the output of Converter1 becomes the input of Converter2. Only the
 * forward direction is supported.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class CombiningConverter : IValueConverter
    {
        /// <summary>
        /// Both converters must be set before the first conversion; otherwise Convert throws a
        /// NullReferenceException.
        /// </summary>
        public IValueConverter Converter1 { get; set; }
        public IValueConverter Converter2 { get; set; }

        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both converters receive the same final targetType, parameter and culture. As a
            // result, a parameter such as an inversion flag affects both steps.
            object interVal = Converter1.Convert(value, targetType, parameter, culture);
            return Converter2.Convert(interVal, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
