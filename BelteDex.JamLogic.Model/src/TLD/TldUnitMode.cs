/*
 * Unit mode numbered 0 to 3, with Secondary at 0 as the unset value.
 */
namespace BelteDex.JamLogic.Model.TLD;

public enum TldUnitMode
{
	Secondary = 0,
	Primary = 1,
	UnBind = 2,
	Gps = 3
}
