using System;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Type to name.
    /// </summary>
    public class DeviceTypeNameConverter : IValueConverter
    {
        #region Public Methods and Operators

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
            // Null and unknown types are treated as NonConfigurable, which has no case here and so
            // shows as empty text.
            ContainerType type = value is ContainerType ? (ContainerType)value : ContainerType.Unknown;

            switch (type)
            {
                case ContainerType.Vms:
                    {
                        return LocalizationResource.VMS;
                    }

                // Some names are fixed literals and are not localized, unlike the
                // LocalizationResource entries.
                case ContainerType.Ptss:
                    {
                        return "PTSS";
                    }

                case ContainerType.RadarDataLogger:
                    {
                        return "Radar";
                    }

                case ContainerType.SpeedTrailer:
                    {
                        return "Speed Trailer";
                    }

                case ContainerType.ResetBox:
                    {
                        return "Reset Box";
                    }
                case ContainerType.BlueGelDevice:
                    {
                        return "BlueGel";
                    }
                case ContainerType.BlueMacDevice:
                    {
                        return "BlueMac";
                    }

                case ContainerType.Regulator:
                    {
                        return LocalizationResource.SolarRegulator;
                    }

                case ContainerType.Input:
                    {
                        return LocalizationResource.InputDevice;
                    }

                case ContainerType.Camera:
                    {
                        return LocalizationResource.Camera;
                    }

                case ContainerType.Har:
                    {
                        return LocalizationResource.Har;
                    }

                case ContainerType.WeatherStation:
                    {
                        return LocalizationResource.WeatherStation;
                    }
                case ContainerType.UsbRadarLogger:
                    {
                        // Profiler reuses the data logger window title as its name.
                        return LocalizationResource.UsbDataLoggerWindowTitle;
                    }
                case ContainerType.LightTower:
                    {
                        return LocalizationResource.LightTower;
                    }
                case ContainerType.PhotoRadar:
                    {
                        return LocalizationResource.PhotoRadar;
                    }

                case ContainerType.Route:
                    {
                        return "Route";
                    }

                case ContainerType.Modem:
                    {
                        return LocalizationResource.Modem;
                    }

                case ContainerType.Mfi:
                    {
                        return LocalizationResource.Mfi;
                    }

                case ContainerType.WorkzoneMarker:
                    {
                        return LocalizationResource.WorkzoneMarker;
                    }

                case ContainerType.Workzone:
                    {
                        return "Workzone";
                    }

                case ContainerType.Afad:
                    {
                        return LocalizationResource.Afad;
                    }

                case ContainerType.SasTag:
                    {
                        return "SAS";
                    }

                case ContainerType.Dad:
                    {
                        return LocalizationResource.Dad;
                    }
            }

            // Types without a case, Mesh among them, show as empty text.
            return string.Empty;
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
        #endregion
    }
}
