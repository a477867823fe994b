/*
 * Task parameter that sets TaskType.ClearEventLogs in its constructor and declares no data of its
 * own.
 */
using ProtoBuf;
using System;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskParams;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SetEventLogClearTaskParam : TaskParam
{
    public SetEventLogClearTaskParam()
    {
        TaskType = TaskType.ClearEventLogs;
    }
}
