/*
 * Shows the alarm e-mail addresses of one device. Opening the window launches the read task, and
 * the answer arrives separately on the client's task-result stream, where a subscription refills
 * Emails. Dispose ends that subscription.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Linq;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TaskResults;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Reads the SMTP setup of the device when opened and shows the alarm e-mail addresses it holds.
    /// </summary>
    public class SmtpConfigurationViewModel : ReactiveObject, IViewModel, IDisposable
    {
        private readonly IDisposable _resultSubscription;

        public SmtpConfigurationViewModel(SmtpConfigurationArgs args)
        {
            Device = args.Device;
            // Set up before Read runs below, so the answer to the launched task already has a
            // listener.
            _resultSubscription = JlContext.Client.TaskResult.OfType<GetSmtpSetupResult>()
                .ObserveOn(JlContext.Scheduler)
                .Subscribe(result =>
                {
                    // Each result replaces the whole list; a null Emails leaves it empty.
                    Emails.Clear();
                    foreach (var email in result.Emails ?? Array.Empty<string>())
                    {
                        Emails.Add(email);
                    }
                });
            Read = ReactiveCommand.CreateFromTask(() => JlContext.Client.LaunchTask(new GetSmtpSetupTaskParam { DeviceId = Device.Id }));
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
            // Read only launches the task. A launch failure goes to the message box, while the
            // addresses come through the subscription above.
            Read.Execute().Subscribe(_ => { }, JlContext.MessageBox.ShowException);
        }

        public IWindow Window { get; set; }

        public Device Device { get; }

        public ObservableCollection<string> Emails { get; } = new ObservableCollection<string>();

        public ReactiveCommand<Unit, Unit> Read { get; }
        public ReactiveCommand<Unit, Unit> Close { get; }

        public void Dispose()
        {
            _resultSubscription.Dispose();
        }
    }
}
