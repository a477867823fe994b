/*
 * Shows and refreshes the state of the server connection: the constructor subscribes to the
 * client's fault stream, builds the three commands and runs Check once right away. Faults pushed
 * by the client and failures of Check both end up in LastFault, while ServerVersion holds the
 * answer of the latest successful Check. Dispose must be called to end the fault subscription.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The state of the connection to the server: its version when it answers and the last fault
    /// reported. Reconnect closes with Result true, Close with false.
    /// </summary>
    public class ServiceHealthStatusViewModel : ReactiveObject, IViewModel, IDisposable
    {
        private readonly IDisposable _faultSubscription;
        private string _serverVersion;
        private string _lastFault;

        public ServiceHealthStatusViewModel(ServiceHealthStatusArgs args)
        {
            BackgroundConnection = args.BackgroundConnection;
            ServerName = JlContext.Client.ServerName;
            // Each fault is delivered on JlContext.Scheduler before LastFault is set, and a null
            // fault clears LastFault.
            _faultSubscription = JlContext.Client.Faults
                .ObserveOn(JlContext.Scheduler)
                .Subscribe(ex => LastFault = ex?.Message);
            Check = ReactiveCommand.CreateFromTask(async () =>
            {
                try
                {
                    // Sends the client assembly's own version, or null when it has none, and shows
                    // whatever the server returns.
                    ServerVersion = await JlContext.Client.GetVersion(typeof(ServiceHealthStatusViewModel).Assembly.GetName().Version?.ToString());
                }
                catch (Exception ex)
                {
                    // Cleared so that a failed Check does not leave the version from an earlier
                    // answer beside the new fault.
                    ServerVersion = null;
                    LastFault = ex.Message;
                }
            });
            Reconnect = ReactiveCommand.Create(() => { Window.Result = true; });
            Close = ReactiveCommand.Create(() => { Window.Result = false; });
            // Execute returns a cold observable, so this Subscribe is what starts the first Check;
            // errors never reach it, because the command body catches them.
            Check.Execute().Subscribe();
        }

        public IWindow Window { get; set; }

        /// <summary>
        /// A background connection is retried by the application itself, so the window's answer is
        /// not needed.
        /// </summary>
        public bool BackgroundConnection { get; }

        public string ServerName { get; }

        public string ServerVersion
        {
            get => _serverVersion;
            set => this.RaiseAndSetIfChanged(ref _serverVersion, value);
        }

        public string LastFault
        {
            get => _lastFault;
            set => this.RaiseAndSetIfChanged(ref _lastFault, value);
        }

        public ReactiveCommand<Unit, Unit> Check { get; }
        public ReactiveCommand<Unit, Unit> Reconnect { get; }
        public ReactiveCommand<Unit, Unit> Close { get; }

        public void Dispose()
        {
            _faultSubscription.Dispose();
        }
    }
}
