/*
 * Wraps the integer GetBelteDexYardRepoId returns, since a gRPC reply must be a message.
 */
using ProtoBuf;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetBelteDexYardRepoIdResult
    {
        public int Result { get; set; }
    }
}
