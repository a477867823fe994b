/*
 * A single distance log kind, Visibility, at zero, which makes it the default value.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum DistanceLogType
{
	Visibility = 0
}
