namespace BelteDex.JamLogic.Client.WpfInterface.ClipboardOperations;

/// <summary>
/// Cut Operation.
/// </summary>
public sealed class CutOperation : ClipboardOperation
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CutOperation"/> class.
    /// </summary>
    /// <param name="data">The data.</param>
    public CutOperation(object data) : base(data)
    {
    }
}
