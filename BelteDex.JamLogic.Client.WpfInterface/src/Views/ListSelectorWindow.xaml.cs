using System.Collections;
using System.Windows;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

/// <summary>
/// Picks one item from a list, or moves items between an available and a selected list. The
/// caller reads the ListSelectorViewModel from DataContext after ShowDialog returns true.
/// </summary>
public partial class ListSelectorWindow : Window
{
    public ListSelectorWindow(IEnumerable items, string header, string title)
        : this(new ListSelectorViewModel(items, null, header, string.Empty, title))
    {
    }

    public ListSelectorWindow(IEnumerable available, IEnumerable selected, string availableTitle, string selectedTitle, string title)
        : this(new ListSelectorViewModel(available, selected, availableTitle, selectedTitle, title))
    {
    }

    protected ListSelectorWindow(ListSelectorViewModel viewModel)
    {
        DataContext = viewModel;
        InitializeComponent();
    }

    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
    }
}
