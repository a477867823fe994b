/*
 * Action kinds with values 0, 1, 2, 4 and 8; without [Flags], a combined 3 prints as 3.
 */
namespace BelteDex.JamLogic.Model.Constants
{
	public enum JabActionType
	{
		Action = 0,
		Decision = 1,
		BlankSign = 2,
		ActivateMessage = 4,
		Alert = 8
	}
}
