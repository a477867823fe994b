/*
 * Abstract base for the task results. It holds the task id, the device id and the TaskType that
 * subclasses set in their constructors. The ProtoInclude list tells protobuf-net which subclass a
 * serialized result belongs to, so a result read as TaskResult comes back as its concrete type.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.CorbaWebAuthService.DAO;
using BelteDex.JamLogic.Model.Utilities;
using BelteDex.Utilities.Converters;

namespace BelteDex.JamLogic.Model.TaskResults
{
    // Each subtype tag is fixed on the wire. A new result type needs a number not yet in this
    // list, and changing or reusing a number would make stored or in-flight data decode as the
    // wrong subclass. The tags start at 100, well above the field numbers of the members declared
    // here.
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(100, typeof(AutoDetectDeviceResult))]
    [ProtoInclude(101, typeof(DownloadFileTmgResult))]
    [ProtoInclude(102, typeof(GetBrightnessResult))]
    [ProtoInclude(103, typeof(GetCommunityNamesResult))]
    [ProtoInclude(104, typeof(GetControlParamsResult))]
    [ProtoInclude(105, typeof(GetDefaultMessageParametersResult))]
    [ProtoInclude(106, typeof(GetDeviceDateTimeResult))]
    [ProtoInclude(107, typeof(GetEventLogConfigsResult))]
    [ProtoInclude(108, typeof(GetEventLogsResult))]
    [ProtoInclude(109, typeof(GetFilesOfDirectoryTmgResult))]
    [ProtoInclude(111, typeof(GetPtssStatusResult))]
    [ProtoInclude(112, typeof(GetRadarSetupResult))]
    [ProtoInclude(113, typeof(GetResetBoxSetupResult))]
    [ProtoInclude(115, typeof(GetSmtpSetupResult))]
    [ProtoInclude(116, typeof(GetStatusResult))]
    [ProtoInclude(117, typeof(GetTldStatusResult))]
    [ProtoInclude(118, typeof(MaintenanceResult))]
    [ProtoInclude(119, typeof(GetDbsTimeLeftResult))]
    [ProtoInclude(120, typeof(GetReverseGeocodingResult))]
    [ProtoInclude(121, typeof(SetRemotePushServiceResult))]
    [ProtoInclude(122, typeof(GetRemotePushServiceResult))]
    [ProtoInclude(123, typeof(GetRoutePathResult))]
    [ProtoInclude(124, typeof(GetRouteStatisticsResult))]
    [ProtoInclude(125, typeof(GetAfadDetailsResult))]
    [ProtoInclude(126, typeof(GetRegResetBoxSetupResult))]
    [ProtoInclude(127, typeof(GetDatex2LocationsTaskResult))]
    [ProtoInclude(128, typeof(GetTldAllPhasePlansResult))]
    
    public abstract class TaskResult : ManageKnownType<TaskResult>
    {
        // Implicit numbering sorts these members by name, so DeviceId is field 1, TaskId is 2 and
        // TaskType is 3. Adding a member that sorts earlier would renumber them.
        public int TaskId { get; set; }
        public int DeviceId { get; set; }
        public TaskType TaskType { get; set; }
    }
}
