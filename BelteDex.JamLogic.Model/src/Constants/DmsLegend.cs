/*
 * Legend presence numbered 1 to 3; zero has no name.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum DmsLegend
{
	Other = 1,
	NoLegend = 2,
	LegendExist = 3
}
