/*
 * Sends the DeviceId of the one device that a ClearStatus call targets.
 */
using ProtoBuf;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ClearStatusRequest
    {
        public int DeviceId { get; set; }
    }
}
