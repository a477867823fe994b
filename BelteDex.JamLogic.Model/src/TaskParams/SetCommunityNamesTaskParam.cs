/*
 * Task payload tagged TaskType.SetCommunityNames that carries two strings, AdminName and UserName,
 * both serialized by protobuf-net as implicit public members.
 */
using ProtoBuf;
using System;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskParams;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SetCommunityNamesTaskParam : TaskParam
{
    public SetCommunityNamesTaskParam()
    {
        TaskType = TaskType.SetCommunityNames;
    }

    public string AdminName { get; set; }
    public string UserName { get; set; }
}
