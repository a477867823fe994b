using System.Windows;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.Map;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Picks a GPS position on the map, starting at ChooseGPSPositionArgs.Position; when the window
    /// closes accepted, the map's position goes back in the args.
    /// </summary>
    public class ChooseGPSPositionViewModel : IViewModel
    {
        private readonly ChooseGPSPositionArgs _args;
        private MapView _map;
        private IWindow _window;

        public ChooseGPSPositionViewModel(ChooseGPSPositionArgs args)
        {
            _args = args;
        }

        public IWindow Window
        {
            get => _window;
            set
            {
                _window = value;
                if (value is Window window)
                    window.Closed += (_, _) =>
                    {
                        if (_window.Result == true && _map != null)
                            _args.Position = _map._map.Position;
                    };
            }
        }

        public ContainerMapModel Device => _args.Device;

        /// <summary>
        /// The window's map, centred on the starting position when handed over.
        /// </summary>
        public MapView map
        {
            get => _map;
            set
            {
                _map = value;
                _map._map.Position = _args.Position;
            }
        }
    }
}
