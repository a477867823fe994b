/*
 * Task parameter tagged TaskType.SetRemoteNotificationAddr that declares no address or other data
 * of its own and only fixes the task type.
 */
using ProtoBuf;
using System;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskParams;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SetRemoteNotificationAddrTaskParam : TaskParam
{
    public SetRemoteNotificationAddrTaskParam()
    {
        TaskType = TaskType.SetRemoteNotificationAddr;
    }
}
