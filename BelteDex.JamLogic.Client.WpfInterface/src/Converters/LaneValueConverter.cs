using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters;

/// <summary>
/// Provides a value converter that converts a lane selection value—represented as a bitmask—
/// to a list of one-based lane indices and vice versa.
/// </summary>
public class LaneValueConverter : IValueConverter
{
    /// <summary>
    /// Converts a lane value (stored as a bitmask) to a list of one-based lane indices.
    /// </summary>
    /// <param name="value">The lane value to convert. When not null, should be castable to an unsigned 64-bit integer.</param>
    /// <param name="targetType">The target type; not used.</param>
    /// <param name="parameter">The converter parameter; not used.</param>
    /// <param name="culture">The culture to use in the converter; not used.</param>
    /// <returns>
    /// An object representing a list of byte values, where each set bit in the input is converted into its 1-based index.
    /// For instance, a bitmask value of 5 (binary 101) produces a list containing [1, 3].
    /// </returns>
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // The list is empty for null input, which differs from zero input, where it holds a single
        // 0.
        IList result = new List<object>();

        if (value != null)
        {
            ulong theValue = System.Convert.ToUInt64(value);
            // A zero mask is shown as the single entry 0 instead of an empty list. ConvertBack
            // discards it, so it maps back to 0.
            if (theValue == 0)
            {
                result.Add((byte)0);
            }
            else
            {
                // Bit 0 is lane 1. A mask of 12 (binary 1100) gives [3, 4]. A byte index holds all
                // 64 lanes of a ulong.
                byte index = 1;
                while (theValue > 0)
                {
                    if ((theValue & 1) == 1)
                    {
                        result.Add(index);
                    }

                    // The loop stops once no higher bits remain, so at most 64 passes run.
                    theValue >>= 1;
                    index += 1;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Converts a list of one-based lane indices to a lane value (stored as a bitmask).
    /// </summary>
    /// <param name="value">An IList of objects representing one-based lane indices.</param>
    /// <param name="targetType">The target type; not used.</param>
    /// <param name="parameter">The converter parameter; not used.</param>
    /// <param name="culture">The culture to use in the converter; not used.</param>
    /// <returns>
    /// An unsigned 64-bit integer representing the lane selection. Each bit corresponds to a lane, where the least significant bit represents lane 1.
    /// </returns>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        ulong returnValue = 0UL;
        if (value is IList rawLanes)
        {
            // Convert each input to a byte and filter for values greater than zero.
            returnValue = rawLanes.Cast<object>()
                .Select(System.Convert.ToByte)
                .Where(theValue => theValue > 0)
                .Aggregate(returnValue, (current, theValue) => current | (1UL << (theValue - 1)));
        }

        return returnValue;
    }
}
