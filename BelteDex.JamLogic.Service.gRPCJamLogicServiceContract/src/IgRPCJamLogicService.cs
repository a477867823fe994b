/*
 * Declares a code-first gRPC contract for protobuf-net.Grpc: each method becomes one call named
 * after the method, its request class is the single message sent and its Task or ValueTask result
 * is the reply. Methods that take only a CallContext send an empty message, and methods returning
 * plain Task reply with no data, so success shows only as the call completing; failures surface as
 * an RpcException. SubscribeToCallback returns IAsyncEnumerable, which makes it a server stream
 * the client reads until it stops enumerating or the context is cancelled. CallContext carries
 * headers, deadline and cancellation, and its default lets callers omit it.
 */
using ProtoBuf.Grpc.Configuration;
using System.Collections.Generic;
using System.Threading.Tasks;
using BelteDex.JamLogic.Model;
using ProtoBuf.Grpc;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    /// <summary>
    /// This attribute lets protobuf-net.Grpc bind the interface on the server and build a client
    /// proxy from it; with no name given, the service route comes from the namespace and type name,
    /// so renaming either changes the route both sides must share.
    /// </summary>
    [Service]
    public interface IgRPCJamLogicService
    {
        //Subscribe
        IAsyncEnumerable<Callback> SubscribeToCallback(CallContext context = default);

        //Login
        Task<LoginResult> Login(LoginRequest request, CallContext context = default);

        //TASKS
        Task<CancelTaskResult> CancelTask(CancelTaskRequest request, CallContext context = default);

        //CONTAINERS
        Task<GetContainersResult> GetContainers(GetContainersRequest request, CallContext context = default);
        Task<GetContainersIdsByLabelsResult> GetContainersIdsByLabels(
            GetContainersIdsByLabelsRequest request, CallContext context = default);
        /// <summary>
        /// Takes no request, so any scoping of which containers count as roots cannot come from the
        /// message and must come from the call context or server-side state.
        /// </summary>
        Task<GetRootContainersResult> GetRootContainers(CallContext context = default);
        Task<GetContainersByTypeEnterpriseWideResult> GetContainersByTypeEnterpriseWide(
            GetContainersByTypeEnterpriseWideRequest request,
            CallContext context = default);
        Task<GetContainersChildOfByTypeEnterpriseWideResult> GetContainersChildOfByTypeEnterpriseWide(
            GetContainersChildOfByTypeEnterpriseWideRequest request, CallContext context = default);

        /// <summary>
        /// SaveContainer replies with a result message, while the save, delete and change calls
        /// that follow return plain Task and carry no reply data.
        /// </summary>
        Task<SaveContainerResult> SaveContainer(SaveContainerRequest request, CallContext context = default);
        Task SaveOverride(SaveOverrideRequest request, CallContext context = default);
        Task DeleteContainer(DeleteContainerRequest request, CallContext context = default);
        Task SaveRelation(SaveRelationRequest request, CallContext context = default);
        Task SaveShares(SaveSharesRequest request, CallContext context = default);
        Task<SaveLibraryResult> SaveLibrary(SaveLibraryRequest request, CallContext context = default);
        Task ChangeOwnership(ChangeOwnershipRequest request, CallContext context = default);
        Task ChangeSelectedEnterprise(ChangeSelectedEnterpriseRequest request, CallContext context = default);
        Task<GetVersionResult> GetVersion(GetVersionRequest request, CallContext context = default);
        Task<GetLabelsResult> GetLabels(CallContext context = default);
        Task SaveLabels(SaveLabelsRequest request, CallContext context = default);
        Task SetLabels(SetLabelsRequest request, CallContext context = default);

        //COMMANDS
        Task LaunchTask(LaunchTaskRequest request, CallContext context = default);
        Task<GetActionLogsResult> GetActionLogs(GetActionLogsRequest request, CallContext context = default);
        /// <summary>
        /// Takes no request, so the user whose enterprises are listed is not named in the message.
        /// </summary>
        Task<GetAllEnterprisesForUserResult> GetAllEnterprisesForUser(CallContext context = default);
        Task<GetPermissionsResult> GetPermissions(GetPermissionsRequest request, CallContext context = default);

        //CONTAINERS FOR MAP
        Task<GetContainersForMapResult> GetContainersForMap(CallContext context = default);

        //CONTAINERS - DELETED
        Task<GetDeletedContainerResult> GetDeletedContainer(
            GetDeletedContainerRequest request,
            CallContext context = default);

        //LIBRARY
        Task<GetLibraryByDimensionsResult> GetLibraryByDimensions(
            GetLibraryByDimensionsRequest request, CallContext context = default);
        Task<GetLibraryByMultipleDimensionsResult> GetLibraryByMultipleDimensions(GetLibraryByMultipleDimensionsRequest request, CallContext context = default);
        Task<GetLibraryByTypeResult> GetLibraryByType(
            GetLibraryByTypeRequest request, CallContext context = default);
        Task<GetAllLibraryResult> GetAllLibrary(
            GetAllLibraryRequest request, CallContext context = default);

        //MAILING LIST
        Task<GetMailingListsResult> GetMailingLists(CallContext context = default);
        Task SaveMailingLists(SaveMailingListsRequest request, CallContext context = default);

        //DEVICE
        Task<GetContainersByTypeResult> GetContainersByType(GetContainersByTypeRequest request, CallContext context = default);
        /// <summary>
        /// Shares both its request and its result type with GetContainersByType, so the two replies
        /// cannot be told apart by type; only the method name picks which server handler runs.
        /// </summary>
        Task<GetContainersByTypeResult> GetContainersByTypeLight(GetContainersByTypeRequest request, CallContext context = default);
        Task<GetDevicesBySerialNumberResult> GetDevicesBySerialNumber(GetDevicesBySerialNumberRequest request, CallContext context = default);
        Task<GetDevicesWithSameCommSettingResult> GetDevicesWithSameCommSetting(GetDevicesWithSameCommSettingRequest request, CallContext context = default);

        //SEARCH
        Task<SearchResult> Search(
            SearchRequest request, CallContext context = default);
        /// <summary>
        /// Unlike every other call here, it has no CallContext parameter, so callers cannot pass
        /// headers, a deadline or a cancellation token to it through this interface.
        /// </summary>
        Task<AdvancedSearchResult> AdvancedSearch(
            AdvancedSearchRequest request);

        //LICENSES
        Task<GetLicensesResult> GetLicenses(CallContext context = default);
        Task SaveLicenses(SaveLicensesRequest request, CallContext context = default);

        //TEMPLATES
        Task<GetTemplatesResult> GetTemplates(CallContext context = default);

        //WORKFLOW
        Task ActivateWorkflow(ActivateWorkflowRequest request, CallContext context = default);

        //SCHEDULED DEVICE TASK
        Task<GetScheduledDeviceTaskResultsByIdsResult> GetScheduledDeviceTaskResultsByIds(
            GetScheduledDeviceTaskResultsByIdsRequest request,
            CallContext context = default);
        Task SendScheduledDeviceTasks(SendScheduledDeviceTasksRequest request, CallContext context = default);

        //FIRMWARE TMG
        Task<GetAvailableTmgFirmwaresResult> GetAvailableTmgFirmwares(CallContext context = default);

        //WAITING_SERVER_INPUT
        Task<GetAllWaitingServerInputTypesResult> GetAllWaitingServerInputTypes(
            CallContext context = default);
        Task<GetUnusedWaitingServerInputResult> GetUnusedWaitingServerInput(GetUnusedWaitingServerInputRequest request, CallContext context = default);
        Task SendWelcomeMessage(SendWelcomeMessageRequest request, CallContext context = default);

        //SECURITY    
        Task<GetSecurityResult> GetSecurity(CallContext context = default);
        Task<ResetPasswordResult> ResetPassword(ResetPasswordRequest request, CallContext context = default);
        Task SaveSecurity(SaveSecurityRequest request, CallContext context = default);

        //USER
        Task<GetUserResult> GetUser(GetUserRequest request, CallContext context = default);
        /// <summary>
        /// Returns the same GetUserResult as GetUser but takes no request, so the user it describes
        /// is not identified in the message.
        /// </summary>
        Task<GetUserResult> GetCurrentUser(CallContext context = default);
        Task<GetUsersForOrganizationResult> GetUsersForOrganization(GetUsersForOrganizationRequest request, CallContext context = default);
        Task<ChangePasswordResult> ChangePassword(ChangePasswordRequest request, CallContext context = default);

        //REPORTING
        Task<GetHarAudioFilesResult> GetHarAudioFiles(
            CallContext context = default);
        /// <summary>
        /// Maintenance logs have get, save and delete calls; get and save reply with result types,
        /// while delete returns plain Task.
        /// </summary>
        Task<GetMaintenanceLogsResult> GetMaintenanceLogs(
            GetMaintenanceLogsRequest request, CallContext context = default);
        Task<SaveMaintenanceLogsResult> SaveMaintenanceLogs(
            SaveMaintenanceLogsRequest request, CallContext context = default);
        Task DeleteMaintenanceLogs(
            DeleteMaintenanceLogsRequest request, CallContext context = default);
        Task<GetLockedTemplatesResult> GetLockedTemplates(
            CallContext context = default);
        Task<GetWazeCustomMessagesResult> GetWazeCustomMessages(CallContext context = default);
        /// <summary>
        /// Replies with GetWazeCustomMessagesResult, the same type GetWazeCustomMessages returns,
        /// so a save hands back the messages list rather than a separate save result.
        /// </summary>
        Task<GetWazeCustomMessagesResult> SaveWazeCustomMessage(SaveWazeCustomMessageRequest request, CallContext context = default);
        Task SetLockedTemplates(SetLockedTemplatesRequest request,
            CallContext context = default);

        //LOGGING
        Task<GetAvailableLogsResult> GetAvailableLogs(GetAvailableLogsRequest request, CallContext context = default);
        /// <summary>
        /// Each logging call has its own request and result types, so changing one of these
        /// messages does not alter the others on the wire.
        /// </summary>
        Task<GetLogResult> GetLog(GetLogRequest request, CallContext context = default);
        Task<GetLogWithSubTypeResult> GetLogWithSubType(GetLogWithSubTypeRequest request, CallContext context = default);
        Task<GetLogsResult> GetLogs(GetLogsRequest request, CallContext context = default);
        Task<GetPreviousLogsResult> GetPreviousLogs(GetPreviousLogsRequest request,CallContext context = default);
        Task<GetMultipleLogsResult> GetMultipleLogs(GetMultipleLogsRequest request, CallContext context = default);

        //REPORTING
        Task GenerateReport(
            GenerateReportRequest request, CallContext context = default);
        /// <summary>
        /// Like GenerateReport above, returns plain Task, so no report content comes back in the
        /// reply.
        /// </summary>
        Task GenerateWorkzoneHistoryReport(GenerateWorkzoneHistoryReportRequest request, CallContext context = default);

        //Progarm Schedule
        Task<InsertProgramScheduleResult> InsertProgramSchedule(
            InsertProgramScheduleRequest request, CallContext context = default);
        /// <summary>
        /// Both remove calls return their own result types, unlike
        /// PublishProgramScheduledForEnterprise below, which returns plain Task.
        /// </summary>
        Task<RemoveProgramScheduleResult> RemoveProgramSchedule(RemoveProgramScheduleRequest request, CallContext context = default);
        Task<RemoveProgramScheduleForDeviceResult> RemoveProgramScheduleForDevice(RemoveProgramScheduleForDeviceRequest request, CallContext context = default);
        Task PublishProgramScheduledForEnterprise(
            PublishProgramScheduledForEnterpriseRequest request, CallContext context = default);

        //Change Language
        Task ChangeSelectedLanguage(
            ChangeSelectedLanguageRequest request, CallContext context = default);

        //SWZ
        Task<GetAvailableSwzTemplatesResult> GetAvailableSwzTemplates(
            CallContext context = default);

        //Logic Sheets
        Task SaveLogicSheetsList(
            SaveLogicSheetsListRequest request, CallContext context = default);
        Task DeleteLogicSheetsList(
            DeleteLogicSheetsListRequest request, CallContext context = default);
        Task<GetLogicSheetsListsResult> GetLogicSheetsLists(
            CallContext context = default);

        //PUSH DEVICE
        Task RebootPushDevice(RebootPushDeviceRequest request, CallContext context = default);
        /// <summary>
        /// Like RebootPushDevice above, this and the next two push-device calls return plain Task
        /// and carry no reply data.
        /// </summary>
        Task SynchronizePushDevice(SynchronizePushDeviceRequest request, CallContext context = default);
        Task UpdatePusherFirmware(UpdatePusherFirmwareRequest request, CallContext context = default);
        Task ResetGeofence(ResetGeofenceRequest request, CallContext context = default);

        //Feed
        Task<GetFeedXmlForEnterpriseResult> GetFeedXmlForEnterprise(
            GetFeedXmlForEnterpriseRequest request, CallContext context = default);
        Task<GetAllFeedXmlResult> GetAllFeedXml(CallContext context = default);
        Task SaveFeedList(SaveFeedListRequest request, CallContext context = default);

        //LT400
        Task RegisterSerialNumber(RegisterSerialNumberRequest request, CallContext context = default);
        /// <summary>
        /// Pairs with RegisterSerialNumber above; each takes its own request type and returns no
        /// data.
        /// </summary>
        Task UnRegisterSerialNumber(UnRegisterSerialNumberRequest request, CallContext context = default);

        //Cameras
        Task<GetCameraImageResult> GetCameraImage(GetCameraImageRequest request, CallContext context = default);
        /// <summary>
        /// Despite its name it returns plain Task and takes no request, so unlike
        /// SubscribeToCallback it is a single unary call that yields no stream of items.
        /// </summary>
        Task SubscribeToDebugTaskDetails(
            CallContext context = default);

        //VMS
        Task SaveContactInformation(SaveContactInformationRequest request, CallContext context = default);

        Task<GetContactInformationResult> GetContactInformation(
            GetContactInformationRequest request, CallContext context = default);
        Task SaveWorkzoneProject(SaveWorkzoneProjectRequest request, CallContext context = default);
        Task<GetWorkzoneProjectResult> GetWorkzoneProject(GetWorkzoneProjectRequest request,
            CallContext context = default);
        Task<GetUkNtisLinkResult> GetUkNtisLinks(GetUkNtisLinkRequest request, CallContext context = default);
        Task SaveWzdxActivity(SaveWzdxActivityRequest request, CallContext context = default);
        Task<GetSwzDesignResult> GetSwzDesign(CallContext context = default);
        Task SaveSwzDesign(SaveSwzDesignRequest request, CallContext context = default);
        Task UpdateSwzDesign(UpdateSwzDesignRequest request, CallContext context = default);
        Task UpdateEnterpriseOptions(UpdateEnterpriseOptionsRequest request, CallContext context = default);
        /// <summary>
        /// Its request has only a nullable From, so the call can be made with no start time at all.
        /// </summary>
        Task AutoCreationDeviceBatchToClientsOrg(AutoCreationDeviceBatchToClientsOrgRequest request, CallContext context = default);
        /// <summary>
        /// One request carries a single Interval together with a list of device ids, so all listed
        /// devices are sent the same interval.
        /// </summary>
        Task SetLogInterval(SetLogIntervalRequest request, CallContext context = default);
        Task<GetBelteDexYardRepoIdResult> GetBelteDexYardRepoId(CallContext context = default);
        /// <summary>
        /// This and ToggleDeviceDeactivated take the same ToggleDeviceOffRequest holding only a
        /// DeviceId; the method name alone decides which action the server takes.
        /// </summary>
        Task ToggleDeviceOff(ToggleDeviceOffRequest request, CallContext context = default);
        Task ToggleDeviceDeactivated(ToggleDeviceOffRequest request, CallContext context = default);
        Task ClearStatus(ClearStatusRequest request, CallContext context = default);
        Task<GetComponentsResult> GetComponents(GetComponentsRequest request, CallContext context = default);
        /// <summary>
        /// Returns a ValueTask of GridShared's ItemsDTO directly instead of a Result wrapper, so
        /// that grid type is itself the wire message and must be serializable by protobuf-net.
        /// </summary>
        ValueTask<GridShared.Utility.ItemsDTO<BelteDex.JamLogic.Model.ComponentQuery>> GetComponentsGridBlazor(GetComponentsGridBlazorRequest request, CallContext context = default);
        Task<GetVersionsOfComponentResult> GetVersionsOfComponent(GetVersionsOfComponentRequest request, CallContext context = default);
        /// <summary>
        /// Returns plain Task; the ActionType and Details in the request are the whole entry sent.
        /// </summary>
        Task WriteActionLog(WriteActionLogRequest request, CallContext context = default);
        Task<GetOrganizationAlarmsResult> GetOrganizationAlarms(CallContext context = default);
        /// <summary>
        /// Takes the same AlarmSetting list shape that GetOrganizationAlarms returns, so a client
        /// can send back what it read.
        /// </summary>
        Task SaveOrganizationAlarms(SaveOrganizationAlarmsRequest request, CallContext context = default);
        /// <summary>
        /// Takes no request, so nothing in the message narrows which regions are returned.
        /// </summary>
        Task<GetRegionsResult> GetRegions(CallContext context = default);
    }
}
