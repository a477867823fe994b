using BelteDex.JamLogic.Model.Containers;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// A device row of the device lists: ContainerDataTemplateSelector picks its detail template
    /// from the device's kind, and drag and drop hand the device on (ObjectToContainerConverter).
    /// </summary>
    public class DeviceViewModel : ReactiveObject
    {
        public DeviceViewModel(Device device)
        {
            Device = device;
        }

        public Device Device { get; }
    }
}
