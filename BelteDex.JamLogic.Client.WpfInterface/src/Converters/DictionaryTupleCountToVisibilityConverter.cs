/*
 * Decides whether a dictionary of containers holds anything the current user may see. Catalog
 * admins count every entry, while others count only non-Input containers. The result is a
 * Visibility or a bool, depending on targetType.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Security;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class DictionaryTupleCountToVisibilityConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Without a client, the user is treated as a non-admin.
            bool isAdmin = JlContext.Client != null && JlContext.Client.ClientPermissions.HavePermissions(BelteDex.JamLogic.Model.Security.Rights.AdminRights.CATALOG_ADMIN);
            bool hasItems = false;

            // Any other value, including null or a dictionary of different types, leaves hasItems
            // false.
            if (value is IDictionary<int, Tuple<string, ContainerType>> items)
            {
                if (isAdmin && items.Count() > 0)
                    hasItems = true;
                else
                    hasItems = items.Where(t => t.Value.Item2 != ContainerType.Input).Count() > 0;
            }


            if (targetType == typeof(Visibility))
            {
                // A null parameter hides the element and keeps its space, while any non-null
                // parameter collapses it.
                return hasItems ? Visibility.Visible : parameter == null ? Visibility.Hidden : Visibility.Collapsed;
            }
            else
            {
                // For non-Visibility targets, any non-null parameter inverts the bool, so "no
                // items" becomes true.
                return parameter == null ? hasItems : !hasItems;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
