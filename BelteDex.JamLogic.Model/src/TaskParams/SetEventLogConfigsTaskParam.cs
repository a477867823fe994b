/*
 * Task payload tagged TaskType.SetEventLogConfigs that holds a sequence of EventLogConfiguration
 * entries; Configs stays null until a caller assigns it.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskParams;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SetEventLogConfigsTaskParam : TaskParam
{
    public SetEventLogConfigsTaskParam()
    {
        TaskType = TaskType.SetEventLogConfigs;
    }

    public IEnumerable<EventLogConfiguration> Configs { get; set; }
}
