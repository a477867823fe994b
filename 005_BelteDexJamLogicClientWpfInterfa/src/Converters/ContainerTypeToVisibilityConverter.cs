using System;
using System.Globalization;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;
using System.Windows;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Shows only the container types listed in the switch. Any other type, or a value that is not
    /// a ContainerType, collapses.
    /// </summary>
    public class ContainerTypeToVisibilityConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a ContainerType falls back to default(ContainerType). It is
            // visible only if that default is one of the listed cases.
            ContainerType container = value is ContainerType ? (ContainerType)value : default(ContainerType);
            bool visible = true;
            switch (container)
            {
                case ContainerType.ORGANIZATION:
                case ContainerType.CUSTOMER:
                case ContainerType.FTP_SITE:
                case ContainerType.CATEGORY:
                case ContainerType.STRUCTURE:
                case ContainerType.GROUP:
                case ContainerType.SERVICE_PLAN:
                case ContainerType.BILLING:
                case ContainerType.RESOURCE:
                case ContainerType.PRINTER:
                case  ContainerType.CAPTURE_PC_GROUP:
                case ContainerType.CAMERA_RIG:
                case ContainerType.AREA:
                case ContainerType.AREA_TEMPLATE:
                case ContainerType.CAMERA_RIG_TEMPLATE:
                case ContainerType.PARAMETERS:
                case ContainerType.WORKFLOWS:
                case ContainerType.Folder:
                case  ContainerType.INCOMING_SPOOL:
                case  ContainerType.RAW_SPOOL:
                case ContainerType.PUBLISHING_SPOOL:
                case  ContainerType.DELETE_SPOOL:
                case  ContainerType.ERROR_SPOOL:
                case ContainerType.P2P_SPOOL:
                case ContainerType.HOTFOLDER:
                case ContainerType.ARCHIVE_SPOOL:
                case ContainerType.FTP_SPOOL:
                case ContainerType.ORGANIZATION_SHARED_FTP_SPOOL:
                case ContainerType.Input:
                     // To show a new container type, add it to this list. Anything unlisted
                     // reaches the default branch and collapses.
                     visible = true;
                     break;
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
