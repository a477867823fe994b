using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Data;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters;

/// <summary>
/// Provides a value converter for retrieving a formatted software module descriptor string
/// from a collection of <see cref="Module"/> entities.
/// Specifically, this converter inspects a collection of modules and returns a string that
/// describes the first software module (<see cref="ModuleType.Software"/>), including its make,
/// model, and version if available; otherwise, returns <see cref="string.Empty"/>.
/// </summary>
public class GetSoftwareModuleStringConverter : IValueConverter
{
    /// <summary>
    /// This value converter does not support converting a descriptive string back to modules.
    /// </summary>
    /// <param name="value">The value to be converted back; not used.</param>
    /// <param name="targetType">The type of the target conversion; not used.</param>
    /// <param name="parameter">An optional parameter; not used.</param>
    /// <param name="culture">The culture to use in the converter; not used.</param>
    /// <returns>Always throws <see cref="NotImplementedException"/>.</returns>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Converts a collection of modules to a descriptive string containing the make, model, and version
    /// of the first software module.
    /// </summary>
    /// <param name="value">Expected to be an <see cref="IEnumerable{Module}"/>.</param>
    /// <param name="targetType">The type of the binding target property.</param>
    /// <param name="parameter">An optional parameter for the converter; not used in this implementation.</param>
    /// <param name="culture">The culture to use in the converter; not used in this implementation.</param>
    /// <returns>
    /// A string containing the first software module's make, model, and version, separated by spaces,
    /// if found; otherwise, an empty string.
    /// </returns>
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Every exit returns this builder's text, so a non-module input or a missing software
        // module gives an empty string, never null.
        StringBuilder sb = new StringBuilder();
        if (value is not IEnumerable<Module> modules)
        {
            return sb.ToString();
        }

        // Only the first software module in enumeration order is described; any others are
        // ignored.
        Module? module = modules.FirstOrDefault(t => t.Type == ModuleType.Software);
        if (module == null)
        {
            return sb.ToString();
        }

        // Null parts append nothing, but the separating spaces are still written, so a module with
        // no model reads "Make  1.2".
        sb.Append(module.Make);
        sb.Append(" ");
        sb.Append(module.Model);
        sb.Append(" ");
        sb.Append(module.Version);

        return sb.ToString();
    }
}
