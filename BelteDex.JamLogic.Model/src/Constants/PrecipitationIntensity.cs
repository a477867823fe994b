/*
 * Byte intensity codes 0 to 10; Unset is 0, and None, NoData and Unknown are separate values.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum PrecipitationIntensity : byte
    {
        Unset,
        None,
        NoData,
        Reserved,
        Light,
        Moderate,
        Heavy,
        Initialized,
        Slight,
        Other,
        Unknown
    }
}
