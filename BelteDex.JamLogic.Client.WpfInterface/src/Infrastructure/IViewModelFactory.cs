/*
 * Declares the view-model factory. It builds view models either generically, from a component name
 * plus a ViewModelArgs object, or through typed members for specific panels, some of which are
 * seeded with lamp or device lists.
 */
using System.Collections.Generic;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.VIP16.CarteTete;

namespace BelteDex.JamLogic.Client.WpfInterface.Infrastructure
{
    public interface IViewModelFactory
    {
        IViewModel Create(string componentName, ViewModelArgs args);
        SearchViewModel CreateSearchViewModel();
        ToolbarViewModel CreateToolbarViewModel();
        ViewIntersectionToolbarViewModel CreateViewIntersectionToolbarViewModel();
        TaskListViewModel CreateTaskListViewModel();
        MessageSelectorViewModel CreateMessageSelectorViewModel();
        LanternViewModel CreateLanternViewModel(IEnumerable<CarteTeteLampInfoObject> lamps);
        DeviceSettingsControlViewModel CreateDeviceSettingsControlViewModel(List<Device> devices);
        EditWzdxInfosControlViewModel CreateEditWzdxInfosControlViewModel(EditWzdxInfosArgs args);
        /// <summary>
        /// The two Destroy overloads are chosen at compile time by the argument's static type, so a
        /// value typed as IUserControlViewModel reaches the second overload.
        /// </summary>
        void Destroy(IViewModel viewModel);
        void Destroy(IUserControlViewModel viewModel);
    }
}
