/*
 * Marks a workflow as the Python kind by reporting ContainerType.PythonWorkflow, a value kept out
 * of the serialized data.
 */
#region Usings

using System;
using BelteDex.JamLogic.Model.Constants;

#endregion

namespace BelteDex.JamLogic.Model.Containers;

[Serializable]
[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public class PythonWorkflow : Workflow
{
    [ProtoBuf.ProtoIgnore]
    public override ContainerType Type => ContainerType.PythonWorkflow;
}
