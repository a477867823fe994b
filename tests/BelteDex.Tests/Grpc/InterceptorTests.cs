using System.Net;
using System.Net.Sockets;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Grpc.Core;
using Grpc.Core.Interceptors;
using BelteDex.JamLogic.gRPCJamLogicClient;
using BelteDex.JamLogic.Service.gRPCJamLogicServiceContract;

namespace BelteDex.Tests.Grpc
{
    [Collection("JamLogic stand-in")]
    public class InterceptorTests(StandInFixture server)
    {
        // Runs one unary call of request type TRequest through the interceptor; the continuation
        // records the options it was given and answers with result or fails with error.
        private static (CallOptions Options, Task<object> Response) Call<TRequest>(gRPCJamLogic client, bool triggerFault,
            TRequest request, DateTime? callerDeadline = null, RpcException error = null) where TRequest : class
        {
            var marshaller = Marshallers.Create<object>(_ => Array.Empty<byte>(), _ => null);
            var requestMarshaller = Marshallers.Create<TRequest>(_ => Array.Empty<byte>(), _ => null);
            var method = new Method<TRequest, object>(MethodType.Unary, "svc", "op", requestMarshaller, marshaller);
            CallOptions seen = default;
            var call = new gRPCClientInterceptor(client, triggerFault).AsyncUnaryCall(request,
                new ClientInterceptorContext<TRequest, object>(method, null, new CallOptions(deadline: callerDeadline)),
                (r, c) =>
                {
                    seen = c.Options;
                    return new AsyncUnaryCall<object>(error == null ? Task.FromResult<object>("result") : Task.FromException<object>(error),
                        Task.FromResult(new Metadata()), () => Status.DefaultSuccess, () => new Metadata(), () => { });
                });
            return (seen, call.ResponseAsync);
        }

        // Every call but GetActionLogs, SaveSecurity and GetCameraImage gets a 40-second
        // deadline; those three keep the caller's. The client's headers go with each call.
        [Fact]
        public void DeadlineOf40SecondsExceptThreeRequests()
        {
            using var client = new gRPCJamLogic(Scheduler.Immediate, null);
            var callerDeadline = DateTime.UtcNow.AddMinutes(10);

            var options = Call(client, true, new GetVersionRequest(), callerDeadline).Options;
            Assert.InRange(options.Deadline.Value, DateTime.UtcNow.AddSeconds(39), DateTime.UtcNow.AddSeconds(40));
            Assert.Same(client.Headers, options.Headers);
            Assert.Equal(callerDeadline, Call(client, true, new GetActionLogsRequest(), callerDeadline).Options.Deadline);
            Assert.Equal(callerDeadline, Call(client, true, new SaveSecurityRequest(), callerDeadline).Options.Deadline);
            Assert.Equal(callerDeadline, Call(client, true, new GetCameraImageRequest(), callerDeadline).Options.Deadline);
        }

        // A deadline overrun is reported through TriggerFault and rethrown; with fault reporting
        // off it is only rethrown. (Unavailable and Unauthenticated: real calls below.)
        [Theory]
        [InlineData(StatusCode.DeadlineExceeded, true)]
        [InlineData(StatusCode.DeadlineExceeded, false)]
        public async Task DeadlineExceededIsReportedAndRethrown(StatusCode code, bool triggerFault)
        {
            using var client = new gRPCJamLogic(Scheduler.Immediate, null);
            var faults = new List<Exception>();
            using var _ = client.Faults.Subscribe(faults.Add);
            var error = new RpcException(new Status(code, "failed"));

            var thrown = await Assert.ThrowsAsync<RpcException>(() => Call(client, triggerFault, new GetVersionRequest(), error: error).Response);

            Assert.Same(error, thrown);
            Assert.Equal(triggerFault ? new Exception[] { error } : Array.Empty<Exception>(), faults);
        }

        // A "server restarting" failure completes the call with null and reports a null fault,
        // but only when fault reporting is on; otherwise the caller gets the error.
        [Fact]
        public async Task RestartFailureIsSwallowedOnlyWhenFaultsAreReported()
        {
            using var client = new gRPCJamLogic(Scheduler.Immediate, null);
            var faults = new List<Exception>();
            using var _ = client.Faults.Subscribe(faults.Add);
            var restart = new RpcException(new Status(StatusCode.Unknown, "Bad gRPC response. HTTP status code: 502"));

            Assert.Null(await Call(client, true, new GetVersionRequest(), error: restart).Response);
            Assert.Equal(new Exception[] { null }, faults);
            await Assert.ThrowsAsync<RpcException>(() => Call(client, false, new GetVersionRequest(), error: restart).Response);

            var mismatch = new RpcException(new Status(StatusCode.Internal, "Invalid wire-type; this usually means..."));
            var ex = await Assert.ThrowsAsync<Exception>(() => Call(client, true, new GetVersionRequest(), error: mismatch).Response);
            Assert.StartsWith("Your version does not match the server", ex.Message);
        }

        // Over real gRPC: without a session the server refuses (Unauthenticated, reported); after
        // Login the token header goes with every call, streaming included.
        [Fact]
        public async Task SessionHeaderGoesWithEveryCall()
        {
            using var client = await server.Connect(userName: null);
            var faults = new List<Exception>();
            using var _ = client.Faults.Subscribe(faults.Add);

            var refused = await Assert.ThrowsAsync<RpcException>(() => client.GetSecurity());
            Assert.Equal(StatusCode.Unauthenticated, refused.StatusCode);
            Assert.Same(refused, Assert.Single(faults));

            await client.Login("admin", "admin");
            Assert.NotNull(await client.GetSecurity());
            await ContainerTests.WaitFor(() => server.State.SubscriberCount == 1);
        }

        [Fact]
        public async Task UnreachableServerIsReportedAsUnavailable()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using var client = new gRPCJamLogic(Scheduler.Immediate, null);
            client.CreateClient($"http://127.0.0.1:{port}", false);
            var faults = new List<Exception>();
            using var _ = client.Faults.Subscribe(faults.Add);

            var error = await Assert.ThrowsAsync<RpcException>(() => client.GetVersion(""));

            Assert.Equal(StatusCode.Unavailable, error.StatusCode);
            Assert.Single(faults);
        }
    }
}
