using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace BelteDex.JamLogic.MultiControl.WPF.Converters
{
    /// <summary>
    /// Visible when the bound value equals the converter parameter (same type and value, e.g. a
    /// boxed int page number), Collapsed otherwise.
    /// </summary>
    public class IsEqualToConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, parameter) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
