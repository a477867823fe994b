/*
 * Code-behind for a window that exposes the view model's current template and multi-parameters as
 * dependency properties on the window itself, so XAML can bind to them.
 */
using System.Windows;

using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Templates;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

public partial class UsbDataProfileWindow
{
    public UsbDataProfileWindow(UsbDataProfileViewModel viewModel)
        : base(viewModel)
    {
        InitializeComponent();

        // These values are copied once, after InitializeComponent, and nothing in this file
        // refreshes them if the view model's values change later.
        this.CurrentTemplate = viewModel.CurrentTemplate;
        this.CurrentMultiParameters = viewModel.CurrentMultiParameters;
    }

    /// <summary>
    /// Until the constructor assigns a value, reads return VmsTemplate.DefaultVmsTemplate.
    /// </summary>
    public static readonly DependencyProperty CurrentTemplateProperty = DependencyProperty.Register(
        nameof(CurrentTemplate),
        typeof(VmsTemplate),
        typeof(UsbDataProfileWindow),
        new FrameworkPropertyMetadata(VmsTemplate.DefaultVmsTemplate));

    public VmsTemplate CurrentTemplate
    {
        get { return (VmsTemplate)GetValue(CurrentTemplateProperty); }
        set { SetValue(CurrentTemplateProperty, value); }
    }

    /// <summary>
    /// Until the constructor assigns a value, reads return MultiParameters.DefaultMultiParameters.
    /// </summary>
    public static readonly DependencyProperty CurrentMultiParametersProperty = DependencyProperty.Register(
        nameof(CurrentMultiParameters),
        typeof(MultiParameters),
        typeof(UsbDataProfileWindow),
        new FrameworkPropertyMetadata(MultiParameters.DefaultMultiParameters));

    public MultiParameters CurrentMultiParameters
    {
        get { return (MultiParameters)GetValue(CurrentMultiParametersProperty); }
        set { SetValue(CurrentMultiParametersProperty, value); }
    }
}
