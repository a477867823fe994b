namespace BelteDex.JamLogic.Model.VIP16.CarteTete;

/// <summary>
/// The lamps a lantern head card reports, from top to bottom.
/// </summary>
public class CarteTeteLampStatusObject
{
	public List<CarteTeteLampInfoObject> Lamps { get; set; } = new();
}

/// <summary>
/// The inputs a lantern head card reports.
/// </summary>
public class CarteTeteInputsStatusObject
{
	public List<CarteTeteInputStatusObject> Inputs { get; set; } = new();
}

/// <summary>
/// One input of a lantern head card: what is wired to it and its state (Unused when free).
/// </summary>
public class CarteTeteInputStatusObject
{
	public AccessoryType Type { get; set; }

	public InputStatus Status { get; set; }
}
