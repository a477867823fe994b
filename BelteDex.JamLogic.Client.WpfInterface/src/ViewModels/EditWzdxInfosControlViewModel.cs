using System.Collections.Generic;
using System.Linq;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The WZDx information of a work-zone device
    /// (IViewModelFactory.CreateEditWzdxInfosControlViewModel): the lanes and types of work of its
    /// current activity (WzActivity), each edit written straight into that activity. A work zone
    /// with no activity shows none.
    /// </summary>
    public class EditWzdxInfosControlViewModel : ReactiveObject, IUserControlViewModel
    {
        public EditWzdxInfosControlViewModel(EditWzdxInfosArgs args)
        {
            Device = args.Device;
            var activity = Device.WzActivity;
            Lanes = activity?.LaneList.Select(t => new LaneViewModel(t)).ToList() ?? new List<LaneViewModel>();
            TypesOfWork = activity?.TypeOfWorkList.Select(t => new TypeOfWorkViewModel(t)).ToList() ?? new List<TypeOfWorkViewModel>();
        }

        public WorkzoneDevice Device { get; }

        public List<LaneViewModel> Lanes { get; }

        public List<TypeOfWorkViewModel> TypesOfWork { get; }
    }
}
