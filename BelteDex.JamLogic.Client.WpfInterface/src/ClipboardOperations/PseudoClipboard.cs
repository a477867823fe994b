using BelteDex.Utilities;

namespace BelteDex.JamLogic.Client.WpfInterface.ClipboardOperations;

/// <summary>
/// Simple clipboard functionality for JamLogic, since <see cref="System.Windows.Clipboard"/> does not support copying non-serializable custom objects.
/// </summary>
public static class PseudoClipboard
{
    /// <summary>
    /// Clipboard data.
    /// </summary>
    private static Pair<string, object> _data;

    /// <summary>
    /// Stores the specified data with the specified name in the pseudo clipboard.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="data">The data.</param>
    public static void SetData(string name, object data)
    {
        _data = new Pair<string, object>(name, data);
    }

    /// <summary>
    /// Returns a value indicating whether the pseudoclipboard contains data with the specified name.
    /// </summary>
    /// <param name="name">The name.</param>
    public static bool ContainsData(string name)
    {
        if (_data == null)
            return false;

        // Name matching is exact and case sensitive.
        return _data.First == name;
    }

    /// <summary>
    /// Returns the data with the specified name from the pseudo clipboard.
    /// </summary>
    /// <param name="name"></param>
    public static object GetData(string name)
    {
        // A mismatched name returns null, which cannot be told apart from stored null data.
        if (_data == null || name != _data.First)
            return null;

        return _data.Second;
    }

    /// <summary>
    /// Resets this instance.
    /// </summary>
    public static void Reset()
    {
        // Afterwards ContainsData returns false and GetData returns null for every name.
        _data = null;
    }
}
