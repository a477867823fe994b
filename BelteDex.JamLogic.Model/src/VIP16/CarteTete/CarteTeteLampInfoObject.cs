namespace BelteDex.JamLogic.Model.VIP16.CarteTete;

/// <summary>
/// One lamp of a traffic-light head card: which lamp it is and how it is working.
/// </summary>
public class CarteTeteLampInfoObject
{
	public LampModel Type { get; set; }

	public LampStatus Status { get; set; }
}
