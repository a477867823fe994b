using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using BelteDex.JamLogic.Model;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters;

/// <summary>
/// Provides a value converter to transform a collection of <see cref="ContainerLabel"/> objects
/// into a comma-separated string of their corresponding label names.
/// </summary>
public class LabelsToTextConverter : IValueConverter
{
    /// <summary>
    /// Converts a collection of <see cref="ContainerLabel"/> objects to a comma-separated list
    /// of their associated label names from the application's labels collection.
    /// </summary>
    /// <param name="value">A list of <see cref="ContainerLabel"/> objects to be converted.</param>
    /// <param name="targetType">The type of the binding target; not used in this implementation.</param>
    /// <param name="parameter">An optional parameter; not used in this implementation.</param>
    /// <param name="culture">The culture information; not used in this implementation.</param>
    /// <returns>
    /// A string containing the names of the labels corresponding to the provided container labels,
    /// separated by commas. Returns an empty string if the input is not a list of labels.
    /// </returns>
    /// <remarks>
    /// If a container label's <see cref="ContainerLabel.LabelId"/> does not exist in
    /// <see cref="JlContext.Client.Labels"/>, the returned string will not include those labels.
    /// </remarks>
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Only an IList is accepted; other enumerables of labels, and null, give an empty string.
        if (value is IList<ContainerLabel> myLabels)
        {
            // This is an inner join, so ids missing from the client's label cache drop out, and a
            // duplicate id in the input appears twice. Names keep the input order.
            string[] convertedLabelStrings = myLabels.Join(JlContext.Client.Labels.Items, label => label.LabelId,
                label => label.Id,
                (label, label1) => label1.Name).ToArray();
            return string.Join(", ", convertedLabelStrings);
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// This value converter does not support value conversion from a string.
    /// </summary>
    /// <param name="value">The value to be converted back. Not used.</param>
    /// <param name="targetType">The type of the target conversion. Not used.</param>
    /// <param name="parameter">An optional parameter for the converter. Not used.</param>
    /// <param name="culture">The culture information for the conversion. Not used.</param>
    /// <returns>Always throws <see cref="NotImplementedException"/>.</returns>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
