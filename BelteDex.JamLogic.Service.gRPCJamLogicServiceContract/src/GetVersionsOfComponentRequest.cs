/*
 * Names the component type whose versions GetVersionsOfComponent lists; no other filter is sent.
 */
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetVersionsOfComponentRequest
    {
        public ComponentType Type { get; set; }
    }
}
