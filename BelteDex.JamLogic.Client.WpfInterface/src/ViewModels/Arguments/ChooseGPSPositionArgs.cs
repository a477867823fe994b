/*
 * Pairs a map position, as latitude and longitude, with a device map model for the GPS position
 * chooser.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using GMap.NET;
using Infrastructure;
using Model;

public class ChooseGPSPositionArgs : ViewModelArgs
{
    public PointLatLng Position { get; set; }

    public ContainerMapModel Device { get; set; }
}
