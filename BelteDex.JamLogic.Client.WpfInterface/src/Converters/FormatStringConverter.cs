/*
 * Formats a single bound value, or a multi-binding's values, with a composite format string passed
 * as the converter parameter. Without a string parameter, the single value falls back to ToString
 * and multiple values are concatenated.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters;

public class FormatStringConverter : IValueConverter, IMultiValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo? culture)
    {
        // Try to interpret the parameter as a format string
        string? format = parameter as string;

        if (value == null)
        {
            return null;
        }

        if (format == null)
        {
            return value.ToString();
        }

        // The value fills placeholder {0}; for example, format "{0} km" with 12 gives "12 km". A
        // null culture means the current culture.
        return string.Format(culture, format, value);
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }

    public object? Convert(object?[]? values, Type targetType, object? parameter, CultureInfo? culture)
    {
        // Interpret the parameter as a format string, or null.
        string? format = parameter as string;

        // Apply the format string
        if (format == null)
        {
            // Values are joined with no separator, and null elements become empty text.
            return string.Concat(values);
        }

        // Values is passed as the params array, so {0} and {1} index the bindings in order; for
        // example, "{0} of {1}" with 3 and 7 gives "3 of 7".
        return string.Format(culture, format, values);
    }

    public object[] ConvertBack(object? value, Type[] targetTypes, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
