/*
 * Sends a list of AlarmSetting items, the same shape GetOrganizationAlarmsResult returns; an empty
 * list puts no field on the wire.
 */
using ProtoBuf;
using System.Collections.Generic;
using BelteDex.JamLogic.Model.AlarmSettings;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SaveOrganizationAlarmsRequest
    {
        public List<AlarmSetting> Alarms { get; set; } = new List<AlarmSetting>();
    }
}
