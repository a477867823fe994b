/*
 * Result of a GetTldStatus task holding a TldStatus. TaskResult registers it under protobuf tag
 * 117. Only the protobuf contract is declared on it, not [Serializable].
 */
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Managers;
using BelteDex.JamLogic.Model.Properties;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TLD;

namespace BelteDex.JamLogic.Model.TaskResults
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetTldStatusResult : TaskResult
    {
        public GetTldStatusResult()
        {
            TaskType = TaskType.GetTldStatus;
        }

        public TldStatus Status { get; set; }
    }
}
