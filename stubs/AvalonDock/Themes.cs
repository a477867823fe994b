// Plain stand-in for AvalonDock's themes (packages Dirkster.AvalonDock and its Expression and
// VS2013 theme packages, not served): only the types this repository names (005 ThemeViewModel).
// A theme here only tells which look was chosen; it carries no resource dictionary.
using System.Windows;

namespace AvalonDock.Themes
{
    public abstract class Theme : DependencyObject
    {
    }

    public class ExpressionDarkTheme : Theme
    {
    }

    public class Vs2013DarkTheme : Theme
    {
    }
}
