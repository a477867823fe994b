/*
 * Wraps one SwzDesignInstance for UpdateSwzDesign; a null SwzDesign is omitted from the message.
 */
using ProtoBuf;
using BelteDex.JamLogic.Model.SwzDesign;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class UpdateSwzDesignRequest
    {
        public SwzDesignInstance SwzDesign { get; set; }
    }
}
