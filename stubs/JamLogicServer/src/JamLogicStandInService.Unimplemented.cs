// Part of the plain stand-in for the JamLogic server (see Program.cs): the operations no client
// code calls. Each answers Unimplemented.
using Grpc.Core;
using ProtoBuf.Grpc;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Service.gRPCJamLogicServiceContract;

namespace JamLogicServer
{
    public partial class JamLogicStandInService
    {
        private static RpcException Unimplemented() =>
            new RpcException(new Status(StatusCode.Unimplemented, "Not served by the stand-in JamLogic server"));

        public Task<CancelTaskResult> CancelTask(CancelTaskRequest request, CallContext context) => throw Unimplemented();
        public Task<GetContainersIdsByLabelsResult> GetContainersIdsByLabels(GetContainersIdsByLabelsRequest request, CallContext context) => throw Unimplemented();
        public Task<GetContainersByTypeEnterpriseWideResult> GetContainersByTypeEnterpriseWide(GetContainersByTypeEnterpriseWideRequest request, CallContext context) => throw Unimplemented();
        public Task<GetContainersChildOfByTypeEnterpriseWideResult> GetContainersChildOfByTypeEnterpriseWide(GetContainersChildOfByTypeEnterpriseWideRequest request, CallContext context) => throw Unimplemented();
        public Task SaveOverride(SaveOverrideRequest request, CallContext context) => throw Unimplemented();
        public Task SaveRelation(SaveRelationRequest request, CallContext context) => throw Unimplemented();
        public Task<SaveLibraryResult> SaveLibrary(SaveLibraryRequest request, CallContext context) => throw Unimplemented();
        public Task ChangeOwnership(ChangeOwnershipRequest request, CallContext context) => throw Unimplemented();
        public Task SaveLabels(SaveLabelsRequest request, CallContext context) => throw Unimplemented();
        public Task SetLabels(SetLabelsRequest request, CallContext context) => throw Unimplemented();
        public Task<GetActionLogsResult> GetActionLogs(GetActionLogsRequest request, CallContext context) => throw Unimplemented();
        public Task<GetContainersForMapResult> GetContainersForMap(CallContext context) => throw Unimplemented();
        public Task<GetDeletedContainerResult> GetDeletedContainer(GetDeletedContainerRequest request, CallContext context) => throw Unimplemented();
        public Task<GetLibraryByDimensionsResult> GetLibraryByDimensions(GetLibraryByDimensionsRequest request, CallContext context) => throw Unimplemented();
        public Task<GetLibraryByMultipleDimensionsResult> GetLibraryByMultipleDimensions(GetLibraryByMultipleDimensionsRequest request, CallContext context) => throw Unimplemented();
        public Task<GetLibraryByTypeResult> GetLibraryByType(GetLibraryByTypeRequest request, CallContext context) => throw Unimplemented();
        public Task<GetAllLibraryResult> GetAllLibrary(GetAllLibraryRequest request, CallContext context) => throw Unimplemented();
        public Task<GetContainersByTypeResult> GetContainersByType(GetContainersByTypeRequest request, CallContext context) => throw Unimplemented();
        public Task<GetContainersByTypeResult> GetContainersByTypeLight(GetContainersByTypeRequest request, CallContext context) => throw Unimplemented();
        public Task<GetDevicesBySerialNumberResult> GetDevicesBySerialNumber(GetDevicesBySerialNumberRequest request, CallContext context) => throw Unimplemented();
        public Task<GetDevicesWithSameCommSettingResult> GetDevicesWithSameCommSetting(GetDevicesWithSameCommSettingRequest request, CallContext context) => throw Unimplemented();
        public Task<SearchResult> Search(SearchRequest request, CallContext context) => throw Unimplemented();
        public Task<AdvancedSearchResult> AdvancedSearch(AdvancedSearchRequest request) => throw Unimplemented();
        public Task<GetLicensesResult> GetLicenses(CallContext context) => throw Unimplemented();
        public Task SaveLicenses(SaveLicensesRequest request, CallContext context) => throw Unimplemented();
        public Task<GetTemplatesResult> GetTemplates(CallContext context) => throw Unimplemented();
        public Task ActivateWorkflow(ActivateWorkflowRequest request, CallContext context) => throw Unimplemented();
        public Task<GetScheduledDeviceTaskResultsByIdsResult> GetScheduledDeviceTaskResultsByIds(GetScheduledDeviceTaskResultsByIdsRequest request, CallContext context) => throw Unimplemented();
        public Task SendScheduledDeviceTasks(SendScheduledDeviceTasksRequest request, CallContext context) => throw Unimplemented();
        public Task<GetAvailableTmgFirmwaresResult> GetAvailableTmgFirmwares(CallContext context) => throw Unimplemented();
        public Task<GetAllWaitingServerInputTypesResult> GetAllWaitingServerInputTypes(CallContext context) => throw Unimplemented();
        public Task<GetUnusedWaitingServerInputResult> GetUnusedWaitingServerInput(GetUnusedWaitingServerInputRequest request, CallContext context) => throw Unimplemented();
        public Task<GetUserResult> GetCurrentUser(CallContext context) => throw Unimplemented();
        public Task DeleteMaintenanceLogs(DeleteMaintenanceLogsRequest request, CallContext context) => throw Unimplemented();
        public Task<GetLockedTemplatesResult> GetLockedTemplates(CallContext context) => throw Unimplemented();
        public Task SetLockedTemplates(SetLockedTemplatesRequest request, CallContext context) => throw Unimplemented();
        public Task<GetAvailableLogsResult> GetAvailableLogs(GetAvailableLogsRequest request, CallContext context) => throw Unimplemented();
        public Task<GetLogWithSubTypeResult> GetLogWithSubType(GetLogWithSubTypeRequest request, CallContext context) => throw Unimplemented();
        public Task<GetMultipleLogsResult> GetMultipleLogs(GetMultipleLogsRequest request, CallContext context) => throw Unimplemented();
        public Task GenerateReport(GenerateReportRequest request, CallContext context) => throw Unimplemented();
        public Task GenerateWorkzoneHistoryReport(GenerateWorkzoneHistoryReportRequest request, CallContext context) => throw Unimplemented();
        public Task<InsertProgramScheduleResult> InsertProgramSchedule(InsertProgramScheduleRequest request, CallContext context) => throw Unimplemented();
        public Task<RemoveProgramScheduleResult> RemoveProgramSchedule(RemoveProgramScheduleRequest request, CallContext context) => throw Unimplemented();
        public Task<RemoveProgramScheduleForDeviceResult> RemoveProgramScheduleForDevice(RemoveProgramScheduleForDeviceRequest request, CallContext context) => throw Unimplemented();
        public Task PublishProgramScheduledForEnterprise(PublishProgramScheduledForEnterpriseRequest request, CallContext context) => throw Unimplemented();
        public Task ChangeSelectedLanguage(ChangeSelectedLanguageRequest request, CallContext context) => throw Unimplemented();
        public Task<GetAvailableSwzTemplatesResult> GetAvailableSwzTemplates(CallContext context) => throw Unimplemented();
        public Task SaveLogicSheetsList(SaveLogicSheetsListRequest request, CallContext context) => throw Unimplemented();
        public Task DeleteLogicSheetsList(DeleteLogicSheetsListRequest request, CallContext context) => throw Unimplemented();
        public Task<GetLogicSheetsListsResult> GetLogicSheetsLists(CallContext context) => throw Unimplemented();
        public Task RebootPushDevice(RebootPushDeviceRequest request, CallContext context) => throw Unimplemented();
        public Task SynchronizePushDevice(SynchronizePushDeviceRequest request, CallContext context) => throw Unimplemented();
        public Task ResetGeofence(ResetGeofenceRequest request, CallContext context) => throw Unimplemented();
        public Task<GetFeedXmlForEnterpriseResult> GetFeedXmlForEnterprise(GetFeedXmlForEnterpriseRequest request, CallContext context) => throw Unimplemented();
        public Task<GetAllFeedXmlResult> GetAllFeedXml(CallContext context) => throw Unimplemented();
        public Task SaveFeedList(SaveFeedListRequest request, CallContext context) => throw Unimplemented();
        public Task RegisterSerialNumber(RegisterSerialNumberRequest request, CallContext context) => throw Unimplemented();
        public Task UnRegisterSerialNumber(UnRegisterSerialNumberRequest request, CallContext context) => throw Unimplemented();
        public Task<GetCameraImageResult> GetCameraImage(GetCameraImageRequest request, CallContext context) => throw Unimplemented();
        public Task SubscribeToDebugTaskDetails(CallContext context) => throw Unimplemented();
        public Task SaveContactInformation(SaveContactInformationRequest request, CallContext context) => throw Unimplemented();
        public Task<GetContactInformationResult> GetContactInformation(GetContactInformationRequest request, CallContext context) => throw Unimplemented();
        public Task SaveWorkzoneProject(SaveWorkzoneProjectRequest request, CallContext context) => throw Unimplemented();
        public Task<GetWorkzoneProjectResult> GetWorkzoneProject(GetWorkzoneProjectRequest request, CallContext context) => throw Unimplemented();
        public Task<GetUkNtisLinkResult> GetUkNtisLinks(GetUkNtisLinkRequest request, CallContext context) => throw Unimplemented();
        public Task SaveWzdxActivity(SaveWzdxActivityRequest request, CallContext context) => throw Unimplemented();
        public Task<GetSwzDesignResult> GetSwzDesign(CallContext context) => throw Unimplemented();
        public Task SaveSwzDesign(SaveSwzDesignRequest request, CallContext context) => throw Unimplemented();
        public Task UpdateSwzDesign(UpdateSwzDesignRequest request, CallContext context) => throw Unimplemented();
        public Task UpdateEnterpriseOptions(UpdateEnterpriseOptionsRequest request, CallContext context) => throw Unimplemented();
        public Task AutoCreationDeviceBatchToClientsOrg(AutoCreationDeviceBatchToClientsOrgRequest request, CallContext context) => throw Unimplemented();
        public Task<GetBelteDexYardRepoIdResult> GetBelteDexYardRepoId(CallContext context) => throw Unimplemented();
        public Task ToggleDeviceOff(ToggleDeviceOffRequest request, CallContext context) => throw Unimplemented();
        public Task ToggleDeviceDeactivated(ToggleDeviceOffRequest request, CallContext context) => throw Unimplemented();
        public Task ClearStatus(ClearStatusRequest request, CallContext context) => throw Unimplemented();
        public Task<GetComponentsResult> GetComponents(GetComponentsRequest request, CallContext context) => throw Unimplemented();
        public ValueTask<GridShared.Utility.ItemsDTO<BelteDex.JamLogic.Model.ComponentQuery>> GetComponentsGridBlazor(GetComponentsGridBlazorRequest request, CallContext context) => throw Unimplemented();
        public Task<GetVersionsOfComponentResult> GetVersionsOfComponent(GetVersionsOfComponentRequest request, CallContext context) => throw Unimplemented();
        public Task WriteActionLog(WriteActionLogRequest request, CallContext context) => throw Unimplemented();
        public Task<GetRegionsResult> GetRegions(CallContext context) => throw Unimplemented();
    }
}
