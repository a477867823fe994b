/*
 * Map marker for a flag, drawn as a GMapMapFlag built around the marker itself, with optional
 * NumOfFlags text that raises a property-change notification only when the text really changes.
 */
using System.Windows;
using GMap.NET;
using GMap.NET.WindowsPresentation;

namespace BelteDex.JamLogic.Client.WpfInterface.Map.GMap;

public class GMapMarkerFlag : GMapMarker
{
    private string _numOfFlags;

    public GMapMarkerFlag(PointLatLng point)
        : base(point)
    {
        Shape = new GMapMapFlag(this);
    }

    public GMapMarkerFlag(PointLatLng point, string numOfFlags)
        : base(point)
    {
        _numOfFlags = numOfFlags;
        Shape = new GMapMapFlag(this);
    }

    public string NumOfFlags
    {
        get => _numOfFlags;
        set
        {
            if (_numOfFlags == value) return;
            _numOfFlags = value;
            OnPropertyChanged(nameof(NumOfFlags));
        }
    }
}
