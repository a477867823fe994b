using System.Windows.Controls;
using GMap.NET.WindowsPresentation;

namespace BelteDex.JamLogic.Client.WpfInterface.Map
{
    /// <summary>
    /// A map with its zoom level, as the position-picking windows use it: _map is the map control
    /// shown, Zoom the level the window's plus and minus buttons change (kept between 1 and 20).
    /// </summary>
    public class MapView : ContentControl
    {
        public readonly GMapControl _map = new GMapControl();
        private double _zoom = 12;

        public MapView()
        {
            Content = _map;
        }

        public double Zoom
        {
            get => _zoom;
            set => _zoom = value < 1 ? 1 : value > 20 ? 20 : value;
        }
    }
}
