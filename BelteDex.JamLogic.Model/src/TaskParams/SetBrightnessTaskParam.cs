/*
 * Carries the BrightnessParameters for a task tagged TaskType.SetBrightness, and protobuf-net
 * serializes its public members through the implicit contract.
 */
using ProtoBuf;
using System;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskParams;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SetBrightnessTaskParam : TaskParam
{
    public SetBrightnessTaskParam()
    {
        TaskType = TaskType.SetBrightness;
    }

    public BrightnessParameters BrightnessParams { get; set; }
}
