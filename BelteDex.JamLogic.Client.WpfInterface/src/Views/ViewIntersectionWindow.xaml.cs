/*
 * Code-behind that loads the window, gives its toolbar a separate view model from the factory, and
 * passes the DeviceList control to the window's view model.
 */
using System.Windows;

using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

public partial class ViewIntersectionWindow
{
    public ViewIntersectionWindow(ViewIntersectionViewModel viewModel)
        : base(viewModel)
    {
        this.InitializeComponent();

        ToolbarControl.DataContext = JlContext.ViewModels.CreateViewIntersectionToolbarViewModel();

        viewModel.AssignDeviceList(DeviceList);
    }
}
