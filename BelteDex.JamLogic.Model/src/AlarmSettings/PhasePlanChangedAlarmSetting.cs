/*
 * Tags itself with the phase-plan-changed alarm type at construction and adds no members;
 * protobuf-net serializes its public members implicitly.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.AlarmSettings
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public class PhasePlanChangedAlarmSetting : AlarmSetting
    {
        public PhasePlanChangedAlarmSetting()
        {
            Type = AlarmType.PhasePlanChanged;
        }
    }
}
