/*
 * Tags itself with the side-of-the-road-changed alarm type at construction and adds no members;
 * protobuf-net serializes its public members implicitly.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.AlarmSettings
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public class SideOfTheRoadChangedAlarmSetting : AlarmSetting
    {
        public SideOfTheRoadChangedAlarmSetting()
        {
            Type = AlarmType.SideOfTheRoadChanged;
        }
    }
}
