using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Resets on the server the password of the user of ResetPasswordArgs.Email (the name the user
    /// logs in with); OK shows the server's answer, once.
    /// </summary>
    public class ResetPasswordViewModel : ReactiveObject, IViewModel
    {
        private string _result;

        public ResetPasswordViewModel(ResetPasswordArgs args)
        {
            Email = args.Email;
            Ok = ReactiveCommand.CreateFromTask(async () => { Result = await JlContext.Client.ResetPassword(Email); },
                this.WhenAnyValue(t => t.Result).Select(t => t == null));
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public IWindow Window { get; set; }

        public string Email { get; }

        /// <summary>
        /// The server's answer to the reset; null before it.
        /// </summary>
        public string Result
        {
            get => _result;
            private set => this.RaiseAndSetIfChanged(ref _result, value);
        }

        public ReactiveCommand<Unit, Unit> Ok { get; }

        public ReactiveCommand<Unit, Unit> Close { get; }
    }
}
