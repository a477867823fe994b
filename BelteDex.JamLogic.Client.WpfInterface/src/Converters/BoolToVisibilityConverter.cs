/*
 * Shows or hides an element from bool inputs while keeping its layout space, because the negative
 * result is Hidden. A true parameter inverts the result. The multi-value form ANDs its inputs.
 * Neither form converts back.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Takes in a boolean value then returns Visibility.Visable or Visibility.Hidden
    ///  depending on it's value
    /// </summary>
    public class BoolToVisibilityConverter :IValueConverter, IMultiValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A direct cast is used here, so a null or non-bool value throws instead of being
            // converted.
            bool boolValue = (bool)value;
            if (System.Convert.ToBoolean(parameter))
            {
                boolValue = !boolValue;
            }
            return boolValue ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Every convertible input must be true for Visible. Non-IConvertible inputs such as null
        /// or UnsetValue are ignored, and an empty array counts as all true.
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
                    // Visibility.Visible has the number 0, so converting the enum to bool directly
                    // would give false for Visible. Comparing against Visible fixes the meaning.
                    testO = (Visibility)o == Visibility.Visible;
                }

                //if we have a convertable object then we find it's boolean value
                if (testO is IConvertible)
                {
                    if (!System.Convert.ToBoolean(testO))
                    {
                        visible = false;
                        // Stops at the first false input, because the AND result cannot change
                        // after that.
                        break;
                    }
                }
            }

            // Applied after the AND, so with a true parameter the element shows whenever at least
            // one input is false.
            if (inverse)
            {
                visible = !visible;
            }

            return visible ? Visibility.Visible : Visibility.Hidden;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
