/*
 * Password-change window that registers itself as its view model's presenter, so the view model
 * can read the old, new and confirmation passwords directly from the password boxes through the
 * three properties below.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for ChangePasswordWindow.xaml
    /// </summary>
    public partial class ChangePasswordWindow : JamLogicWindow, ChangePasswordViewModel.IChangePasswordPresenter
    {
        public ChangePasswordWindow(ChangePasswordViewModel viewModel) : base(viewModel) {
            InitializeComponent();
	        // Set after InitializeComponent so the password boxes exist before the view model can
	        // read them.
	        viewModel.Presenter = this;
        }

	    public string OldPassword {
		    get {return MotDePasseAnc.Password;}
	    }

	    public string NewPassword {
		    get {return MotDePasseNew.Password;}
	    }

	    public string ConfirmPassword {
		    get {return MotDePasseConfirm.Password;}
	    }
    }
}
