/*
 * Schedule subtype that reports its container type as PtssSchedule and adds a Pattern value. With
 * ImplicitFields.AllFields, protobuf-net serializes its fields, including _pattern, without
 * per-member attributes.
 */
using System;
using BelteDex.JamLogic.Model.Constants;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class TrafficLightSchedule : Schedule
    {
        public TrafficLightSchedule() : base()
        {
        }

        [ProtoIgnore]
        public override ContainerType Type
        {
            get
            {
                return ContainerType.PtssSchedule;
            }
        }

        private Pattern _pattern;
        public Pattern Pattern
        {
            get { return _pattern; }
            set
            {
                // Equal values return early, so OnPropertyChanged fires only on a real change.
                if (_pattern == value) return;
                _pattern = value;
                OnPropertyChanged(JamProperty.Pattern);
            }
        }
    }
}
