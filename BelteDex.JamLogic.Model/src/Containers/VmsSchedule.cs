/*
 * Marks a Schedule as belonging to a VMS by reporting ContainerType.VmsSchedule; it adds no fields
 * of its own.
 */
namespace BelteDex.JamLogic.Model.Containers
{
    using System;
    using JamLogic.Model.Utility;
    using Newtonsoft.Json;
    using ProtoBuf;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class VmsSchedule :
        Schedule
    {
        [ProtoIgnore]
        public override JamLogic.Model.Constants.ContainerType Type => JamLogic.Model.Constants.ContainerType.VmsSchedule;
    }
}
