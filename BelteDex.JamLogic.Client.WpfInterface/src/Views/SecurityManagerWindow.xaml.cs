/*
 * Code-behind for the security manager window, which points an XAML ObjectDataProvider at the view
 * model after the markup has loaded. The constructor runs InitializeComponent before
 * RefreshDataProvider so that the provider resource can be found.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using System.Runtime.CompilerServices;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using ReactiveUI;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Scheduling;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

/// <summary>
/// Interaction logic for SecurityManagerWindow.xaml
/// </summary>
public partial class SecurityManagerWindow : JamLogicWindow
{
  public SecurityManagerWindow(SecurityManagerViewModel viewModel)
    : base(viewModel)
  {
    InitializeComponent();

    // The cast throws InvalidCastException if DataContext holds another type; a null DataContext
    // passes through as null.
    RefreshDataProvider((SecurityManagerViewModel)DataContext);
  }

  /// <summary>
  /// Public, so callers can swap in another view model later.
  /// </summary>
  public void RefreshDataProvider(SecurityManagerViewModel viewModel)
  {
    // FindResource throws if the markup defines no resource with this key.
    var xamlObjectDataSource = (ObjectDataProvider)FindResource("viewModelObjectDataProvider");
    xamlObjectDataSource.ObjectInstance = viewModel;
    // Refresh runs after the instance is set so the provider passes the new object on.
    xamlObjectDataSource.Refresh();
  }
}
