// Plain stand-in for AvalonDock's layout model (package Dirkster.AvalonDock, not served): only the
// members this repository calls (005 LayoutAnchorableViewModel). An anchorable is a titled panel
// that can be shown, hidden or closed.

namespace AvalonDock.Layout
{
    public class LayoutAnchorable
    {
        public string Title { get; set; }

        public bool IsHidden { get; private set; }

        public void Show()
        {
            IsHidden = false;
        }

        public void Hide()
        {
            IsHidden = true;
        }

        /// <summary>
        /// Takes the panel out of view; the stand-in has no dock layout to remove it from.
        /// </summary>
        public void Close()
        {
            IsHidden = true;
        }
    }
}
