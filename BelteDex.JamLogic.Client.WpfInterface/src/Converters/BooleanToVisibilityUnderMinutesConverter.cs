/*
 * Combines several bound values into one Visibility: Visible unless some non-null value counts as
 * false, and Collapsed as soon as one does. A DateTime counts as true when it lies within the last
 * N minutes, N being the converter parameter. A Visibility counts only when Visible, and other
 * convertible values go through Convert.ToBoolean.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class BooleanToVisibilityUnderMinutesConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool bResult = true;
            foreach (object val in values)
            {
                object curVal = val;

                if (val != null)
                {
                    if (val is DateTime dt)
                    {
                        // The parameter is unboxed as an int. With parameter 5, a time 3 minutes
                        // before UtcNow gives true and one 7 minutes before gives false.
                        var baseTimeoffset = new TimeSpan(0, (int)parameter, 0);
                        curVal = dt >= DateTime.UtcNow.Subtract(baseTimeoffset);
                    }

                    if (val.GetType() == typeof(System.Windows.Visibility))
                    {
                        curVal = ((Visibility)val == Visibility.Visible);
                    }

                    // Nulls and non-IConvertible values are skipped, so an empty array yields
                    // Visible.
                    if ((curVal is IConvertible) && !(System.Convert.ToBoolean(curVal)))
                    {
                        bResult = false;
                        break;
                    }
                }
            }
            return (bResult == true ? Visibility.Visible : Visibility.Collapsed);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
