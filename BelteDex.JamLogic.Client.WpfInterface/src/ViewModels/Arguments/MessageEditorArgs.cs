namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog MessageEditor
/// </summary>
public class MessageEditorArgs : ViewModelArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    public MessageEditorArgs(VmsDevice device)
    {
        Device = device;
    }

    /// <summary>
    /// Device
    /// </summary>
    public VmsDevice Device { get; set; }
    /// <summary>
    /// Folder stays 0 unless set; IsSelectMode with Message returns a picked message.
    /// </summary>
    public int Folder { get; set; }
    public bool IsSelectMode { get; set; }
    public string Message { get; set; }
}
