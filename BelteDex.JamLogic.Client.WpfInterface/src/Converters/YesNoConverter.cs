/*
 * Maps a nullable bool to the YesNo enum for WPF bindings and back: true becomes Yes, false
 * becomes No and null becomes Unknown, and ConvertBack turns Unknown into null.
 */
using System;
using System.Windows.Data;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    class YesNoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // Any non-null value is cast to bool, so a bound value of another type throws
            // InvalidCastException.
            if (value == null)
                return YesNo.Unknown;
            else
                return ((bool)value == true) ? YesNo.Yes : ((bool)value == false) ? YesNo.No : YesNo.Unknown;               
                
                               

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
                if (value == null)
                    return null;
                else
                    switch ((YesNo)value)
                    {
                        // Unknown, or any value outside the named members, yields null.
                        case YesNo.Unknown: return null;
                        case YesNo.Yes: return true;
                        case YesNo.No: return false;
                        default: return null;

                    }



          
        }

    }
}
