/*
 * Turns an AfadFlaggingType into the short label shown through a WPF binding. The synchronous solo
 * kind and both asynchronous solo kinds read "Solo", and the duo kinds read "Duo". None, a null
 * value and any value of another type all read as an empty string.
 */
using System;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class AfadFlaggingTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            AfadFlaggingType type;
            // The is test is false for null and for boxed values of other types, so those return
            // an empty string before any cast is tried.
            if(value is AfadFlaggingType) 
            {
                type = (AfadFlaggingType)value;
            }
            else 
            {
                return string.Empty;
            }           

            switch (type)
            {
                case AfadFlaggingType.None:
                    return string.Empty;
                case AfadFlaggingType.SoloSync:
                    return "Solo";
                case AfadFlaggingType.DuoSync:
                    return "Duo";
                case AfadFlaggingType.SoloASync1:
                    return "Solo";
                case AfadFlaggingType.SoloASync2:
                    return "Solo";
                case AfadFlaggingType.DuoASync:
                    return "Duo";
            }

            // Reached only by a member not named in the switch, which also gets no label.
            return string.Empty;

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            throw new NotImplementedException();
        }
    }
}
