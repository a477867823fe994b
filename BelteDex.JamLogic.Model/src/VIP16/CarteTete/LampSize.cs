/*
 * Lamp size, implicitly numbered Other 0, Inches8 1 and Inches12 2.
 */
namespace BelteDex.JamLogic.Model.VIP16.CarteTete;

public enum LampSize
{
	Other,
	Inches8,
	Inches12
}
