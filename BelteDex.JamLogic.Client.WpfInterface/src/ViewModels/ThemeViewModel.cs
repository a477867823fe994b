/*
 * Pairs a display name with an AvalonDock theme instance and exposes a fixed, shared list of two
 * such choices, built once during static initialization.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using AvalonDock.Themes;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class ThemeViewModel
    {
        /// <summary>
        /// The read-only wrapper stops callers from adding or removing entries, though each entry's
        /// properties remain settable.
        /// </summary>
        public static readonly ReadOnlyCollection<ThemeViewModel> Themes = new(
            new List<ThemeViewModel>
            {
                new()
                {
                    Name = "Expression Dark", Value = new ExpressionDarkTheme()
                },
                new() {Name = "VS2013 Dark", Value = new Vs2013DarkTheme()}
            }
        );
        public string Name { get; set; }
        public Theme Value { get; set; }
    }
}
