/*
 * Filters GetComponents by component type and a version string to compare against, without the
 * grid query that GetComponentsGridBlazorRequest adds.
 */
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetComponentsRequest
    {
        public ComponentType Type { get; set; }
        public string DifferentThanVersion { get; set; }
    }
}
