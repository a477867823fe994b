using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Lists the docked device lists of the main window, one row per panel, so each can be shown,
    /// hidden or deleted; AddList is the main window's command that adds a list.
    /// </summary>
    public class DeviceListManagerViewModel : ReactiveObject, IViewModel
    {
        public DeviceListManagerViewModel(DeviceListManagerArgs args)
        {
            DeviceLists = new ObservableCollection<LayoutAnchorableViewModel>(
                args.DeviceLists.OrderBy(t => t.Key).Select(t => new LayoutAnchorableViewModel(t.Value.Anchorable, this)));
            AddList = args.AddListCommand;
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public IWindow Window { get; set; }

        public ObservableCollection<LayoutAnchorableViewModel> DeviceLists { get; }

        public ReactiveCommand<Unit, Unit> AddList { get; }

        public ReactiveCommand<Unit, Unit> Close { get; }
    }
}
