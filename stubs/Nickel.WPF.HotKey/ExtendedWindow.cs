// Stands in for ExtendedWindow of the Nickel.WPF.HotKey library (not served by any registry).
// Its callers (001 TextWindow, 011's windows through BelteDex.Controls.ExtendedWindow) use only
// the members every Window has, so this is a plain Window.
using System.Windows;

namespace Nickel.WPF.HotKey
{
    public class ExtendedWindow : Window
    {
    }
}
