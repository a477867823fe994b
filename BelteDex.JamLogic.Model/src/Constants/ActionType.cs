/*
 * Numbered action codes, grouped by region into numeric bands. Every member is tagged
 * PreserveEnum, and every member except All also carries an ActionCommStatus with two booleans.
 * Each value is written out, so a member's number does not depend on its position, and moving a
 * line changes nothing. Numbers are unique except for the TLD phase-plan pair, which repeats 310
 * and 311.
 */
namespace BelteDex.JamLogic.Model.Constants;
/// <summary>
/// default(ActionType) is All, because All is the member at zero, so an unset field reads as All.
/// </summary>
public enum ActionType
{
    /// <summary>
    /// Only Used to get items. All.
    /// </summary>
    [PreserveEnum] All = 0,

    /// <summary>
    /// ValidatePassword is the only member outside the 20000 automate band whose first
    /// ActionCommStatus argument is true.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(true, false)] ValidatePassword = 1,

    /// <summary>
    /// Login, Logout and Fault, together with TaskStarted, TaskDone and TaskOverridden, are the
    /// only members whose second ActionCommStatus argument is true. Every other member leaves it
    /// false.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, true)] Login = 2,
    [PreserveEnum] [ActionCommStatus(false, true)] Logout = 3,
    [PreserveEnum] [ActionCommStatus(false, true)] Fault = 4,

    #region TASK COMM

    /// <summary>
    /// Task codes fill 100 to 108 with no gap. Within the band the second flag is set for only
    /// three members, so read each member's attribute rather than assuming one per band.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, true)] TaskStarted = 100,
    [PreserveEnum] [ActionCommStatus(false, true)] TaskDone = 101,
    [PreserveEnum] [ActionCommStatus(false, false)] TaskMerged = 102,
    [PreserveEnum] [ActionCommStatus(false, false)] TaskQueued = 103,
    [PreserveEnum] [ActionCommStatus(false, true)] TaskOverridden = 104,
    [PreserveEnum] [ActionCommStatus(false, false)] TaskSkip = 105,
    [PreserveEnum] [ActionCommStatus(false, false)] TaskQueuedStarted = 106,
    [PreserveEnum] [ActionCommStatus(false, false)] TaskFlushed = 107,
    [PreserveEnum] [ActionCommStatus(false, false)] TaskReplaced = 108,

    #endregion

    #region FOLDER COMM

    /// <summary>
    /// Folder and device-placement codes fill 200 to 211 with no gap, and both flags are false
    /// throughout.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] FolderAdd = 200,
    [PreserveEnum] [ActionCommStatus(false, false)] FolderSave = 201,
    [PreserveEnum] [ActionCommStatus(false, false)] FolderDelete = 202,
    [PreserveEnum] [ActionCommStatus(false, false)] RemoveDeviceFromGroup = 203,
    [PreserveEnum] [ActionCommStatus(false, false)] AddDeviceToGroup = 204,
    [PreserveEnum] [ActionCommStatus(false, false)] SaveDevice = 205,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteDevice = 206,
    [PreserveEnum] [ActionCommStatus(false, false)] SendIcopCommand = 207,
    [PreserveEnum] [ActionCommStatus(false, false)] SaveDevicePosition = 208,
    [PreserveEnum] [ActionCommStatus(false, false)] SaveRelation = 209,
    [PreserveEnum] [ActionCommStatus(false, false)] SaveShare = 210,
    [PreserveEnum] [ActionCommStatus(false, false)] ChangeOwnership = 211,

    #endregion

    #region RUN MENU COMM
    /// <summary>
    /// Run-menu codes pair a save with the delete one number higher. Each pair starts on its own
    /// value: 300, 310, 315, 320, 330, 340, 350, 360, and finally the workflow-template pair at 362
    /// and 363.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] SaveTemplate = 300,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteTemplate = 301,

    [PreserveEnum] [ActionCommStatus(false, false)] SavePhasePlan = 310,
    [PreserveEnum] [ActionCommStatus(false, false)] DeletePhasePlan = 311,

    /// <summary>
    /// These two repeat 310 and 311, so SaveTldPhasePlan equals SavePhasePlan and
    /// DeleteTldPhasePlan equals DeletePhasePlan. A stored 310 cannot tell them apart, a switch
    /// cannot list both as separate cases, and converting 310 to text may give either name.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] SaveTldPhasePlan = 310,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteTldPhasePlan = 311,

    [PreserveEnum] [ActionCommStatus(false, false)] SaveSpeedTrailerTriggers = 315,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteSpeedTrailerTriggers = 316,

    [PreserveEnum] [ActionCommStatus(false, false)] SaveSchedule = 320,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteSchedule = 321,

    [PreserveEnum] [ActionCommStatus(false, false)] SaveMessage = 330,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteMessage = 331,

    [PreserveEnum] [ActionCommStatus(false, false)] SaveGraphic = 340,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteGraphic = 341,

    [PreserveEnum] [ActionCommStatus(false, false)] SaveMacro = 350,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteMacro = 351,

    [PreserveEnum] [ActionCommStatus(false, false)] SaveWorkflow = 360,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteWorkflow = 361,

    [PreserveEnum] [ActionCommStatus(false, false)] SaveWorkflowTemplate = 362,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteWorkflowTemplate = 363,


    #endregion

    #region FILE FOLDER COMM

    /// <summary>
    /// File-group codes: 400 to 402 manage the groups themselves, and 403 to 409 each move one kind
    /// of item into a group.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] FileGroupAdd = 400,
    [PreserveEnum] [ActionCommStatus(false, false)] FileGroupUpdate = 401,
    [PreserveEnum] [ActionCommStatus(false, false)] FileGroupDelete = 402,

    [PreserveEnum] [ActionCommStatus(false, false)] MoveMessageToFileGroup = 403,
    [PreserveEnum] [ActionCommStatus(false, false)] MoveGraphicToFileGroup = 404,
    [PreserveEnum] [ActionCommStatus(false, false)] MoveScheduleToFileGroup = 405,
    [PreserveEnum] [ActionCommStatus(false, false)] MoveMacroToFileGroup = 406,
    [PreserveEnum] [ActionCommStatus(false, false)] MovePhasePlanToFileGroup = 407,
    [PreserveEnum] [ActionCommStatus(false, false)] MoveWorkflowToFileGroup = 408,
    [PreserveEnum] [ActionCommStatus(false, false)] MoveWorkflowTemplateToFileGroup = 409,


    #endregion

    #region TRAVEL TIME RULE SET COMM
    /// <summary>
    /// Travel-time rule sets take only 500 and 501.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] SaveTravelTimeRuleSet = 500,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteTravelTimeRuleSet = 501,

    #endregion

    #region REPORT SCHEMA COMM
    /// <summary>
    /// Report schemas are saved and deleted at 600 and 601. Codes 602 and 603 mark the start and
    /// the readiness of report generation, and they are not a save/delete pair.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] SaveReportSchema = 600,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteReportSchema = 601,
    [PreserveEnum] [ActionCommStatus(false, false)] GenerateReportStart = 602,
    [PreserveEnum] [ActionCommStatus(false, false)] GenerateReportReady = 603,


    #endregion

    #region SECURITY COMM

    /// <summary>
    /// Security codes jump to 9000, so no member uses any number from 700 to 8999.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] GetSecurity = 9000,
    [PreserveEnum] [ActionCommStatus(false, false)] SaveSecurity = 9001,
    [PreserveEnum] [ActionCommStatus(false, false)] ResetPassword = 9002,

    #endregion

    #region LOGS COMM
    /// <summary>
    /// Log codes start at 10000. The fetch pair comes first, then the two generate codes at 10002
    /// and 10003.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] GetLogs = 10000,
    [PreserveEnum] [ActionCommStatus(false, false)] GetStepLogs = 10001,

    [PreserveEnum] [ActionCommStatus(false, false)] GenerateDeviceLogs = 10002,
    [PreserveEnum] [ActionCommStatus(false, false)] GenerateExcelDeviceLogs = 10003,
    #endregion

    #region AUTOMATE COMM

    /// <summary>
    /// Every member from 20000 to 20011 sets the first ActionCommStatus flag and clears the second.
    /// They come in pairs, each on an even number followed by the next odd one, such as 20000 with
    /// 20001.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(true, false)] LoadSchedulesStart = 20000,
    [PreserveEnum] [ActionCommStatus(true, false)] LoadSchedulesEnd = 20001,

    [PreserveEnum] [ActionCommStatus(true, false)] RunSchedulesStart = 20002,
    [PreserveEnum] [ActionCommStatus(true, false)] RunSchedulesEnd = 20003,

    [PreserveEnum] [ActionCommStatus(true, false)] RunWorkflowStart = 20004,
    [PreserveEnum] [ActionCommStatus(true, false)] RunWorkflowEnd = 20005,

    [PreserveEnum] [ActionCommStatus(true, false)] CalculateRunTimeStart = 20006,
    [PreserveEnum] [ActionCommStatus(true, false)] CalculateRunTimeEnd = 20007,

    [PreserveEnum] [ActionCommStatus(true, false)] RunMacrosStart = 20008,
    [PreserveEnum] [ActionCommStatus(true, false)] RunMacrosEnd = 20009,

    [PreserveEnum] [ActionCommStatus(true, false)] StartWorkflow = 20010,
    [PreserveEnum] [ActionCommStatus(true, false)] StopWorkflow = 20011,


    /// <summary>
    /// From 21000 onward the automate band goes back to both flags false.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] SaveAutomate = 21000,
    [PreserveEnum] [ActionCommStatus(false, false)] RemoveAutomate = 21001,

    /// <summary>
    /// Message-override codes take 21010 to 21012, leaving 21002 to 21009 unused.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] SaveMessageOverride = 21010,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteMessageOverride = 21011,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteFinishedMessageOverride = 21012,


    #endregion

    #region ALARM COMM

    /// <summary>
    /// The alarm region covers 30000 to 30005, with the task scheduler set apart at 30100.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] SaveLicenses = 30000,
    [PreserveEnum] [ActionCommStatus(false, false)] SaveAlarm = 30001,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteAlarm = 30002,
    [PreserveEnum] [ActionCommStatus(false, false)] SendAlarm = 30003,

    [PreserveEnum] [ActionCommStatus(false, false)] GeoFenceAlarmDetection = 30004,
    [PreserveEnum] [ActionCommStatus(false, false)] SendMail = 30005,

    [PreserveEnum] [ActionCommStatus(false, false)] TaskScheduler = 30100,

    #endregion

    #region MAINTENANCE LOGS COMM

    /// <summary>
    /// Maintenance logs take 40000 and 40001, and locked templates take 50000 alone.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] SaveMaintenanceLogs = 40000,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteMaintenanceLogs = 40001,

    #endregion

    #region LOCKED TEMPLATES COMM

    [PreserveEnum] [ActionCommStatus(false, false)] SetLockedTemplates = 50000,


    #endregion

    #region ATTOMATION COMM

    /// <summary>
    /// Codes 60000 to 60005 cover incidents and user or enterprise changes. The pair for devices
    /// moving in and out sits apart at 61000 and 61001.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] SpottedIncident = 60000,
    [PreserveEnum] [ActionCommStatus(false, false)] LoggedIncident = 60001,

    [PreserveEnum] [ActionCommStatus(false, false)] UserChanged = 60002,
    [PreserveEnum] [ActionCommStatus(false, false)] EnterpriseChanged = 60003,

    [PreserveEnum] [ActionCommStatus(false, false)] NewEnterprise = 60004,
    [PreserveEnum] [ActionCommStatus(false, false)] NewUser = 60005,

    [PreserveEnum] [ActionCommStatus(false, false)] DeviceMovedInSwz = 61000,
    [PreserveEnum] [ActionCommStatus(false, false)] DeviceMovedOutOfSwz = 61001,
    #endregion

    #region HEATMAP COMM

    /// <summary>
    /// Heat map, speed recommendation and video tracking each open a new thousand, at 70000, 71000
    /// and 72000.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] HeatMapGenerate = 70000,
    [PreserveEnum] [ActionCommStatus(false, false)] HeatMapSave = 70001,
    [PreserveEnum] [ActionCommStatus(false, false)] HeatMapSchedule = 70002,

    #endregion HEATMAP COMM

    #region SPEED RECOMMENDATION COMM

    [PreserveEnum] [ActionCommStatus(false, false)] SpeedRecommendation = 71000,

    #endregion SPEED RECOMMENDATION COMM

    #region VIDEO TRACKING COMM

    [PreserveEnum] [ActionCommStatus(false, false)] VideoTrackingUpload = 72000,
    [PreserveEnum] [ActionCommStatus(false, false)] VideoTrackingSearch = 72001,
    [PreserveEnum] [ActionCommStatus(false, false)] VideoTrackingDelete = 72002,

    #endregion VIDEO TRACKING COMM

    #region DISPATCH COMM

    /// <summary>
    /// From 72003 to 72033 several regions share a single band, with gaps at 72012 to 72019 and
    /// 72022 to 72029. A new code here must avoid every number already taken in the whole band, not
    /// just in its own region, or it becomes an alias.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] PushTransaction = 72003,
    [PreserveEnum] [ActionCommStatus(false, false)] PushDebug = 72004,

    #endregion DISPATCH COMM

    #region WZDX COMM

    [PreserveEnum] [ActionCommStatus(false, false)] SaveWzdxActivity = 72005,

    #endregion WZDX COMM

    #region APPLICATION USER COMM

    [PreserveEnum] [ActionCommStatus(false, false)] EditContactInformation = 72006,

    #endregion APPLICATION USER COMM

    #region MODULES COMM

    [PreserveEnum] [ActionCommStatus(false, false)] EditWorkzoneProject = 72007,
    [PreserveEnum] [ActionCommStatus(false, false)] UpdatePusherFirmware = 72008,
    [PreserveEnum] [ActionCommStatus(false, false)] AutoCreatePusher = 72009,
    [PreserveEnum] [ActionCommStatus(false, false)] AutoCreateBatchInfo = 72010,

    [PreserveEnum] [ActionCommStatus(false, false)] NavtechPluginManagement = 72011,

    /// <summary>
    /// WorkzoneDirectionComputation sits at 72020, just after the gap that follows 72011.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] WorkzoneDirectionComputation = 72020,

    #endregion MODULES COMM

    #region INPUT EXECUTOR COMM

    [PreserveEnum] [ActionCommStatus(false, false)] InputExecutorTransaction = 72021,

    #endregion INPUT EXECUTOR COMM

    #region WORKZONE COMM

    /// <summary>
    /// Workzone creation, deletion and update take 72030 to 72032. Waze follows at 72033, the
    /// highest number in the shared band.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] AutomaticWorkzoneCreation = 72030,
    [PreserveEnum] [ActionCommStatus(false, false)] AutomaticWorkzoneDeletion = 72031,
    [PreserveEnum] [ActionCommStatus(false, false)] AutomaticWorkzoneUpdate = 72032,

    #endregion WORKZONE COMM

    #region WAZE

    [PreserveEnum] [ActionCommStatus(false, false)] SaveWazeMessageBank = 72033,

    #endregion WAZE

    #region MAILING LIST

    /// <summary>
    /// Mailing-list codes start a new band at 80000, and internal consignment state follows at
    /// 80100 and 80101.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] SaveMailingList = 80000,
    [PreserveEnum] [ActionCommStatus(false, false)] DeleteMailingList = 80001,

    #endregion MAILING LIST

    #region Internal State
    [PreserveEnum] [ActionCommStatus(false, false)] DeconsignDevice = 80100,
    /// <summary>
    /// ConsignDevice is the last member and has no trailing comma, so appending a member means
    /// adding a comma here first.
    /// </summary>
    [PreserveEnum] [ActionCommStatus(false, false)] ConsignDevice = 80101
    #endregion
}
