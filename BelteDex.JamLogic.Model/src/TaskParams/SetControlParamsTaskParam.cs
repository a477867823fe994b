/*
 * Wraps a VmsControlParameters object as the payload of a task tagged TaskType.SetControlParams,
 * serialized through the implicit public-member contract.
 */
using ProtoBuf;
using System;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskParams;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SetControlParamsTaskParam : TaskParam
{
    public SetControlParamsTaskParam()
    {
        TaskType = TaskType.SetControlParams;
    }

    public VmsControlParameters ControlParams { get; set; }
}
