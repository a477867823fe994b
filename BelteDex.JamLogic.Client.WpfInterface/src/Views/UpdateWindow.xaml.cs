/*
 * Code-behind that hands its view model to the base class, then loads XAML.
 */
using System.Windows.Controls;

using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

public partial class UpdateWindow
{
    public UpdateWindow(UpdateViewModel viewModel)
        : base(viewModel)
    {
        this.InitializeComponent();
    }
}
