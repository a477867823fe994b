/*
 * SetDevice binds the marker to a container model, copies its position, works out whether it
 * shows, and adds it to the given map control. IsSelected and IsVisible raise a change notice only
 * when their value really changes. Selection switches ZIndex between the default level and a
 * selected level that subclasses may override.
 */
using System;
using GMap.NET;
using GMap.NET.WindowsPresentation;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Map.GMap;

/// <summary>
/// A map marker for one container: it stands at the container's position, shows only when that
/// position is known and not (0,0), and is raised above the others while selected.
/// </summary>
public class GMapMarkerModel : GMapMarker, IMarkerModel
{
    private bool _isSelected;
    private bool _isVisible;

    public GMapMarkerModel(PointLatLng p) : base(p) { }

    protected int DefaultZIndex => 100;

    protected virtual int SelectedZIndex => 1100;

    public ContainerMapModel Device { get; private set; }

    public ContainerType Type => Device?.Type ?? ContainerType.Unknown;

    public virtual bool IsSelected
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

    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            if (_isVisible == value) return;
            _isVisible = value;
            OnPropertyChanged(nameof(IsVisible));
        }
    }

    public virtual void SetDevice(ContainerMapModel device, GMapControl map)
    {
        Device = device;
        var position = device.Position;
        // A position counts as unset only when both coordinates are zero: (0, 13.4) shows, (0, 0)
        // does not, and a null position hides the marker.
        IsVisible = position != null && (Math.Abs(position.Latitude) >= double.Epsilon || Math.Abs(position.Longitude) >= double.Epsilon);
        // With no position, the marker keeps whatever position it already had.
        if (position != null)
            Position = new PointLatLng(position.Latitude, position.Longitude);
        ZIndex = DefaultZIndex;
        // The add is skipped when Map already equals the given control, so a repeat call for the
        // same map does not add the marker again.
        if (Map != map)
            map.Markers.Add(this);
    }
}
