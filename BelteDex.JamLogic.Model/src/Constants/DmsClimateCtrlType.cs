/*
 * Kinds of climate equipment numbered 0 to 9, with Undefined at zero and Other at one.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum DmsClimateCtrlType
{
	Undefined = 0,
	Other = 1,
	FansVentilation = 2,
	FansSignFace = 3,
	Dehumidifier = 4,
	HeatCabinet = 5,
	HeatHousing = 6,
	HeatSignFace = 7,
	AirConditioningCabinet = 8,
	AirConditioningHousing = 9
}
