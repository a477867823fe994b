using System.Reactive.Concurrency;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.Services.Interfaces;
using BelteDex.JamLogic.gRPCJamLogicClient;

namespace BelteDex.JamLogic.Client.WpfInterface
{
    /// <summary>
    /// The client's services, set once by App at start and read from everywhere in 005.
    /// </summary>
    public static class JlContext
    {
        /// <summary>
        /// The connection to the JamLogic server chosen in the settings.
        /// </summary>
        public static gRPCJamLogic Client { get; set; }

        public static IPresenterFactory Presenters { get; set; }

        public static IViewModelFactory ViewModels { get; set; }

        public static IMessageBoxService MessageBox { get; set; }

        public static IApplicationService Application { get; set; }

        /// <summary>
        /// Runs work on the UI thread (the dispatcher of the application).
        /// </summary>
        public static IScheduler Scheduler { get; set; }
    }
}
