/*
 * Page condition kinds: none, radar or I/O.
 */
namespace BelteDex.JamLogic.MultiEngine.Constants
{
	public enum PageConditionType
	{
		None,
		Radar,
		Io,
	}
}
