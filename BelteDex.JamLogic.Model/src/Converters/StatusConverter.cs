/*
 * Turns a DeviceState into its localized text through EnumTranslator; any other value, including
 * null, becomes null.
 */
using System;
using System.Globalization;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Translator;

namespace BelteDex.JamLogic.Model.Converters
{
    public class StatusConverter : IModelValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DeviceState state ? EnumTranslator.LocalizeDeviceState(state) : null;
        }

        public string GetUnit(CultureInfo culture)
        {
            // A status has no unit, so asking for one throws.
            throw new NotSupportedException();
        }
    }
}
