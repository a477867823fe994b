/*
 * Declares a GMap.NET marker bound to a device through SetDevice, exposing selection, visibility
 * and a PointLatLng position.
 */
using GMap.NET;
using GMap.NET.WindowsPresentation;
using BelteDex.JamLogic.Model;

namespace BelteDex.JamLogic.Client.WpfInterface.Map.GMap
{
    public interface IMarkerModel
    {
        ContainerMapModel Device { get; }
        bool IsSelected { get; set; }
        bool IsVisible { get; set; }
        PointLatLng Position { get; }
        void SetDevice(ContainerMapModel device, GMapControl map);
    }
}
