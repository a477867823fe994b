using System.Windows.Controls;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Views.UserControls
{
    /// <summary>
    /// The folder and device tree of the device picker. Release lets go of the items it shows
    /// when its window closes, so the view model's collections are no longer held by the view.
    /// </summary>
    public class FolderTreeView : TreeView
    {
        public void Release()
        {
            ItemsSource = null;
            BindingOperations.ClearAllBindings(this);
        }
    }
}
