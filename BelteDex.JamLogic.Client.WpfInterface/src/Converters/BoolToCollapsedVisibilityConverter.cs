/*
 * Turns one or several truthy values into Visible or Collapsed. A true parameter inverts the
 * result. The single-value form converts its value to bool, while the multi-value form ANDs all of
 * its inputs. Neither form converts back.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Takes in a boolean value then returns Visibility.Visible or Visibility.Collapsed
    ///  depending on its value
    /// </summary>
    public class BoolToCollapsedVisibilityConverter :IValueConverter, IMultiValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Convert.ToBoolean treats nonzero numbers as true and null as false, reads the
            // strings "True" and "False", and throws on other strings. A null value therefore
            // collapses unless the result is inverted.
            bool boolValue = System.Convert.ToBoolean(value);
            if (System.Convert.ToBoolean(parameter))
            {
                boolValue = !boolValue;
            }
            return boolValue ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Inputs that are not IConvertible, such as null or DependencyProperty.UnsetValue, are
        /// skipped and so count as true. An empty array gives Visible, or Collapsed when inverted.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool visible = true;
            bool inverse = System.Convert.ToBoolean(parameter);

            foreach (object o in values)
            {
                object testO = o;
                //unwrap visibility
                if (o is Visibility)
                {
                    // Without this unwrapping, the enum would convert through its number: Visible
                    // is 0 and would read as false, while Hidden and Collapsed would read as true.
                    testO = (Visibility)o == Visibility.Visible;
                }

                //if we have a convertable object then we find its boolean value
                if (testO is IConvertible)
                {
                    if (!System.Convert.ToBoolean(testO))
                    {
                        visible = false;
                        // The first false input decides the result, and the remaining inputs are
                        // not examined.
                        break;
                    }
                }
            }

            // Inversion comes after the AND, so an inverted result is Visible as soon as any
            // single input is false.
            if (inverse)
            {
                visible = !visible;
            }

            return visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
