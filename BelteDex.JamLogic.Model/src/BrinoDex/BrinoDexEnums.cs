/*
 * Holds a compass direction numbered from 1 and a health status that starts with Ok at zero.
 */
namespace BelteDex.JamLogic.Model.BrinoDex;

public enum BrinoDexDirection
{
	North = 1,
	South = 2,
	East = 3,
	West = 4,
}

public enum BrinoDexStatus
{
	Ok = 0,
	Failed = 1,
	Degraded = 2,
	NA = 3,
	Offline = 4
}
