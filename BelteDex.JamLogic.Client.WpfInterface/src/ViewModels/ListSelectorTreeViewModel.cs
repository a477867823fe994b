using System.Collections;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Backs ListSelectorTreeWindow: the same two-list choice as ListSelectorViewModel, for groups.
    /// </summary>
    public class ListSelectorTreeViewModel : ListSelectorViewModel
    {
        public ListSelectorTreeViewModel(IEnumerable available, IEnumerable selected, string title)
            : base(available, selected, string.Empty, string.Empty, title)
        {
        }
    }
}
