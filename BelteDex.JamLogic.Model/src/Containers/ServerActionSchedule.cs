/*
 * Concrete schedule for server actions that adds nothing to Schedule except its container type,
 * which is excluded from serialization.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class ServerActionSchedule : Schedule
    {
        public ServerActionSchedule()
        {
        }

        [ProtoIgnore]
        public override ContainerType Type => ContainerType.ServerActionSchedule;
    }
}
