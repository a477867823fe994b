/*
 * Route kinds numbered 0 to 18 by position, DeviceRoute 0 through TravelTimeCircular 18; with no
 * explicit values, inserting a member shifts every later number, such as TravelTime's 17.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum RouteTypes
    {
        DeviceRoute,
        TomTomRoute,
        GoogleRoute,
        HereRoute,
        Workzone,
        LaneClosure,
        UKntis,
        Wejo,
        Valhalla,
        ByLaneSpeedTable,
        RadarRoute,
        SecondaryByLaneSpeedTable,
        DadRoute,
        SasRoute,
        SasDadRoute,
        VmsWorkzone,
        SpeedKillerWorkzone,
        TravelTime,
        TravelTimeCircular,
    }
}
