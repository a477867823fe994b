// Plain stand-in for the GMap.NET WindowsPresentation package (not served): only the members this
// repository calls (005 Map/GMap/*, ChooseGpsPositionWindow). The map control is a plain Control
// that holds its position and markers; it draws no tiles, since none can be fetched here.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace GMap.NET.WindowsPresentation
{
    public class GMapControl : Control
    {
        public GMapControl()
        {
            Markers = new MarkerCollection(this);
        }

        public ObservableCollection<GMapMarker> Markers { get; }

        public PointLatLng Position { get; set; }

        /// <summary>
        /// Centres the map on the place the keywords name, through the geocoder. The stand-in has
        /// no geocoder (it would be an outside server), so the position stays and the status is
        /// UNKNOWN.
        /// </summary>
        public GeoCoderStatusCode SetPositionByKeywords(string keys)
        {
            return GeoCoderStatusCode.UNKNOWN;
        }

        /// <summary>
        /// Markers know the map they are on while they are in the collection.
        /// </summary>
        private sealed class MarkerCollection : ObservableCollection<GMapMarker>
        {
            private readonly GMapControl _owner;

            public MarkerCollection(GMapControl owner)
            {
                _owner = owner;
            }

            protected override void InsertItem(int index, GMapMarker item)
            {
                base.InsertItem(index, item);
                item.Map = _owner;
            }

            protected override void SetItem(int index, GMapMarker item)
            {
                this[index].Map = null;
                base.SetItem(index, item);
                item.Map = _owner;
            }

            protected override void RemoveItem(int index)
            {
                this[index].Map = null;
                base.RemoveItem(index);
            }

            protected override void ClearItems()
            {
                foreach (var marker in this)
                    marker.Map = null;
                base.ClearItems();
            }
        }
    }

    public class GMapMarker : INotifyPropertyChanged
    {
        private UIElement _shape;
        private PointLatLng _position;
        private int _zIndex;

        public GMapMarker(PointLatLng pos)
        {
            _position = pos;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public UIElement Shape
        {
            get => _shape;
            set
            {
                if (_shape == value) return;
                _shape = value;
                OnPropertyChanged(nameof(Shape));
            }
        }

        public PointLatLng Position
        {
            get => _position;
            set
            {
                if (_position.Equals(value)) return;
                _position = value;
                OnPropertyChanged(nameof(Position));
            }
        }

        public int ZIndex
        {
            get => _zIndex;
            set
            {
                if (_zIndex == value) return;
                _zIndex = value;
                OnPropertyChanged(nameof(ZIndex));
            }
        }

        public GMapControl Map { get; internal set; }

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// A line through Points, drawn as a Path; the stand-in gives it an empty Path, since it
    /// projects nothing onto a screen.
    /// </summary>
    public class GMapRoute : GMapMarker
    {
        public readonly List<PointLatLng> Points = new();

        public GMapRoute(IEnumerable<PointLatLng> points) : base(default)
        {
            Points.AddRange(points);
            Shape = new Path();
        }
    }

    /// <summary>
    /// A closed area through Points, drawn as a Path; the stand-in gives it an empty Path, since it
    /// projects nothing onto a screen.
    /// </summary>
    public class GMapPolygon : GMapMarker
    {
        public readonly List<PointLatLng> Points = new();

        public GMapPolygon(IEnumerable<PointLatLng> points) : base(default)
        {
            Points.AddRange(points);
            Shape = new Path();
        }
    }
}
