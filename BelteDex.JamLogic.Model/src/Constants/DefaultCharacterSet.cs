/*
 * OtherCharSet is 1 and EightBit follows as 2; zero has no name.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum DefaultCharacterSet
{
	OtherCharSet = 1,
	EightBit
}
