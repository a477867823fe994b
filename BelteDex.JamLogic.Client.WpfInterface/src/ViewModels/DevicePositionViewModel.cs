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
    /// map's position back in the args. ChooseGpsPosition moves the map and the marker to a
    /// position picked by coordinates or address.
    /// </summary>
    public class DevicePositionViewModel : ReactiveObject, IViewModel
    {
        private readonly DevicePosArgs _args;
        private GMapControl _map;
        private GMapMarker _marker;

        public DevicePositionViewModel(DevicePosArgs args)
        {
            _args = args;
            Ok = ReactiveCommand.Create(() =>
            {
                _args.Point = Map.Position;
                Window.Result = true;
            });
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
            ChooseGpsPosition = ReactiveCommand.Create(() =>
            {
                var choose = new ChooseGPSPositionArgs { Position = Map.Position };
                if (JlContext.Presenters.PresentChooseGPSPositionWindow(choose).ShowModal() != true)
                    return;
                Map.Position = _marker.Position = choose.Position;
            });
        }

        public IWindow Window { get; set; }

        public GMapControl Map
        {
            get => _map;
            set
            {
                _map = value;
                _map.Position = _args.Point;
                _map.Markers.Add(_marker = new GMapMarker(_args.Point));
            }
        }

        public ReactiveCommand<Unit, Unit> Ok { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }

        public ReactiveCommand<Unit, Unit> ChooseGpsPosition { get; }
    }
}
