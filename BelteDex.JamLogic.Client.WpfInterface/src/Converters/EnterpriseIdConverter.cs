/*
 * Turns an integer enterprise id into that enterprise's name for string targets by looking it up
 * in the client's enterprise cache; any other target type gets the id back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DynamicData.Kernel;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters;

public class EnterpriseIdConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        object? result = null;

        if (value is not int)
        {
            return result;
        }

        if (targetType == typeof(string))
        {
            // ValueOrDefault yields null when the id is not in the cache, so the name stays unset.
            var enterprise = JlContext.Client.Enterprises.Lookup((int)value).ValueOrDefault();
            if (enterprise != null)
            {
                result = enterprise.Name;
            }
        }

        // Reached with null for non-string targets or uncached ids, so the raw int passes through
        // unchanged.
        result ??= value;

        return result;
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
