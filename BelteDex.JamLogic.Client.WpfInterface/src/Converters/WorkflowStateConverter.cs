/*
 * Reduces device workflow states to a colour name. Green means all are running. Orange (for
 * catalog admins) or Green (for others) means at least one is in error. Red means all are stopped,
 * and Yellow covers any other mix. Only the first bound value that is set and non-empty decides,
 * and null is returned if there is none.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;
using System.Windows;
using BelteDex.JamLogic.Model.Security;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class WorkflowStateConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // JlContext.Client is read without a null check, so a client must exist before this
            // binding evaluates.
            bool isAdmin = JlContext.Client.ClientPermissions.HavePermissions(BelteDex.JamLogic.Model.Security.Rights.AdminRights.CATALOG_ADMIN);            
            foreach (object value in values)
            {
                if (value != DependencyProperty.UnsetValue)
                {
                    // Every set value must be this exact dictionary type, or the cast throws.
                    var deviceStates = (Dictionary<int, KeyValuePair<string, WorkflowStateDevice>>)value;
                    // An empty dictionary is skipped, and the next bound value is tried.
                    if (deviceStates.Count > 0)
                    {
                        // The order of checks matters. For example, {Running, Error} is not all
                        // running, so it reaches the error test and gives Orange for an admin.
                        // {Error, Stopped} also gives Orange rather than Red, and {Running,
                        // Stopped} gives Yellow.
                        if (deviceStates.All(t => t.Value.Value == WorkflowStateDevice.Running))
                            return "Green";
                        else if (deviceStates.Any(t => t.Value.Value == WorkflowStateDevice.Error))
                            return isAdmin == true ? "Orange" : "Green";
                        else if (deviceStates.All(t => t.Value.Value == WorkflowStateDevice.Stopped))
                            return "Red";
                        else
                            return "Yellow";
                    }
                }
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
