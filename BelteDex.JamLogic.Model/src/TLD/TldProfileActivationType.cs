namespace BelteDex.JamLogic.Model.TLD;

/// <summary>
/// The values count down from 255, so each fits in a byte and stays clear of low profile numbers.
/// </summary>
public enum TldProfileActivationType
{
	Remote = 255, // 0x000000FF
	Local = 254, // 0x000000FE
	Schedule = 253, // 0x000000FD
	Watchdog = 252, // 0x000000FC
}
