/*
 * Chooses the icon template for a map marker, a container or a container map model by reading its
 * ContainerType. Tld and SasTag each get their own template, and every other type gets
 * DeviceTypeIconDataTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.Map.GMap;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.DataTemplateSelectors;

public class DeviceIconDataTemplateSelector:DataTemplateSelector
{
    public DataTemplate DeviceTypeIconDataTemplate { get; set; }    
    public DataTemplate SasTypeIconDataTemplate { get; set; }
    public DataTemplate TldTypeIconDataTemplate { get; set; }
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        ContainerType type;
        // The pattern cases are tried in order; an item of none of these types, null included,
        // returns null.
        switch (item)
        {
            case GMapMarkerModel model:
                type = model.Type;
                break;
            case ContainerBase device:
                type = device.Type;
                break;
            case ContainerMapModel chainOfCustody:
                type = chainOfCustody.Type;
                break;
            default:
                return null;
        }

        if (type == ContainerType.Tld)
        {
            return TldTypeIconDataTemplate;
        }

        if (type == ContainerType.SasTag)
        {
            return SasTypeIconDataTemplate;
        }


        return DeviceTypeIconDataTemplate;

    }
}
