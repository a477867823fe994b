/*
 * Sends an ActionType and a Details string in one WriteActionLog call; a null Details is left off
 * the message.
 */
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WriteActionLogRequest
    {
        public ActionType ActionType { get; set; }
        public string Details { get; set; }
    }
}
