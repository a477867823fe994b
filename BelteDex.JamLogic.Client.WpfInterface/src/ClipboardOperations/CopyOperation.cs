namespace BelteDex.JamLogic.Client.WpfInterface.ClipboardOperations;

/// <summary>
/// Copy Operation.
/// </summary>
public sealed class CopyOperation : ClipboardOperation
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CopyOperation"/> class.
    /// </summary>
    /// <param name="data">The data.</param>
    public CopyOperation(object data) : base(data)
    {
    }
}
