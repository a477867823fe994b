using System.Reactive;
using ReactiveUI;
using GMap.NET;
using GMap.NET.WindowsPresentation;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Places a device on the map: starts at DevicePosArgs.Point with a marker there; OK puts the
    /// map's position back in the args.
    /// </summary>
    public class DevicePositionViewModel : ReactiveObject, IViewModel
    {
        private readonly DevicePosArgs _args;
        private GMapControl _map;

        public DevicePositionViewModel(DevicePosArgs args)
        {
            _args = args;
            Ok = ReactiveCommand.Create(() =>
            {
                _args.Point = Map.Position;
                Window.Result = true;
            });
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
        }

        public IWindow Window { get; set; }

        public GMapControl Map
        {
            get => _map;
            set
            {
                _map = value;
                _map.Position = _args.Point;
                _map.Markers.Add(new GMapMarker(_args.Point));
            }
        }

        public ReactiveCommand<Unit, Unit> Ok { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }
    }
}
