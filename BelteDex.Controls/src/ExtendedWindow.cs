namespace BelteDex.Controls
{
    /// <summary>
    /// The hot-key window under the name BelteDex.Controls callers use (011's windows); it adds
    /// nothing to Nickel.WPF.HotKey.ExtendedWindow, which TextWindow uses directly.
    /// </summary>
    public class ExtendedWindow : Nickel.WPF.HotKey.ExtendedWindow
    {
    }
}
