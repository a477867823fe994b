using DynamicData;
using DynamicData.Kernel;
using Grpc.Core;
using Grpc.Core.Interceptors;
using Grpc.Net.Client;
using Grpc.Net.Client.Web;
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Interfaces;
using BelteDex.JamLogic.Model.Security;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TaskResults;
using BelteDex.JamLogic.Service.gRPCJamLogicServiceContract;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.gRPCJamLogicClient
{
    /// <summary>
    /// The client of the JamLogic server: one channel with gRPCClientInterceptor joined in, a
    /// wrapper per operation the application calls, and the session state (containers,
    /// enterprises, labels, permissions, task feedback) kept up to date from the callback stream.
    /// </summary>
    public class gRPCJamLogic : IDisposable
    {
        private readonly IScheduler _scheduler;
        private readonly IPlatformSpecific _platformSpecific;
        private GrpcChannel _channel;
        private IgRPCJamLogicService _service;
        private CancellationTokenSource _callbackCancellation;

        private readonly SourceCache<ContainerBase, int> _containers = new(t => t.Id);
        private readonly SourceCache<Enterprise, int> _enterprises = new(t => t.Id);
        private readonly SourceCache<Label, int> _labels = new(t => t.Id);
        private readonly SourceCache<TaskFeedback, int> _taskFeedbacks = new(t => t.TaskId);
        private readonly Subject<TaskFeedback> _taskFeedback = new();
        private readonly Subject<TaskResult> _taskResult = new();
        private readonly Subject<Callback> _containerChangedFull = new();
        private readonly Subject<Exception> _faults = new();

        public gRPCJamLogic(IScheduler scheduler, IPlatformSpecific platformSpecific)
        {
            _scheduler = scheduler;
            _platformSpecific = platformSpecific;
        }

        /// <summary>
        /// Sent with every call by the interceptor; holds the session token once logged in.
        /// </summary>
        public Metadata Headers { get; private set; } = new Metadata();

        /// <summary>
        /// The server URL given to CreateClient.
        /// </summary>
        public string ServerName { get; private set; }

        public IObservableCache<ContainerBase, int> Containers => _containers;
        public IObservableCache<Enterprise, int> Enterprises => _enterprises;
        public IObservableCache<Label, int> Labels => _labels;
        public ISourceCache<TaskFeedback, int> TaskFeedbacks => _taskFeedbacks;
        public IObservable<TaskFeedback> TaskFeedback => _taskFeedback;
        public IObservable<TaskResult> TaskResult => _taskResult;
        public IObservable<Callback> ContainerChangedFull => _containerChangedFull;

        /// <summary>
        /// Connection and authentication failures reported by the interceptor or the callback
        /// stream; null when the server looked like it was restarting.
        /// </summary>
        public IObservable<Exception> Faults => _faults;

        public Enterprise SelectedEnterprise { get; private set; }
        public ClientPermissions ClientPermissions { get; private set; } = new ClientPermissions(Enumerable.Empty<Permission>());

        /// <summary>
        /// The selected enterprise's time zone; null means the machine's own zone.
        /// </summary>
        public TimeZoneInfo TimeZoneInfo { get; private set; }

        public void CreateClient(string url, bool useGrpcWeb, bool triggerFault = true)
        {
            ServerName = url;
            var options = new GrpcChannelOptions();
            if (useGrpcWeb)
            {
                options.HttpHandler = new GrpcWebHandler(GrpcWebMode.GrpcWeb,
                    _platformSpecific?.GetCustomGrpcWebHandler() ?? new HttpClientHandler());
            }

            _channel = GrpcChannel.ForAddress(url, options);
            _service = _channel.Intercept(new gRPCClientInterceptor(this, triggerFault)).CreateGrpcService<IgRPCJamLogicService>();
        }

        public void TriggerFault(Exception exception)
        {
            _faults.OnNext(exception);
        }

        /// <summary>
        /// Opens the session: token for the headers, permissions, enterprises (the selected one
        /// gives the time zone), labels, the containers (the root ones, then the folders' children
        /// down the tree), then the callback stream; it completes once that stream is open.
        /// </summary>
        public async Task Login(string userName, string password)
        {
            var login = await _service.Login(new LoginRequest { UserName = userName, Password = password });
            Headers = new Metadata { { "authorization", $"Bearer {login.Token}" } };

            var permissions = await _service.GetPermissions(new GetPermissionsRequest());
            ClientPermissions = new ClientPermissions(permissions.Result);

            var enterprises = (await _service.GetAllEnterprisesForUser()).Result.ToList();
            _enterprises.Edit(t =>
            {
                t.Clear();
                t.AddOrUpdate(enterprises);
            });
            SelectedEnterprise = enterprises.FirstOrDefault(t => t.Name == login.SelectedOrganization) ?? enterprises.FirstOrDefault();
            TimeZoneInfo = string.IsNullOrEmpty(SelectedEnterprise?.TimeZone) ? null : TimeZoneInfo.FindSystemTimeZoneById(SelectedEnterprise.TimeZone);

            var labels = (await _service.GetLabels()).Result;
            _labels.Edit(t =>
            {
                t.Clear();
                t.AddOrUpdate(labels);
            });

            var containers = (await _service.GetRootContainers()).Result.ToList();
            _containers.Edit(t =>
            {
                t.Clear();
                t.AddOrUpdate(containers);
            });
            while (containers.OfType<Folder>().Any())
            {
                var ids = containers.OfType<Folder>().SelectMany(t => t.Childs).Select(t => t.Item2).ToList();
                containers = (await _service.GetContainers(new GetContainersRequest { Ids = ids })).Result.ToList();
                _containers.AddOrUpdate(containers);
            }

            await SubscribeToCallback();
        }

        /// <summary>
        /// Opens the callback stream; completes when the server's response headers arrive, which
        /// it sends once the subscription is open, so no callback sent after is missed.
        /// </summary>
        private Task SubscribeToCallback()
        {
            _callbackCancellation?.Cancel();
            _callbackCancellation = new CancellationTokenSource();
            var token = _callbackCancellation.Token;
            var context = new CallContext(new CallOptions(cancellationToken: token), CallContextFlags.CaptureMetadata);
            // The first MoveNextAsync starts the call; only then are its headers captured.
            var callbacks = _service.SubscribeToCallback(context).GetAsyncEnumerator(token);
            var next = callbacks.MoveNextAsync();
            _ = Task.Run(async () =>
            {
                try
                {
                    for (; await next; next = callbacks.MoveNextAsync())
                    {
                        var callback = callbacks.Current;
                        _scheduler.Schedule(() => OnCallback(callback));
                    }
                }
                catch (RpcException ex)
                {
                    // The interceptor does not watch streams, so a dropped stream is reported here.
                    if (!token.IsCancellationRequested)
                        TriggerFault(ex);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    await callbacks.DisposeAsync();
                }
            });
            return context.ResponseHeadersAsync().AsTask();
        }

        private void OnCallback(Callback callback)
        {
            if (callback.TaskFeedback != null)
            {
                _taskFeedbacks.AddOrUpdate(callback.TaskFeedback);
                _taskFeedback.OnNext(callback.TaskFeedback);
            }

            if (callback.TaskResult != null)
                _taskResult.OnNext(callback.TaskResult);

            if (callback.Container != null)
            {
                _containers.AddOrUpdate(callback.Container);
                _containerChangedFull.OnNext(callback);
            }
        }

        /// <summary>
        /// Server times travel without their kind; they are UTC.
        /// </summary>
        public DateTime ToLocalTime(DateTime utcTime)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utcTime, DateTimeKind.Utc), TimeZoneInfo ?? TimeZoneInfo.Local);
        }

        public DateTime ToUtcTime(DateTime localTime)
        {
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(localTime, DateTimeKind.Unspecified), TimeZoneInfo ?? TimeZoneInfo.Local);
        }

        public async Task<string> GetVersion(string clientVersion)
        {
            return (await _service.GetVersion(new GetVersionRequest { ClientVersion = clientVersion }))?.Result;
        }

        public Task SetLogInterval(List<int> deviceIds, TimeSpan interval)
        {
            return _service.SetLogInterval(new SetLogIntervalRequest { DeviceIds = deviceIds, Interval = interval });
        }

        /// <summary>
        /// Fetches the containers into the Containers cache.
        /// </summary>
        public async Task GetContainers(List<int> ids)
        {
            var result = await _service.GetContainers(new GetContainersRequest { Ids = ids });
            if (result != null)
                _containers.AddOrUpdate(result.Result);
        }

        /// <summary>
        /// Saves the container on the server; the result is the id it is stored under.
        /// </summary>
        public async Task<int> SaveContainer(ContainerBase container, SaveContainerOptions options)
        {
            return (await _service.SaveContainer(new SaveContainerRequest { Container = container, Options = options }))?.Result ?? 0;
        }

        /// <summary>
        /// Deletes the container on the server, then drops it from the cache and from its folder's
        /// children, and saves that folder.
        /// </summary>
        public async Task DeleteContainer(ContainerBase container)
        {
            await _service.DeleteContainer(new DeleteContainerRequest { ContainerId = container.Id });
            _containers.RemoveKey(container.Id);
            if (_containers.Lookup(container.Parent).ValueOrDefault() is Folder folder)
            {
                folder.Childs.RemoveAll(t => t.Item2 == container.Id);
                await SaveContainer(folder, SaveContainerOptions.Full);
            }
        }

        public async Task<LogRow> GetLog(int deviceId, DeviceLogType logType, DateTime date, bool includeLast)
        {
            return (await _service.GetLog(new GetLogRequest { DeviceId = deviceId, LogType = logType, Date = date, IncludeLast = includeLast }))?.Result;
        }

        public async Task<IEnumerable<LogRow>> GetLogs(int deviceId, DeviceLogType logType, int? subType, string subTypeType, int? idx,
            DateTime startDate, DateTime endDate, bool includeLast)
        {
            return (await _service.GetLogs(new GetLogsRequest
            {
                DeviceId = deviceId, LogType = logType, SubType = subType, SubTypeType = subTypeType, Idx = idx,
                StartDate = startDate, EndDate = endDate, IncludeLast = includeLast
            }))?.Result;
        }

        public async Task<IEnumerable<LogRow>> GetPreviousLogs(int deviceId, DeviceLogType logType, int? subType, string subTypeType, int? idx,
            DateTime date, int nbr)
        {
            return (await _service.GetPreviousLogs(new GetPreviousLogsRequest
            {
                DeviceId = deviceId, LogType = logType, SubType = subType, SubTypeType = subTypeType, Idx = idx, Date = date, Nbr = nbr
            }))?.Result;
        }

        public async Task<IEnumerable<WazeBankMessage>> GetWazeCustomMessages()
        {
            return (await _service.GetWazeCustomMessages())?.Result;
        }

        /// <summary>
        /// Returns the full stored list after the save.
        /// </summary>
        public async Task<IEnumerable<WazeBankMessage>> SaveWazeCustomMessage(WazeBankMessage message)
        {
            return (await _service.SaveWazeCustomMessage(new SaveWazeCustomMessageRequest { Message = message }))?.Result;
        }

        public Task SendWelcomeMessage(int userId)
        {
            return _service.SendWelcomeMessage(new SendWelcomeMessageRequest { UserId = userId });
        }

        public Task SaveSecurity(List<Triplet<User, List<Pair<DataRowState, int>>, List<Pair<DataRowState, int>>>> users,
            List<Pair<Enterprise, List<Pair<DataRowState, int>>>> enterprises)
        {
            return _service.SaveSecurity(new SaveSecurityRequest { Users = users, Enterprises = enterprises });
        }

        public async Task<SecurityData> GetSecurity()
        {
            return (await _service.GetSecurity())?.Result;
        }

        public async Task<User> GetUser(int userId)
        {
            return (await _service.GetUser(new GetUserRequest { UserId = userId }))?.Result;
        }

        public async Task<List<int>> GetUsersForOrganization(int organizationId)
        {
            return (await _service.GetUsersForOrganization(new GetUsersForOrganizationRequest { OrganizationId = organizationId }))?.Result;
        }

        /// <summary>
        /// False when the old password is not the user's.
        /// </summary>
        public async Task<bool> ChangePassword(string oldPassword, string newPassword)
        {
            return (await _service.ChangePassword(new ChangePasswordRequest { OldPassword = oldPassword, NewPassword = newPassword }))?.Result ?? false;
        }

        /// <summary>
        /// Resets the password of the user of that name (the email the user logs in with); the
        /// result is the server's answer.
        /// </summary>
        public async Task<string> ResetPassword(string userName)
        {
            return (await _service.ResetPassword(new ResetPasswordRequest { UserName = userName }))?.Result;
        }

        /// <summary>
        /// Makes the organization the session works in on the server, then here.
        /// </summary>
        public async Task ChangeSelectedEnterprise(Enterprise enterprise)
        {
            await _service.ChangeSelectedEnterprise(new ChangeSelectedEnterpriseRequest { Id = enterprise.Id });
            SelectedEnterprise = enterprise;
        }

        /// <summary>
        /// The names of the audio files the server holds for HAR devices.
        /// </summary>
        public async Task<IEnumerable<string>> GetHarAudioFiles()
        {
            return (await _service.GetHarAudioFiles())?.Result;
        }

        /// <summary>
        /// The task's progress arrives later on TaskFeedback / TaskFeedbacks, its result on
        /// TaskResult.
        /// </summary>
        public Task LaunchTask(TaskParam param)
        {
            return _service.LaunchTask(new LaunchTaskRequest { Param = param });
        }

        public async Task<IEnumerable<MaintenanceLog>> GetMaintenanceLogs(IEnumerable<int> deviceIds, DateTime start, DateTime end, string searchPattern)
        {
            return (await _service.GetMaintenanceLogs(new GetMaintenanceLogsRequest
            {
                DeviceIds = deviceIds, Start = start, End = end, SearchPattern = searchPattern
            }))?.Result ?? Enumerable.Empty<MaintenanceLog>();
        }

        /// <summary>
        /// Returns the saved logs, new ones with the ids the server gave them.
        /// </summary>
        public async Task<IEnumerable<MaintenanceLog>> SaveMaintenanceLogs(IEnumerable<MaintenanceLog> logs)
        {
            return (await _service.SaveMaintenanceLogs(new SaveMaintenanceLogsRequest { Logs = logs }))?.Result ?? Enumerable.Empty<MaintenanceLog>();
        }

        public Task SaveShares(int containerId, int parentId, List<KeyValuePair<int, SharePermission>> shares)
        {
            return _service.SaveShares(new SaveSharesRequest { ContainerId = containerId, ParentId = parentId, Shares = shares });
        }

        public Task UpdatePusherFirmware(int deviceId, string serverAddress)
        {
            return _service.UpdatePusherFirmware(new UpdatePusherFirmwareRequest { DeviceId = deviceId, ServerAddress = serverAddress });
        }

        public async Task<IEnumerable<MailingList>> GetMailingLists()
        {
            return (await _service.GetMailingLists())?.Result ?? Enumerable.Empty<MailingList>();
        }

        /// <summary>
        /// The given lists become the server's mailing lists; a list without an id is a new one.
        /// </summary>
        public Task SaveMailingLists(List<MailingList> mailingLists)
        {
            return _service.SaveMailingLists(new SaveMailingListsRequest { MailingList = mailingLists });
        }

        /// <summary>
        /// The alarm settings of the selected organization, one per device (or folder) and alarm.
        /// </summary>
        public async Task<List<Model.AlarmSettings.AlarmSetting>> GetOrganizationAlarms()
        {
            return (await _service.GetOrganizationAlarms())?.Result ?? new List<Model.AlarmSettings.AlarmSetting>();
        }

        /// <summary>
        /// The given settings become the alarm settings of the selected organization.
        /// </summary>
        public Task SaveOrganizationAlarms(List<Model.AlarmSettings.AlarmSetting> alarms)
        {
            return _service.SaveOrganizationAlarms(new SaveOrganizationAlarmsRequest { Alarms = alarms });
        }

        public void Dispose()
        {
            _callbackCancellation?.Cancel();
            _channel?.Dispose();
            _containers.Dispose();
            _enterprises.Dispose();
            _labels.Dispose();
            _taskFeedbacks.Dispose();
            _taskFeedback.OnCompleted();
            _taskResult.OnCompleted();
            _containerChangedFull.OnCompleted();
            _faults.OnCompleted();
        }
    }
}
