/*
 * Sends the client's version string with GetVersion, which replies with a GetVersionResult.
 */
using ProtoBuf;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetVersionRequest
    {
        public string ClientVersion { get; set; }
    }
}
