/*
 * Optional feature flags, one power of two each from 1 to 256; None means that no bit is set.
 */
namespace BelteDex.JamLogic.Model.Constants;
[Flags]
public enum DigitalOptions
{
    None = 0,
    VehicleDetection = 1,
    Preemption = 2,
    Countdown = 4,
    Strobe = 8,
    Buzzer = 16,
    Beacon = 32,
    Backlight = 64,
    Manual = 128,
    Pedestrian = 256
}
