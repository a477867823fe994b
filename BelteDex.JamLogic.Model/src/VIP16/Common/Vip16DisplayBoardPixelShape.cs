/*
 * Display board pixel shape: Round at 0 or Square at 1.
 */
namespace BelteDex.JamLogic.Model.VIP16.Common;

public enum Vip16DisplayBoardPixelShape
{
	Round = 0,
	Square = 1
}
