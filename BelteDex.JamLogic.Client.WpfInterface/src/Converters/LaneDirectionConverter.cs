using System;
using System.Globalization;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters;

/// <summary>
/// Provides a value converter for converting a nullable byte lane direction 
/// to a <see cref="LaneDirection"/> enumeration and vice versa.
/// Used to bind a nullable byte direction property to a <see cref="LaneDirection"/> enumeration property.
/// </summary>
public class LaneDirectionConverter : IValueConverter
{
    /// <summary>
    /// Converts a nullable byte representing a lane direction to its corresponding <see cref="LaneDirection"/> enumeration.
    /// </summary>
    /// <param name="value">The value to convert (expected to be <c>byte?</c>).</param>
    /// <param name="targetType">The type of the target binding property (not used).</param>
    /// <param name="parameter">An optional parameter for conversion (not used).</param>
    /// <param name="culture">Culture information for conversion (not used).</param>
    /// <returns>The <see cref="LaneDirection"/> enumeration value corresponding to the input byte.</returns>
    public object Convert(object? value,
                          Type targetType,
                          object? parameter,
                          CultureInfo culture)
    {
        // A null byte shows as Disabled, so the UI never sees a null direction.
        LaneDirection laneDirection = LaneDirection.Unset;
        if (value != null)
        {
            // The cast expects a boxed byte. Any byte value is accepted even when LaneDirection
            // has no member for it.
            laneDirection = (LaneDirection)((byte?)value).Value;
        }

        return laneDirection;
    }

    /// <summary>
    /// Converts a <see cref="LaneDirection"/> enumeration to its corresponding nullable byte value.
    /// </summary>
    /// <param name="value">The value to convert (expected to be <see cref="LaneDirection"/>).</param>
    /// <param name="targetType">The type of the target binding property (not used).</param>
    /// <param name="parameter">An optional parameter for conversion (not used).</param>
    /// <param name="culture">Culture information for conversion (not used).</param>
    /// <returns>The byte (or null) corresponding to the input <see cref="LaneDirection"/> enumeration value.</returns>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Null comes back as null rather than the Disabled value, so a null direction only
        // survives a round trip if the binding never writes back.
        byte? byteValue = null;
        if (value != null)
        {
            // The unboxing cast throws if the incoming value is anything other than a
            // LaneDirection.
            byteValue = (byte)(LaneDirection)value;
        }

        return byteValue;
    }
}
