/*
 * In Client mode the manufacturer tags write their bracketed form; any other mode appends String.
 */
namespace BelteDex.JamLogic.MultiEngine.Constants
{
	public enum OutputMode
	{
		Client,
		Server,
	}
}
