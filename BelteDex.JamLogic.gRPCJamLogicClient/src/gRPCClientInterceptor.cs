/*
 * Wraps outgoing gRPC client calls so that each carries the headers currently held by the
 * gRPCJamLogic client, which are read anew on every call. Unary calls also get a 40-second
 * deadline, except for three request types, and their response task is routed through
 * HandleResponse. HandleResponse awaits the real response and, on RpcException, may report the
 * error through TriggerFault when fault triggering is enabled. It also turns some transport errors
 * into a default result, turns wire-format errors into a version-mismatch exception, and rethrows
 * everything else. Server-streaming calls only get the headers.
 */
using Grpc.Core;
using Grpc.Core.Interceptors;
using System;
using System.Linq;
using System.Threading.Tasks;
using BelteDex.JamLogic.Service.gRPCJamLogicServiceContract;

namespace BelteDex.JamLogic.gRPCJamLogicClient
{
    public class gRPCClientInterceptor : Interceptor
    {
        private readonly gRPCJamLogic _client;
        /// <summary>
        /// When false, TriggerFault is never called and every RpcException reaches the caller.
        /// </summary>
        private readonly bool _triggerFault;

        public gRPCClientInterceptor(gRPCJamLogic client, bool triggerFault = true)
        {
            _client = client;
            _triggerFault = triggerFault;
        }

        public override AsyncUnaryCall<TResponse> AsyncUnaryCall<TRequest, TResponse>(TRequest request, ClientInterceptorContext<TRequest, TResponse> context,
          AsyncUnaryCallContinuation<TRequest, TResponse> continuation)
        {
            CallOptions options = context.Options;
            // These three request types keep whatever deadline the caller set, or none at all.
            if (!(request is GetActionLogsRequest) && !(request is SaveSecurityRequest) && !(request is GetCameraImageRequest))
            {
                // The deadline is fixed from the current UTC time when the call starts.
                options = context.Options.WithDeadline(DateTime.UtcNow.AddSeconds(40));
            }

            // WithHeaders replaces any headers the caller put in the options with the client's
            // headers.
            options = options.WithHeaders(_client.Headers);

            var newContext = new ClientInterceptorContext<TRequest, TResponse>(
               context.Method, context.Host, options);

            var t = continuation(request, newContext);
            // Only the response task is wrapped; response headers, status, trailers and disposal
            // come straight from the underlying call.
            return new AsyncUnaryCall<TResponse>(
                   HandleResponse(t.ResponseAsync), t.ResponseHeadersAsync, t.GetStatus, t.GetTrailers, t.Dispose);
        }

        public override AsyncServerStreamingCall<TResponse> AsyncServerStreamingCall<TRequest, TResponse>(TRequest request, ClientInterceptorContext<TRequest, TResponse> context,
            AsyncServerStreamingCallContinuation<TRequest, TResponse> continuation)
        {
            CallOptions options = context.Options.WithHeaders(_client.Headers);

            var newContext = new ClientInterceptorContext<TRequest, TResponse>(
                           context.Method, context.Host, options);

            // Errors from streaming calls never pass through HandleResponse, so they trigger no
            // fault.
            return base.AsyncServerStreamingCall(request, newContext, continuation);
        }

        private async Task<TResponse> HandleResponse<TResponse>(Task<TResponse> t)
        {

            try
            {
                return await t;
            }
            catch (RpcException ex)
            {
                // These three statuses are always rethrown, and the fault is reported first if
                // enabled.
                switch (ex.StatusCode)
                {
                    case StatusCode.DeadlineExceeded:
                    case StatusCode.Unavailable:
                    case StatusCode.Unauthenticated:
                        if (_triggerFault)
                            _client.TriggerFault(ex);
                        throw;
                }

                if (ex.StatusCode == StatusCode.Unknown && ex.Status.Detail?.Contains("Bad gRPC response") == true ||
                (ex.StatusCode == StatusCode.Internal && (ex.Message.Contains("The request was aborted") ||
                ex.Status.Detail?.Contains("INTERNAL_ERROR") == true)))
                {
                    // Without fault reporting nobody reconnects, so the failure goes to the caller.
                    if (!_triggerFault)
                        throw;
                    _client.TriggerFault(null);
                    // For reference-type responses this is null, so callers must expect a null
                    // result.
                    return default;
                }

                // The null check on Detail protects the Contains calls that follow.
                if ((ex.StatusCode == StatusCode.Internal || ex.StatusCode == StatusCode.Unknown) && ex.Status.Detail != null)
                {
                    if (ex.Status.Detail.Contains("Invalid wire-type") ||
                        ex.Status.Detail.Contains("Unexpected wire-type") ||
                        ex.Status.Detail.Contains("Arithmetic operation resulted in an overflow"))
                        throw new Exception("Your version does not match the server. Please restart JamLogic software to update.");
                }

                throw;
            }
        }
    }
}
