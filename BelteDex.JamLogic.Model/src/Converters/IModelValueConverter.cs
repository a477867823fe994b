/*
 * Contract that converts a value to a target type under a given culture and supplies a unit string
 * for that culture.
 */
using System;
namespace BelteDex.JamLogic.Model.Converters;
public interface IModelValueConverter {
    object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
    string GetUnit(System.Globalization.CultureInfo culture);
}
