/*
 * Tags itself with the traffic-direction-changed alarm type at construction and adds no members of
 * its own; protobuf-net serializes its public members implicitly.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.AlarmSettings
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public class TrafficDirectionChangedAlarmSetting : AlarmSetting
    {
        public TrafficDirectionChangedAlarmSetting()
        {
            Type = AlarmType.TrafficDirectionChanged;
        }
    }
}
