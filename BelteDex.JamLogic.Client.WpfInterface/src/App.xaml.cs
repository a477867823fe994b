using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Extensions.Logging;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.Services;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.gRPCJamLogicClient;

namespace BelteDex.JamLogic.Client.WpfInterface
{
    /// <summary>
    /// Sets up the client's services in JlContext, connects to the server of the settings and
    /// opens the main window. A command's exception is shown as an error and the program goes on;
    /// a connection or login failure opens the service health window.
    /// </summary>
    public partial class App : Application
    {
        private readonly string[] _args;
        private IWindow _serviceHealthStatusWindow;

        public App(string[] args)
        {
            _args = args;
        }

        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Registers the localised enum texts (LocalizedEnumConverter's static constructor).
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Converters.LocalizedEnumConverter).TypeHandle);
            JlContext.Scheduler = new SynchronizationContextScheduler(SynchronizationContext.Current);
            RxApp.MainThreadScheduler = JlContext.Scheduler;
            JlContext.Application = new ApplicationService();
            JlContext.Application.Initialize();
            JlContext.MessageBox = new MessageBoxService();
            // ShowException shows a command's exception on the UI scheduler, where ReactiveUI's own
            // handler would rethrow it and end the program.
            RxApp.DefaultExceptionHandler = Observer.Create<Exception>(ex => JlContext.MessageBox.ShowException(ex));
            JlContext.ViewModels = new ViewModelFactory();
            JlContext.Presenters = new PresenterFactory();

            JlContext.Client = new gRPCJamLogic(JlContext.Scheduler, null);
            // ShowException leaves connection and login failures out: the client reports them here.
            JlContext.Client.Faults.ObserveOn(JlContext.Scheduler).SubscribeEx(ShowServiceHealthStatus);
            await Connect();

            var mainWindow = JlContext.Presenters.PresentMainWindow();
            MainWindow = (Window)mainWindow;
            mainWindow.ShowModeless();
        }

        /// <summary>
        /// Connects to the server of the settings and, with a user name and password on the
        /// command line, logs in.
        /// </summary>
        private async Task Connect()
        {
            try
            {
                JlContext.Client.CreateClient(ChooseServer(), JlContext.Application.LastCompatibilityMode);
                if (_args.Length >= 2)
                {
                    await JlContext.Client.Login(_args[0], _args[1]);
                    JlContext.Application.LastLogin = _args[0];
                }
            }
            catch (Exception ex)
            {
                Program.Log.LogError(ex, "Error while connecting to {Server}", JlContext.Client.ServerName);
                JlContext.MessageBox.ShowException(ex);
            }
        }

        /// <summary>
        /// One service health window at a time: it opens on the fault reported and follows the later
        /// ones itself. Closed with Reconnect, the client connects again.
        /// </summary>
        private void ShowServiceHealthStatus(Exception fault)
        {
            if (_serviceHealthStatusWindow != null)
                return;
            var window = JlContext.Presenters.PresentServiceHealthStatusWindow(new ServiceHealthStatusArgs());
            _serviceHealthStatusWindow = window;
            ((ServiceHealthStatusViewModel)window.GetDataContext()).LastFault = fault?.Message;
            ((Window)window).Closed += async (_, _) =>
            {
                _serviceHealthStatusWindow = null;
                if (window.Result == true)
                    await Connect();
            };
            window.ShowModeless();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            JlContext.Client?.Dispose();
            base.OnExit(e);
        }

        /// <summary>
        /// The first server of the list when AutoChooseServer is set, else the last one chosen
        /// (the first when none was chosen yet). LastCompatibilityMode selects gRPC-Web.
        /// </summary>
        private static string ChooseServer()
        {
            var servers = JlContext.Application.Servers.Cast<string>().ToList();
            var lastSelected = JlContext.Application.LastSelectedServer;
            var server = !JlContext.Application.AutoChooseServer && servers.Contains(lastSelected)
                ? lastSelected
                : servers.First();
            JlContext.Application.LastSelectedServer = server;
            return server;
        }
    }
}
