using Grpc.Core;
using BelteDex.JamLogic.Model.Security;

namespace BelteDex.Tests.Grpc
{
    [Collection("JamLogic stand-in")]
    public class ResetPasswordTests(StandInFixture server)
    {
        // The security manager's Reset password: a known user's password becomes the one the
        // answer gives; an unknown user is refused.
        [Fact]
        public async Task KnownUserGetsANewPasswordAndAnUnknownOneIsRefused()
        {
            // The test writes under State.Sync. It uses id 3001 so its entries stay apart from
            // those of other tests sharing the fixture.
            lock (server.State.Sync)
            {
                server.State.Users[3001] = new User { Id = 3001, Email = "reset.me" };
                server.State.Passwords[3001] = "old";
            }
            using var client = await server.Connect();

            var password = await client.ResetPassword("reset.me");

            Assert.NotEqual("old", password);
            lock (server.State.Sync)
                Assert.Equal(password, server.State.Passwords[3001]);
            var refused = await Assert.ThrowsAsync<RpcException>(() => client.ResetPassword("nobody"));
            Assert.Equal(StatusCode.NotFound, refused.StatusCode);
        }
    }
}
