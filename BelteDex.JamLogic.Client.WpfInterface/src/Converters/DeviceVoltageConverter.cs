using System;
using System.Linq;
using System.Windows.Data;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Device voltage converter.
    /// </summary>
    public class DeviceVoltageConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts value.
        /// </summary>
        /// <param name="values">The values to covert.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            PowerUnit powerUnit = ConvertVoltage(values);
            if (powerUnit != null)
            {
                return powerUnit.VoltageString;
            }

            return string.Empty;
        }

        /// <summary>
        /// Выбор модуля питания.
        /// </summary>
        /// <param name="values">Источник питания и словарь модулей питания.</param>
        /// <returns>Модуль питания по приоритету источника.</returns>
        public PowerUnit ConvertVoltage(params object[] values)
        {
            // Expects exactly two values: a PowerSource and a dictionary of power units keyed by
            // type. Any other count, or a null dictionary, gives null, which is shown as empty
            // text.
            if (values == null || values.Length != 2 || values[1] == null)
            {
                return null;
            }

            // A missing or non-PowerSource first value counts as None.
            PowerSource powerSource = values[0] as PowerSource? ?? PowerSource.Unknown;
            if (!(values[1] is System.Collections.Generic.Dictionary<PowerTypeLogType, PowerUnit> powerStatusDict)
                 || powerStatusDict.Count <= 0)
            {
                return null;
            }

            // Used only when no preferred type is present: the first unit that has a voltage, or
            // else the first unit.
            PowerUnit powerUnitComponent = powerStatusDict.Values.FirstOrDefault(t => t.Voltage.HasValue)
                                           ?? powerStatusDict.First().Value;

            PowerUnit powerUnit;
            // Priority order: Solar when running on solar, then External whenever it is present,
            // then Battery when running on battery, then Solar, then Battery.
            if (powerSource == PowerSource.Solar
                && powerStatusDict.TryGetValue(PowerTypeLogType.Solar, out powerUnit))
            {
                powerUnitComponent = powerUnit;
            }
            else if (powerStatusDict.TryGetValue(PowerTypeLogType.Line, out powerUnit))
            {
                powerUnitComponent = powerUnit;
            }
            else if (powerSource == PowerSource.BatteryUps
                     && powerStatusDict.TryGetValue(PowerTypeLogType.Battery, out powerUnit))
            {
                powerUnitComponent = powerUnit;
            }
            else if (powerStatusDict.TryGetValue(PowerTypeLogType.Solar, out powerUnit))
            {
                powerUnitComponent = powerUnit;
            }
            else if (powerStatusDict.TryGetValue(PowerTypeLogType.Battery, out powerUnit))
            {
                powerUnitComponent = powerUnit;
            }

            return powerUnitComponent;
        }

        /// <summary>
        /// Converts back value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetTypes">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
