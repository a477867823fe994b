/*
 * Pixel detection kind marked as Flags, with PixelTest at 0 and PixelService at 1.
 */
namespace BelteDex.JamLogic.Model.VIP16.Common;

[Flags]
public enum Vip16DisplayBoardPixelDetectionType
{
	PixelTest = 0,
	PixelService = 1
}
