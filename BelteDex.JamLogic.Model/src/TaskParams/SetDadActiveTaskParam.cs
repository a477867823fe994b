/*
 * Task payload tagged TaskType.SetDadActive whose only declared data is the Active flag, which
 * protobuf-net serializes as an implicit public member.
 */
using ProtoBuf;
using System;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskParams;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SetDadActiveTaskParam : TaskParam
{
    public SetDadActiveTaskParam()
    {
        TaskType = TaskType.SetDadActive;
    }

    public bool Active { get; set; }
}
