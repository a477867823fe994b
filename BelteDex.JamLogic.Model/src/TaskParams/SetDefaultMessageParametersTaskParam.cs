/*
 * Task payload tagged TaskType.SetDefaultMessageParameters; MultiParameters is a public field
 * rather than a property, and AllPublic still includes it in serialization.
 */
using ProtoBuf;
using System;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskParams;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SetDefaultMessageParametersTaskParam : TaskParam
{
    public MultiParameters MultiParameters;
    public SetDefaultMessageParametersTaskParam()
    {
        TaskType = TaskType.SetDefaultMessageParameters;
    }
}
