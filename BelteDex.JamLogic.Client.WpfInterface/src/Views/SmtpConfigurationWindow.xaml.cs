/*
 * Code-behind for the SMTP configuration window; it hands the view model to the JamLogicWindow
 * base constructor, then loads the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using System.Runtime.CompilerServices;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using ReactiveUI;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Scheduling;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

/// <summary>
/// Interaction logic for SmtpConfigurationWindow.xaml
/// </summary>
public partial class SmtpConfigurationWindow : JamLogicWindow
{
  public SmtpConfigurationWindow(SmtpConfigurationViewModel viewModel)
    : base(viewModel)
  {
    InitializeComponent();
  }
}
