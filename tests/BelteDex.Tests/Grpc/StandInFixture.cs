using System.Reactive.Concurrency;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using BelteDex.JamLogic.gRPCJamLogicClient;
using JamLogicServer;

namespace BelteDex.Tests.Grpc
{
    /// <summary>
    /// One stand-in JamLogic server on 127.0.0.1 (free port) for all gRPC tests; they run one
    /// after the other and use their own ids in its state.
    /// </summary>
    public sealed class StandInFixture : IDisposable
    {
        public WebApplication App { get; } = Program.Start(0);
        public string Url => App.Urls.First();
        public StandInState State => App.Services.GetRequiredService<StandInState>();

        public async Task<gRPCJamLogic> Connect(string userName = "admin", string password = "admin")
        {
            var client = new gRPCJamLogic(Scheduler.Immediate, null);
            client.CreateClient(Url, false);
            if (userName != null)
                await client.Login(userName, password);
            return client;
        }

        public void Dispose()
        {
            App.StopAsync().GetAwaiter().GetResult();
        }
    }

    [CollectionDefinition("JamLogic stand-in")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }
}
