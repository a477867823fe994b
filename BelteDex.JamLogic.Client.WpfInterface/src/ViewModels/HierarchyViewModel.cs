using BelteDex.JamLogic.Model.Containers;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// A node of the folder tree: drag and drop hand its container on (ObjectToContainerConverter).
    /// </summary>
    public class HierarchyViewModel : ReactiveObject
    {
        public HierarchyViewModel(ContainerBase container)
        {
            Container = container;
        }

        public ContainerBase Container { get; }
    }
}
