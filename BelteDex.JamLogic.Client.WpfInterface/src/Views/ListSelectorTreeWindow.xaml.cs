using System.Collections;
using System.Windows;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

/// <summary>
/// Moves groups between the available and the selected list. The caller reads the
/// ListSelectorTreeViewModel from DataContext after ShowDialog returns true.
/// </summary>
public partial class ListSelectorTreeWindow : Window
{
    public ListSelectorTreeWindow(IEnumerable available, IEnumerable selected, string title)
    {
        DataContext = new ListSelectorTreeViewModel(available, selected, title);
        InitializeComponent();
    }

    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
    }
}
