using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Security.Rights;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Dictionary to pairs converter.
    /// </summary>
    public class DictionaryToPairListConverter : IValueConverter
    {
        /// <summary>
        /// Converts value.
        /// </summary>
        /// <param name="value">The value to covert.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is IDictionary<int, Tuple<string, ContainerType>> dictionary))
            {
                return null;
            }

            // Only a client with the ConfigureOPZ right sees Mesh entries. With no client, the
            // right is treated as missing.
            bool adminPermission = JlContext.Client != null &&
                                   JlContext.Client.ClientPermissions.HavePermissions(AdminRights.ConfigureOPZ);
            if (adminPermission)
            {
                // Only Item1 is shown, one entry per line, in the dictionary's enumeration order.
                return string.Join(Environment.NewLine, dictionary.Select(pair => pair.Value.Item1));
            }

            return string.Join(
                Environment.NewLine,
                dictionary
                    .Where(t => t.Value.Item2 != ContainerType.Mesh)
                    .Select(pair => pair.Value.Item1));
        }

        /// <summary>
        /// Converts back value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
