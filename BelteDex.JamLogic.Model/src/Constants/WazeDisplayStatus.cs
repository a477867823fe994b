/*
 * How an item shows on Waze, from Unsupported at 0 to ShownCustomized at 4.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum WazeDisplayStatus
{
    Unsupported = 0,
    Hidden = 1,
    Shown = 2,
    HiddenRepetition = 3,
    ShownCustomized = 4
}
