using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Device voltage converter PTSS UnitInfo.
    /// </summary>
    public class DeviceVoltageConverterPtssUnitInfo : IValueConverter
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
            // Only a List<PowerUnit> is accepted. Other collection types return null.
            if (value == null || !(value is List<PowerUnit> powerUnit))
            {
                return null;
            }

            // Priority order: External, Battery, Solar, regardless of the active source. If none
            // are present, null is returned.
            PowerUnit powerUnitComponent = powerUnit.FirstOrDefault(t => t.Type == PowerTypeLogType.Line);
            if (powerUnitComponent != null)
            {
                return powerUnitComponent.VoltageString;
            }

            powerUnitComponent = powerUnit.FirstOrDefault(t => t.Type == PowerTypeLogType.Battery);
            if (powerUnitComponent != null)
            {
                return powerUnitComponent.VoltageString;
            }

            powerUnitComponent = powerUnit.FirstOrDefault(t => t.Type == PowerTypeLogType.Solar);
            if (powerUnitComponent != null)
            {
                return powerUnitComponent.VoltageString;
            }

            return null;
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
