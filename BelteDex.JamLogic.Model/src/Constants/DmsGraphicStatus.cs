/*
 * Graphic states numbered 1 to 9, starting from NotUsed; zero has no name.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum DmsGraphicStatus
{
	NotUsed = 1,
	Modifying,
	CalculatingId,
	ReadyForUse,
	InUse,
	Permanent,
	ModifyReq,
	ReadyForUseReq,
	NotUsedReq
}
