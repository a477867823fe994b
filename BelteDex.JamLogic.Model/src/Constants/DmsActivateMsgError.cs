/*
 * Message-activation errors numbered 0 to 12, with DbsMsgError set apart at 5000; Undefined is
 * zero and the default value.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum DmsActivateMsgError
{
	Undefined = 0,
	Other = 1,
	None = 2,
	Priority = 3,
	MessageStatus = 4,
	MemoryType = 5,
	MessageNumber = 6,
	MessageCrc = 7,
	SyntaxMulti = 8,
	LocalMode = 9,
	CentralMode = 10,
	CentralOverrideMode = 11,
	DbsMsgErrorAnc = 12,
	DbsMsgError = 5000
}
