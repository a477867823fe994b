using System;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Display lane converter.
    /// </summary>
    public class DisplayLaneConverter : IValueConverter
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
            System.Text.StringBuilder lanes = new System.Text.StringBuilder();

            if (value == null)
            {
                return lanes.ToString();
            }

            // The value is read as a lane bit mask, where bit 0 is lane 1. A negative value throws
            // OverflowException.
            ulong val = System.Convert.ToUInt64(value);
            if (val == 0)
            {
                // An empty mask shows as "0", not as empty text.
                lanes.Append("0");
            }
            else
            {
                byte index = 1;
                // Set bits are listed from lowest to highest. For example, 0b1011 = 11 gives
                // "1-2-4".
                while (val > 0)
                {
                    if ((val & 1) == 1)
                    {
                        if (lanes.Length > 0)
                        {
                            lanes.Append("-");
                        }

                        lanes.Append(index);
                    }

                    val >>= 1;
                    index++;
                }
            }

            return lanes.ToString();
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
            throw new NotImplementedException();
        }
    }
}
