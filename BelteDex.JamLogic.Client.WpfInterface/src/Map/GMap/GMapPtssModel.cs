/*
 * Marker model for a Ptss container. SetDevice accepts only that container type. A change in
 * selection first shows or hides sub-device markers, then updates the base state. Hiding also
 * works out visibility again from the device position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GMap.NET;
using GMap.NET.WindowsPresentation;
using BelteDex.JamLogic.Model;

namespace BelteDex.JamLogic.Client.WpfInterface.Map.GMap;

public class GMapPtssModel : GMapMarkerModel
{
    private readonly List<GMapPtssSubModel> _selectedPtssModels = new();

    public GMapPtssModel(PointLatLng p) : base(p) { }

    public override void SetDevice(ContainerMapModel device, GMapControl map)
    {
        // Checked before the base call, so the base never receives a device of another type.
        if (device.Type != Model.Constants.ContainerType.Ptss)
            throw new ArgumentException("Device must be a ptss");
        base.SetDevice(device, map);
    }

    public override bool IsSelected
    {
        get => base.IsSelected;
        set
        {
            if (base.IsSelected == value) return;

            if (value)
                ShowSelectedSubDevice();
            else
                HideSelectedSubDevice();

            base.IsSelected = value;
        }
    }

    private void ShowSelectedSubDevice()
    {
    }

    private void HideSelectedSubDevice()
    {
        // Visible only with a position other than (0, 0): (0, 0) hides it, while (0, 5) stays
        // visible since one coordinate is nonzero.
        IsVisible = Device.Position != null && (!(Math.Abs(Device.Position.Latitude) < double.Epsilon) || !(Math.Abs(Device.Position.Longitude) < double.Epsilon));

        foreach (var subModel in _selectedPtssModels)
        {
            // ToList copies the matches first, so removing from Map.Markers does not change the
            // sequence being enumerated.
            foreach (var ptssSubModel in Map.Markers.OfType<GMapPtssSubModel>().Where(T => T == subModel).ToList())
                Map.Markers.Remove(ptssSubModel);
        }

        _selectedPtssModels.Clear();
    }

    public virtual bool IsMaster => true;
}
