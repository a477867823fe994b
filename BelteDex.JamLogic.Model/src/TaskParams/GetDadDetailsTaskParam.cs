/*
 * Request with no payload of its own. The TaskType set in its constructor is the only value it
 * adds to the base.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetDadDetailsTaskParam : TaskParam
    {
        public GetDadDetailsTaskParam()
        {
            TaskType = TaskType.GetAfadDetails;
        }
    }
}
