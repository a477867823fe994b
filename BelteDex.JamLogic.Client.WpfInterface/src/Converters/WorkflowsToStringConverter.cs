/*
 * Renders a map of workflow states as display text, handing the formatting to
 * InformativeStringBuilder.GetWorkflowString. The builder gets two flags from the client context:
 * whether the selected enterprise limits the wizard to admins, and whether the current user holds
 * the EditWorkflow right.
 */
using BelteDex.JamLogic.Model.Translator;
using System;
using System.Collections.Generic;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Security;
using BelteDex.JamLogic.Model.Security.Rights;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Converter for a string.
    /// <code>Converter="{StaticResource WorkflowsToStringConverter}"</code>
    /// </summary>
    public class WorkflowsToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both flags are read before the type check, so the client, its selected enterprise
            // and its permissions must be set even when the value is null.
            var showDisabled = JlContext.Client.SelectedEnterprise.Options.SpecialPerms.HasFlag(EnterpriseSpecialPerms.SwzWizardAdminOnly);
            var editWorkflow = JlContext.Client.ClientPermissions.HavePermissions(AdminRights.EditWorkflow);

            // Only a dictionary of exactly this shape is formatted; anything else yields null.
            var workflowsStates = value as IDictionary<int, KeyValuePair<string, WorkflowStateDevice>>;
            if (workflowsStates == null)
            {
                return null;
            }

            return InformativeStringBuilder.GetWorkflowString(workflowsStates, showDisabled, editWorkflow);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
