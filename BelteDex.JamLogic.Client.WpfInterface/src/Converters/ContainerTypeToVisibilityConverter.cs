/*
 * Shows an element only for Folder and Input containers and collapses it for every other
 * ContainerType.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;
using System.Windows;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class ContainerTypeToVisibilityConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a ContainerType, including null, becomes the enum's zero value.
            // That value is then judged like any other member.
            ContainerType container = value is ContainerType ? (ContainerType)value : default(ContainerType);
            bool visible = true;
            switch (container)
            {
                case ContainerType.Folder:
                case ContainerType.Input:
                     visible = true;
                     break;
                // Collapsed rather than Hidden, so that excluded container types also give up
                // their layout space.
                default:
                    visible = false;
                    break;
            }
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
