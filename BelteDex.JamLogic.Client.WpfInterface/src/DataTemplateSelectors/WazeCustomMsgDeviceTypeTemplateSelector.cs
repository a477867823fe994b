/*
 * Shows MfiDataTemplate when the current device of a DeviceSettingsControlViewModel has Type Mfi,
 * and DefaultDataTemplate for any other device type.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.DataTemplateSelectors;

public class WazeCustomMsgDeviceTypeTemplateSelector : DataTemplateSelector
{
    public DataTemplate DefaultDataTemplate { get; set; }
    public DataTemplate MfiDataTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        // A different item type, or a view model with no current device, returns null.
        if (item is not DeviceSettingsControlViewModel model)
        {
            return null;
        }

        var device = model.CurrentDevice;
        if (device == null)
        {
            return null;
        }

        if (device.Type == ContainerType.Mfi)
        {
            return MfiDataTemplate;
        }

        return DefaultDataTemplate;
    }
}
