/*
 * Picks the template for a DeviceViewModel by the runtime type of its Device, in one of two modes
 * set by whether BatteryDataTemplate is assigned. Without it, a chain of type tests maps each
 * device kind to its own template. With it, only the device kinds listed in the final branch get
 * BatteryDataTemplate. In both modes, no match or a match on an unset template property falls back
 * to DefaultDataTemplate, while a missing view model or device yields null.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.DataTemplateSelectors;

public class ContainerDataTemplateSelector : DataTemplateSelector
{
    public DataTemplate DefaultDataTemplate { get; set; }

    /// <summary>
    /// Whether this is set switches SelectTemplate between the battery mode and the per-type mode,
    /// so one instance serves only one of the two.
    /// </summary>
    public DataTemplate BatteryDataTemplate { get; set; }

    public DataTemplate RadarDataLoggerTemplate { get; set; }

    public DataTemplate RtmsTemplate { get; set; }

    public DataTemplate RouteTemplate { get; set; }

    public DataTemplate RouteLengthTemplate { get; set; }

    public DataTemplate VmsTemplate { get; set; }

    public DataTemplate WeatherStationTemplate { get; set; }

    public DataTemplate SegmentInputTemplate { get; set; }
    
    public DataTemplate ResetBoxTemplate { get; set; }

    public DataTemplate VisibilitySensorTemplate { get; set;}

    public DataTemplate HarDataTemplate { get; set;}

    public DataTemplate TldDataTemplate { get; set;}

    public DataTemplate SpeedTrailerDataTemplate { get; set;}

    public DataTemplate LightTowerDataTemplate { get; set;}

    public DataTemplate PhotoRadarDataTemplate { get; set;}

    public DataTemplate MfiDataTemplate { get; set;}

    public DataTemplate AfadDataTemplate { get; set;}

    public DataTemplate DadDataTemplate { get; set;}

    public DataTemplate SasDataTemplate { get; set;}
    
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        if (item is not DeviceViewModel model)
        {
            return null;
        }

        var device = model.Device;
        if (device == null)
        {
            return null;
        }
        
        DataTemplate result = null;

        if (BatteryDataTemplate == null)
        {
            // The type tests run in order and the first match wins, so a device matching several
            // types gets the earliest template.
            if (device is VmsDevice)
            {
                // Tested inside the VmsDevice branch, so only a device that is also a VmsDevice
                // reaches this check, and it then gets the speed trailer template instead of
                // VmsTemplate.
                if (device is SpeedTrailerDevice)
                {
                    result = SpeedTrailerDataTemplate;
                }
                else
                {
                    result = VmsTemplate;

                }  
            }
            else if (device is RtmsDevice)
            {
                result = RtmsTemplate;
            }
            else if (device is RadarDataLoggerDevice || device is UsbRadarLoggerDevice)
            {
                result = RadarDataLoggerTemplate;
            }
            else if (device is WorkzoneDevice)
            {
                // WorkzoneDevice is tested before RouteDevice, so a device matching both gets
                // RouteLengthTemplate, not RouteTemplate.
                result = RouteLengthTemplate;
            }
            else if (device is RouteDevice)
            {
                result = RouteTemplate;
            }
            else if(device is WeatherStationDevice)
            {
                result = WeatherStationTemplate; 
            }
            else if(device is SegmentInputDevice)
            {
                result = SegmentInputTemplate;
            }
            else if (device is ResetBoxDevice) 
            {
                result = ResetBoxTemplate;
            }
            else if (device is VisibilitySensorDevice)
            {
                result = VisibilitySensorTemplate;
            }
            else if(device is TldDevice)
            {
                result = TldDataTemplate;
            }
            else if(device is HarDevice)
            {
                result = HarDataTemplate;
            }
            else if(device is LightTowerDevice)
            {
                result = LightTowerDataTemplate;
            }
            else if(device is PhotoRadarDevice)
            {
                result = PhotoRadarDataTemplate;
            }
            else if(device is MfiDevice)
            {
                result = MfiDataTemplate;
            }
            else if(device is AfadDevice)
            {
                result = AfadDataTemplate;
            }
            else if(device is DadDevice)
            {
                result = DadDataTemplate;
            }
            else if (device is SasTagDevice)
            {
                result = SasDataTemplate;
            }
            
        }
        else if (device is VmsDevice or PtssDevice or RadarDevice or JanusModDevice or ResetBoxDevice or BlueGelDevice or RegulatorDevice or TldDevice) 
        {
            // Only the listed device kinds show the battery template; any other device falls
            // through to DefaultDataTemplate.
            result = BatteryDataTemplate;
        }


        return result ?? DefaultDataTemplate;
    }
}
