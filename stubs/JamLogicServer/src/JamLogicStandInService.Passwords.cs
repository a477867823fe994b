// Part of the plain stand-in for the JamLogic server (see Program.cs): the password reset of a user.
using Grpc.Core;
using ProtoBuf.Grpc;
using BelteDex.JamLogic.Service.gRPCJamLogicServiceContract;

namespace JamLogicServer
{
    public partial class JamLogicStandInService
    {
        /// <summary>
        /// Gives the user of that name (the email it logs in with) a new password, answered as the
        /// result; no mail leaves the stand-in. An unknown user is refused.
        /// </summary>
        public Task<ResetPasswordResult> ResetPassword(ResetPasswordRequest request, CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
            {
                var user = _state.Users.Values.FirstOrDefault(t => t.Email == request.UserName)
                           ?? throw new RpcException(new Status(StatusCode.NotFound, $"No user {request.UserName}"));
                var password = Guid.NewGuid().ToString("N").Substring(0, 8);
                _state.Passwords[user.Id] = password;
                return Task.FromResult(new ResetPasswordResult { Result = password });
            }
        }
    }
}
