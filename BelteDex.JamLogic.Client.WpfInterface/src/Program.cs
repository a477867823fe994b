using System;
using Microsoft.Extensions.Logging;

namespace BelteDex.JamLogic.Client.WpfInterface
{
    /// <summary>
    /// Entry point of the JamLogic client. Command line: [user name] [password]; with both given,
    /// the client logs in to the server at start (the login window is not in this code).
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The client's log (debug output).
        /// </summary>
        public static ILogger Log { get; private set; }

        [STAThread]
        public static void Main(string[] args)
        {
            using var loggerFactory = LoggerFactory.Create(builder => builder.AddDebug());
            Log = loggerFactory.CreateLogger("JamLogic");

            var app = new App(args);
            app.InitializeComponent();
            app.Run();
        }
    }
}
