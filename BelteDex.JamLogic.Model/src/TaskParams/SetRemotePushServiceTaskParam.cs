/*
 * Task payload for TaskType.SetRemotePushService; protobuf-net gives Guid, Enable and
 * ServerAddress implicit tags in alphabetical order, so renaming or adding a member shifts the
 * wire numbering.
 */
using ProtoBuf;
using System;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskParams;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SetRemotePushServiceTaskParam : TaskParam
{
    public SetRemotePushServiceTaskParam()
    {
        TaskType = TaskType.SetRemotePushService;
    }

    public Guid Guid { get; set; }
    public bool Enable { get; set; }
    public string ServerAddress { get; set; }
}
