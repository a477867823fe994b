/*
 * Accessory kinds, implicitly numbered from None at 0 to Aux at 11.
 */
namespace BelteDex.JamLogic.Model.VIP16.CarteTete;

public enum AccessoryType
{
	None,
	Microwave,
	Pd300,
	Loop,
	Video,
	Preemption,
	Intrusion,
	Buzzer,
	Countdown,
	AdvanceWarning,
	Strobe,
	Aux
}
