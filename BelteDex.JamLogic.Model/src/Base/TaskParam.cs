/*
 * Defines the abstract base that every device task's parameters derive from, so parameters of any
 * task can be carried and stored as one TaskParam value. protobuf-net writes the shared fields
 * TaskType and DeviceId, plus one extra field whose number (100 to 167) names the concrete
 * subclass, and reading as TaskParam uses that number to build the matching subclass. The subtype
 * numbers sit above 1 and 2 because protobuf-net puts ProtoInclude tags and the base's own member
 * numbers in one numbering space, so they must not collide. A new parameter class needs a new
 * ProtoInclude line with an unused number before it can go over the wire as a TaskParam.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskParams
{
    /// <summary>
    /// The parameters of a task sent to a device; TaskType says which task they are for. The
    /// ProtoInclude tags identify the subtype on the wire and must never be reused.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(100, typeof(ActivateAnimationTaskParam))]
    [ProtoInclude(101, typeof(ActivateHarAudioTaskParam))]
    [ProtoInclude(102, typeof(ActivateMessageTaskParam))]
    [ProtoInclude(103, typeof(ActivateMessageTaskParamSlim))]
    [ProtoInclude(104, typeof(ActivateVmsScheduleTaskParam))]
    [ProtoInclude(105, typeof(AutoDetectDeviceTaskParam))]
    [ProtoInclude(106, typeof(BlankSignTaskParam))]
    [ProtoInclude(107, typeof(ConfigurePhotoRadarTaskParam))]
    [ProtoInclude(108, typeof(DeconsignDeviceTaskParam))]
    [ProtoInclude(109, typeof(DelayedActivationTaskParam))]
    [ProtoInclude(110, typeof(DeleteFileTmgTaskParam))]
    [ProtoInclude(111, typeof(DownloadFileTmgTaskParam))]
    [ProtoInclude(112, typeof(DownloadRadarLogsTaskParam))]
    [ProtoInclude(113, typeof(GetAfadDetailsTaskParam))]
    [ProtoInclude(114, typeof(GetBearingTaskParam))]
    [ProtoInclude(115, typeof(GetBrightnessTaskParam))]
    [ProtoInclude(116, typeof(GetCommunityNamesTaskParam))]
    [ProtoInclude(117, typeof(GetControlParamsTaskParam))]
    [ProtoInclude(118, typeof(GetDadDetailsTaskParam))]
    [ProtoInclude(119, typeof(GetDateTimeTaskParam))]
    [ProtoInclude(120, typeof(GetDatex2LocationsTaskParam))]
    [ProtoInclude(121, typeof(GetDbsTimeLeftTaskParam))]
    [ProtoInclude(122, typeof(GetDefaultMessageParametersTaskParam))]
    [ProtoInclude(123, typeof(GetDisplayInfoTaskParam))]
    [ProtoInclude(124, typeof(GetEventLogConfigsTaskParam))]
    [ProtoInclude(125, typeof(GetEventLogsTaskParam))]
    [ProtoInclude(126, typeof(GetFilesOfDirectoryTmgTaskParam))]
    [ProtoInclude(127, typeof(GetModemInformationsTaskParam))]
    [ProtoInclude(128, typeof(GetRadarSetupTaskParam))]
    [ProtoInclude(129, typeof(GetRemotePushServiceTaskParam))]
    [ProtoInclude(130, typeof(GetResetBoxSetupTaskParam))]
    [ProtoInclude(131, typeof(GetReverseGeocodingTaskParam))]
    [ProtoInclude(132, typeof(GetRoutePathTaskParam))]
    [ProtoInclude(133, typeof(GetRouteStatisticsTaskParam))]
    [ProtoInclude(134, typeof(GetSignalStrengthTaskParam))]
    [ProtoInclude(135, typeof(GetSmtpSetupTaskParam))]
    [ProtoInclude(136, typeof(GetSpeedTrailerStatusTaskParam))]
    [ProtoInclude(137, typeof(GetStatusTaskParam))]
    [ProtoInclude(138, typeof(GetTldAllPhasePlansTaskParam))]
    [ProtoInclude(139, typeof(GetTldPhasePlanTaskParam))]
    [ProtoInclude(140, typeof(GetTrafficStatisticsTaskParam))]
    [ProtoInclude(141, typeof(GetVisibilityTaskParam))]
    [ProtoInclude(142, typeof(ImportUsbRadarLogsTaskParam))]
    [ProtoInclude(143, typeof(MaintenanceTaskParam))]
    [ProtoInclude(144, typeof(MigrateVpnSylavioTaskParam))]
    [ProtoInclude(145, typeof(PublishBrinoDexFeedTaskParam))]
    [ProtoInclude(146, typeof(RebootResetBoxTaskParam))]
    [ProtoInclude(147, typeof(RefreshVtouchComponentTaskParam))]
    [ProtoInclude(148, typeof(RestartControllerTaskParam))]
    [ProtoInclude(149, typeof(SendDbsPasswordTaskParam))]
    [ProtoInclude(150, typeof(SendPhasePlanTaskParam))]
    [ProtoInclude(151, typeof(SendTld2014PhasePlanParam))]
    [ProtoInclude(152, typeof(SendTrafficLightScheduleTaskParam))]
    [ProtoInclude(153, typeof(SetAllLocalUserAccountsTaskParam))]
    [ProtoInclude(154, typeof(SetBrightnessTaskParam))]
    [ProtoInclude(155, typeof(SetCommunityNamesTaskParam))]
    [ProtoInclude(156, typeof(SetControlParamsTaskParam))]
    [ProtoInclude(157, typeof(SetDadActiveTaskParam))]
    [ProtoInclude(158, typeof(SetDadConfigTaskParam))]
    [ProtoInclude(159, typeof(SetDateTimeTaskParam))]
    [ProtoInclude(160, typeof(SetDefaultMessageParametersTaskParam))]
    [ProtoInclude(161, typeof(SetEventLogClearTaskParam))]
    [ProtoInclude(162, typeof(SetEventLogConfigsTaskParam))]
    [ProtoInclude(163, typeof(SetRemoteNotificationAddrTaskParam))]
    [ProtoInclude(164, typeof(SetRemotePushServiceTaskParam))]
    [ProtoInclude(165, typeof(SetSignDisplayOnOffTaskParam))]
    [ProtoInclude(166, typeof(SetSpeedTrailerTriggersTaskParam))]
    [ProtoInclude(167, typeof(UpdateVipComponentTaskParam))]
    public abstract class TaskParam
    {
        /// <summary>
        /// TaskType is an ordinary settable property, separate from the subtype number protobuf-net
        /// writes, so nothing in this class keeps the two consistent; whoever builds the parameters
        /// must set it. Changing member numbers 1 or 2 would stop stored or sent data from being
        /// read back into these properties.
        /// </summary>
        [ProtoMember(1)]
        public TaskType TaskType { get; set; }

        /// <summary>
        /// The device the task is for.
        /// </summary>
        [ProtoMember(2)]
        public int DeviceId { get; set; }
    }
}
