/*
 * Direction choice for an Rtms sensor. Automatic is 0, so it is the value of an unset field.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum SwzDesignRtmsDirection {
	Automatic = 0,
	Upstream = 1,
	Downstream = 2
}
