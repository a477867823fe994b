/*
 * Request for a DeconsignDevice task. UserNameOverride is its only payload and stays null when no
 * override is set.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class DeconsignDeviceTaskParam : TaskParam
    {
        public DeconsignDeviceTaskParam()
        {
            TaskType = TaskType.DeconsignDevice;
        }

        public string UserNameOverride { get; set; }
    }
}
