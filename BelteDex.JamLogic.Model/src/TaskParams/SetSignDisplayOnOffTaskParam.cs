/*
 * Task payload tagged TaskType.SetSignDisplayOnOff that carries a single On flag, which defaults
 * to false until a caller sets it.
 */
using ProtoBuf;
using System;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskParams;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SetSignDisplayOnOffTaskParam : TaskParam
{
    public SetSignDisplayOnOffTaskParam()
    {
        TaskType = TaskType.SetSignDisplayOnOff;
    }

    public bool On { get; set; }
}
