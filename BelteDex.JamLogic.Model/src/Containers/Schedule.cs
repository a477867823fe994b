/*
 * Abstract base for schedules stored as file containers, holding a list of conditions and
 * registering its three concrete subclasses with protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Scheduling;

namespace BelteDex.JamLogic.Model.Containers
{
    /// <summary>
    /// The ProtoInclude numbers identify the subclass on the wire, so they must stay stable for
    /// stored data to deserialize into the right type. Without ImplicitFields, only Conditions is
    /// serialized from this class.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(10001, typeof(ServerActionSchedule))]
    [ProtoInclude(10002, typeof(TrafficLightSchedule))]
    [ProtoInclude(10003, typeof(VmsSchedule))]
    public abstract class Schedule : FileContainer
    {
        private List<ScheduleCondition> _conditions = new List<ScheduleCondition>();
        /// <summary>
        /// OverwriteList makes deserialization replace the default empty list instead of appending
        /// to it.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        public List<ScheduleCondition> Conditions
        {
            get => _conditions;
            set
            {
                if (Equals(_conditions, value)) return;
                _conditions = value;
                RaisePropertyChanged(ContainerProperty.Conditions);
            }
        }

        /// <summary>
        /// Adds Conditions paired with newVal's list, but only when newVal is also a Schedule.
        /// </summary>
        public override List<KeyValuePair<object, object>> GetManyRelations(IDatabaseEntity newVal)
        {
            var manyRelations = base.GetManyRelations(newVal);
            if (newVal is Schedule source)
                manyRelations.Add(new KeyValuePair<object, object>(Conditions, source.Conditions));

            return manyRelations;
        }
    }
}
