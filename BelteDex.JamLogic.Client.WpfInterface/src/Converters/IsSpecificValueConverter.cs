/*
 * Compares the bound value's string form with the parameter. Convert yields a bool or a
 * Visibility, and ConvertBack turns true into the parameter's value, for example to bind a group
 * of options to one enum property.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Boolean Converter that reports on whether the value is the specified one 
    /// </summary>
    public class IsSpecificValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //if the parameter ends with hidden then we return hidden instead of collapsed
            bool hidden = false;

            bool boolValue;
            // If either side is null, the result is true only when both are null.
            if (value == null || parameter == null)
                boolValue = value == parameter;
            else
            {
                string val = parameter.ToString();
                // For example, "EditHidden" is compared as "Edit" and gives Hidden on a mismatch.
                // Replace removes every "Hidden" in the text, not only the suffix.
                if (parameter.ToString().EndsWith("Hidden"))
                {
                    val = val.Replace("Hidden", "");
                    hidden = true;
                }
                // Ordinal, case-sensitive comparison of strings, so the enum value Edit matches
                // "Edit" but not "edit".
                boolValue = (value.ToString() == val);
            }

            if (targetType == typeof(Visibility))
            {
                return boolValue ? Visibility.Visible : (hidden ? Visibility.Hidden : Visibility.Collapsed);
            }

            return boolValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a bool. An unchecked option returns null instead of clearing the
            // property to a value.
            if ((bool)value)
            {
                if (targetType == typeof(int))
                {
                    // An int target parses the parameter as a number. Other targets given a string
                    // go through Enum.Parse, which requires targetType to be an enum.
                    return int.Parse((string)parameter);
                }
                else if (parameter is string)
                {
                    return Enum.Parse(targetType, (string)parameter);
                }
                else
                {
                    return parameter;
                }
            }
            else
            {
                return null;
            }
        }
    }
}
