/*
 * Carries one DeviceId; ToggleDeviceOff and ToggleDeviceDeactivated both take this same message.
 */
using ProtoBuf;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ToggleDeviceOffRequest
    {
        public int DeviceId { get; set; }
    }
}
