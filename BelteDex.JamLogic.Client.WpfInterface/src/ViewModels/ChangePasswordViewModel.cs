using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using TaskDialogInterop;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Changes the password of the logged-in user. The passwords are read through the presenter
    /// (the window's PasswordBoxes); the new one must be typed twice alike.
    /// </summary>
    public class ChangePasswordViewModel : ReactiveObject, IViewModel
    {
        /// <summary>
        /// Gives the typed passwords, which cannot be bound.
        /// </summary>
        public interface IChangePasswordPresenter
        {
            string OldPassword { get; }
            string NewPassword { get; }
            string ConfirmPassword { get; }
        }

        public ChangePasswordViewModel()
        {
            Ok = ReactiveCommand.CreateFromTask(OnOk);
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
        }

        public IWindow Window { get; set; }

        public IChangePasswordPresenter Presenter { get; set; }

        public ReactiveCommand<Unit, Unit> Ok { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }

        /// <summary>
        /// The reason the new password is refused, or null when it may be sent.
        /// </summary>
        public static string Validate(string newPassword, string confirmPassword)
        {
            if (string.IsNullOrEmpty(newPassword))
                return LocalizationResource.PasswordEmpty;
            if (newPassword != confirmPassword)
                return LocalizationResource.PasswordsDoNotMatch;
            return null;
        }

        private async Task OnOk()
        {
            var error = Validate(Presenter.NewPassword, Presenter.ConfirmPassword);
            if (error == null && !await JlContext.Client.ChangePassword(Presenter.OldPassword, Presenter.NewPassword))
                error = LocalizationResource.OldPasswordIncorrect;

            if (error != null)
            {
                JlContext.MessageBox.Show(error, LocalizationResource.ChangePassword, TaskDialogCommonButtons.Close, TaskDialogIcon.Error);
                return;
            }

            Window.Result = true;
        }
    }
}
