/*
 * Carries a DadObject.Config value as the payload of a task tagged TaskType.SetDadConfig, and
 * protobuf-net serializes it through the implicit public contract.
 */
using ProtoBuf;
using System;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.VIP16.Dad;

namespace BelteDex.JamLogic.Model.TaskParams;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SetDadConfigTaskParam : TaskParam
{
    public SetDadConfigTaskParam()
    {
        TaskType = TaskType.SetDadConfig;
    }

    public DadObject.Config Config { get; set; }
}
