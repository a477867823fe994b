using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Threading;
using System.Windows;
using Microsoft.Extensions.Logging;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.Services;
using BelteDex.JamLogic.gRPCJamLogicClient;

namespace BelteDex.JamLogic.Client.WpfInterface
{
    /// <summary>
    /// Sets up the client's services in JlContext, connects to the server of the settings and
    /// opens the main window.
    /// </summary>
    public partial class App : Application
    {
        private readonly string[] _args;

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
            JlContext.ViewModels = new ViewModelFactory();
            JlContext.Presenters = new PresenterFactory();

            JlContext.Client = new gRPCJamLogic(JlContext.Scheduler, null);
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

            var mainWindow = JlContext.Presenters.PresentMainWindow();
            MainWindow = (Window)mainWindow;
            mainWindow.ShowModeless();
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
