/*
 * Sends an EnterpriseOptions object to UpdateEnterpriseOptions for the enterprise named by
 * EnterpriseId.
 */
using ProtoBuf;
using BelteDex.JamLogic.Model;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class UpdateEnterpriseOptionsRequest
    {
        public int EnterpriseId { get; set; }
        public EnterpriseOptions Options { get; set; }
    }
}
