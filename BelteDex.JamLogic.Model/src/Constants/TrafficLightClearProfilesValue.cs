/*
 * The only member is All, set to 10 rather than 0.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum TrafficLightClearProfilesValue {
    All = 10
}
