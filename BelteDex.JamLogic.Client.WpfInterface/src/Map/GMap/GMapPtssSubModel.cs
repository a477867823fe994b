/*
 * Non-master sub-marker for one traffic-light configuration, placed at that configuration's
 * coordinates when both are set.
 */
using GMap.NET;
using GMap.NET.WindowsPresentation;
using BelteDex.JamLogic.Model.TrafficLight;

namespace BelteDex.JamLogic.Client.WpfInterface.Map.GMap;

public class GMapPtssSubModel : GMapPtssModel
{
    private TrafficLightConfiguration _trafficLightConfiguration;
    private bool _isSelected;

    public GMapPtssSubModel(PointLatLng p) : base(p) { }

    public void SetDevice(TrafficLightConfiguration configuration)
    {
        _trafficLightConfiguration = configuration;

        // Without both coordinates, the position given to the constructor is kept.
        if (configuration.Latitude.HasValue && configuration.Longitude.HasValue)
            Position = new PointLatLng(configuration.Latitude.Value, configuration.Longitude.Value);
    }

    public override bool IsMaster => false;

    /// <summary>
    /// Uses its own field instead of the base property, so selecting a sub-marker only changes its
    /// layering and never shows or hides other markers.
    /// </summary>
    public override bool IsSelected
    {
        get => _isSelected;
        set
        {
            if (_isSelected == value) return;
            _isSelected = value;

            ZIndex = _isSelected ? SelectedZIndex : DefaultZIndex;
            OnPropertyChanged(nameof(IsSelected));
        }
    }

    /// <summary>
    /// Needs SetDevice first; an Address of 5003 gives 3.
    /// </summary>
    public int Number => _trafficLightConfiguration.Address - 5000;
}
