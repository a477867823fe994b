/*
 * Returns a list of AlarmSetting items; because of the initializer, a reply with no alarms arrives
 * as an empty list rather than null.
 */
using ProtoBuf;
using System.Collections.Generic;
using BelteDex.JamLogic.Model.AlarmSettings;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetOrganizationAlarmsResult
    {
        public List<AlarmSetting> Result { get; set; } = new List<AlarmSetting>();
    }
}
