using ProtoBuf;
using System.Collections.Generic;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    /// <summary>
    /// The version strings known for the requested component type; an empty result arrives as an
    /// empty list, never null.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetVersionsOfComponentResult
    {
        public List<string> Result { get; set; } = new List<string>();
    }
}
