namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
/// <summary>
/// Parameter object for dialog EditStringViewModel
/// </summary>
public class EditStringArgs : ViewModelArgs
{
    /// <summary>
    /// MaxLenght defaults to 0; the name is kept as spelled because callers and bindings use it.
    /// </summary>
    public EditStringArgs(string title, string iconName, string labelText, string value, bool isReadOnly, int maxLenght = 0)
    {
        Title = title;
        IconName = iconName;
        LabelText = labelText;
        Value = value;
        IsReadOnly = isReadOnly;
        // Stored as given with no range check, so a negative value is kept.
        MaxLenght = maxLenght;
    }

    /// <summary>
    /// Window title
    /// </summary>
    public string Title { get; protected set; }

    /// <summary>
    /// Icons
    /// </summary>
    public string IconName { get; protected set; }

    /// <summary>
    /// Description
    /// </summary>
    public string LabelText { get; protected set; }

    /// <summary>
    /// Initial value
    /// </summary>
    public string Value { get; set; }

    /// <summary>
    /// Readonly flag
    /// </summary>
    public bool IsReadOnly { get; protected set; }

    /// <summary>
    /// Maximum input length
    /// </summary>
    public int MaxLenght { get; protected set; }
}
