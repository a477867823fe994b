/*
 * Turns a TravelTimeState value into a localized label for display, choosing a
 * LocalizationResource string by enum member.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class TravelTimeStateToSwzDesignConditionName : IValueConverter
    {
        /// <summary>
        /// Returns a LocalizationResource string; the targetType, parameter and culture arguments
        /// are never read.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TravelTimeState condition;
            // Anything that is not a TravelTimeState, null included, is treated as Default.
            condition = value is TravelTimeState value1 ? value1 : TravelTimeState.Default;
            switch (condition)
            {
                case TravelTimeState.Ok:
                    // The Ok state shows the FreeFlow label rather than one named after Ok.
                    return LocalizationResource.FreeFlow;
                case TravelTimeState.Slow:
                    return LocalizationResource.Slow;
                case TravelTimeState.Stopped:
                    return LocalizationResource.Stopped;
                case TravelTimeState.Default:
                    return LocalizationResource.Default;
                // Enum values with no case here show the Unknown label.
                default:
                    return LocalizationResource.Unknown;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any call throws, so bindings using this converter must not write back to their
            // source.
            throw new NotImplementedException();
        }
    }
}
