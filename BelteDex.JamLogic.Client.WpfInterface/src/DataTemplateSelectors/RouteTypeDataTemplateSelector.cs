/*
 * Maps a RouteTypes value to one of two templates. The by-lane, radar, Dad and Sas route kinds get
 * the device route template, and the Vms and speed killer workzones get the workzone template.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.DataTemplateSelectors;

public class RouteTypeDataTemplateSelector : DataTemplateSelector
{
    public DataTemplate DeviceRouteDataTemplate { get; set; }

    public DataTemplate WorkzoneDataTemplate { get; set; }
    
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        // A non-RouteTypes item, and any route type not listed below, yields null rather than a
        // fallback template.
        if (!(item is RouteTypes routeType)){ return null; }

        DataTemplate result;     
        switch (routeType)
        {
            case RouteTypes.ByLaneSpeedTable:
            case RouteTypes.RadarRoute:
            case RouteTypes.SecondaryByLaneSpeedTable:
            case RouteTypes.DadRoute:
            case RouteTypes.SasRoute:
            case RouteTypes.SasDadRoute:
                result = DeviceRouteDataTemplate;
                break;
            case RouteTypes.VmsWorkzone:
            case RouteTypes.SpeedKillerWorkzone:
                result = WorkzoneDataTemplate;
                break;
            default:
                return null;
        }

        return result;
    }
}
