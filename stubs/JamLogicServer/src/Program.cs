// Plain stand-in for the JamLogic server, which commands field devices and is not in this
// repository; it commands no device. It serves IgRPCJamLogicService (the 012 contract) on
// 127.0.0.1 over HTTP/2, with gRPC-Web enabled, from in-memory state (StandInState) that the
// client's calls read and change. The port comes from the "Port" setting (e.g. --Port 5100); the
// starting state from the JSON data file of the "DataFile" setting (default StandInData.json
// beside the program, e.g. --DataFile other.json).
using System.Net;
using Grpc.AspNetCore.Web;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using ProtoBuf.Grpc.Server;

namespace JamLogicServer
{
    public static class Program
    {
        public const int DefaultPort = 5100;
        public const string DataFileName = "StandInData.json";

        public static void Main(string[] args)
        {
            Build(args, null).Run();
        }

        /// <summary>
        /// Starts the stand-in in-process on 127.0.0.1; port 0 takes a free port, read back from
        /// the returned application's Urls. Its state is the StandInState service, loaded from the
        /// data file beside the program.
        /// </summary>
        public static WebApplication Start(int port)
        {
            var app = Build(Array.Empty<string>(), port);
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        private static WebApplication Build(string[] args, int? port)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var listenPort = port ?? builder.Configuration.GetValue("Port", DefaultPort);
            // Plain-text gRPC needs an HTTP/2-only endpoint; gRPC-Web is served on it too.
            builder.WebHost.ConfigureKestrel(options =>
                options.Listen(IPAddress.Loopback, listenPort, listen => listen.Protocols = HttpProtocols.Http2));
            builder.Services.AddSingleton(StandInState.Load(builder.Configuration.GetValue("DataFile", Path.Combine(AppContext.BaseDirectory, DataFileName))));
            builder.Services.AddCodeFirstGrpc();

            var app = builder.Build();
            app.UseGrpcWeb(new GrpcWebOptions { DefaultEnabled = true });
            app.MapGrpcService<JamLogicStandInService>();
            return app;
        }
    }
}
