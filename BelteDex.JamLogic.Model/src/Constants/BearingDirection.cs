/*
 * Eight compass points running clockwise from N at 1 to NW at 8, with Unset at 0 as the default
 * value.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum BearingDirection
{
    [PreserveEnum] Unset = 0,
    [PreserveEnum] N = 1,
    [PreserveEnum] NE = 2,
    [PreserveEnum] E = 3,
    [PreserveEnum] SE = 4,
    [PreserveEnum] S = 5,
    [PreserveEnum] SW = 6,
    [PreserveEnum] W = 7,
    [PreserveEnum] NW = 8
}
