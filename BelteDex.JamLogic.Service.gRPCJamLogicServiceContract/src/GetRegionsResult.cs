/*
 * Returns region names as strings; an empty reply still deserializes to the initialized empty
 * list.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetRegionsResult
    {
        public List<string> Result { get; set; } = new List<string>();
    }
}
