/*
 * Task payload tagged TaskType.SetDateTime whose only declared data is the TimeZone string,
 * serialized implicitly as a public property.
 */
using ProtoBuf;
using System;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskParams;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SetDateTimeTaskParam : TaskParam
{
    public SetDateTimeTaskParam()
    {
        TaskType = TaskType.SetDateTime;
    }

    public string TimeZone { get; set; }
}
