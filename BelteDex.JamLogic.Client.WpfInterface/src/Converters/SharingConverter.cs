/*
 * Turns a container's sharing map into a newline-separated list of enterprise names for display.
 * Each key of SharedTo is resolved against the client's enterprise cache, and keys with no cached
 * enterprise are dropped.
 */
using System;
using System.Linq;
using System.Windows.Data;
using DynamicData.Kernel;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Security;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Converter for a string.
    /// <code>Converter="{StaticResource SharingConverter}"</code>
    /// </summary>
    public class SharingConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Null, not an empty string, means nothing is shared; it is also returned when the
            // value is not a ContainerBase.
            if (!(value is BelteDex.JamLogic.Model.Containers.ContainerBase container) || container.SharedTo == null ||
                container.SharedTo.Count == 0)
            {
                return null; // default
            }

            // If no key resolves to an enterprise, the result is an empty string rather than null.
            return string.Join(
                Environment.NewLine, container.SharedTo
                    .Select(i => JlContext.Client.Enterprises.Lookup(i.Key).ValueOrDefault()).Where(enterprise => enterprise != null).Select(enterprise => enterprise.Name));
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
