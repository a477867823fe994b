// Part of the plain stand-in for the JamLogic server (see Program.cs): the operations the client
// calls, served from StandInState. Only Login and GetVersion work without a session token.
using System.Data;
using System.Runtime.CompilerServices;
using Grpc.Core;
using ProtoBuf.Grpc;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Security;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TaskResults;
using BelteDex.JamLogic.Service.gRPCJamLogicServiceContract;
using BelteDex.Utilities;
using TaskStatus = BelteDex.JamLogic.Model.Constants.TaskStatus;

namespace JamLogicServer
{
    public partial class JamLogicStandInService : IgRPCJamLogicService
    {
        private readonly StandInState _state;

        public JamLogicStandInService(StandInState state)
        {
            _state = state;
        }

        /// <summary>
        /// The user of the call's bearer token; Unauthenticated without a valid one.
        /// </summary>
        private User Authenticate(CallContext context)
        {
            var header = context.ServerCallContext?.RequestHeaders.GetValue("authorization");
            lock (_state.Sync)
            {
                if (header != null && header.StartsWith("Bearer ") && _state.Tokens.TryGetValue(header.Substring(7), out var userId))
                    return _state.Users[userId];
            }

            throw new RpcException(new Status(StatusCode.Unauthenticated, "No valid session token"));
        }

        public Task<GetVersionResult> GetVersion(GetVersionRequest request, CallContext context)
        {
            return Task.FromResult(new GetVersionResult { Result = _state.Version });
        }

        public Task<LoginResult> Login(LoginRequest request, CallContext context)
        {
            lock (_state.Sync)
            {
                var user = _state.Users.Values.FirstOrDefault(t => t.Email == request.UserName);
                if (user == null || _state.Passwords.GetValueOrDefault(user.Id) != request.Password)
                    throw new RpcException(new Status(StatusCode.Unauthenticated, "Wrong user name or password"));

                var token = Guid.NewGuid().ToString("N");
                _state.Tokens[token] = user.Id;
                return Task.FromResult(new LoginResult
                {
                    Token = token,
                    UserId = user.Id,
                    UserName = user.Email,
                    Language = user.DefaultLanguage,
                    SelectedOrganization = _state.Enterprises.GetValueOrDefault(user.DefaultFkEnterprise)?.Name
                });
            }
        }

        public async IAsyncEnumerable<Callback> SubscribeToCallback(CallContext context)
        {
            Authenticate(context);
            var reader = _state.Subscribe(out var unsubscribe);
            try
            {
                // The response headers tell the client the subscription is open.
                await context.ServerCallContext.WriteResponseHeadersAsync(new Metadata());
                await foreach (var callback in reader.ReadAllAsync(context.CancellationToken))
                    yield return callback;
            }
            finally
            {
                unsubscribe();
            }
        }

        public Task<GetPermissionsResult> GetPermissions(GetPermissionsRequest request, CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
                return Task.FromResult(new GetPermissionsResult { Result = _state.Permissions.ToList() });
        }

        public Task<GetAllEnterprisesForUserResult> GetAllEnterprisesForUser(CallContext context)
        {
            var user = Authenticate(context);
            lock (_state.Sync)
                return Task.FromResult(new GetAllEnterprisesForUserResult
                {
                    Result = _state.Enterprises.Values.Where(t => user.SelectedEnterprises.Contains(t.Id)).ToList()
                });
        }

        public Task<GetLabelsResult> GetLabels(CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
                return Task.FromResult(new GetLabelsResult { Result = _state.Labels.ToList() });
        }

        /// <summary>
        /// The containers no folder holds (Parent 0).
        /// </summary>
        public Task<GetRootContainersResult> GetRootContainers(CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
                return Task.FromResult(new GetRootContainersResult { Result = _state.Containers.Values.Where(t => t.Parent == 0).ToList() });
        }

        public Task<GetContainersResult> GetContainers(GetContainersRequest request, CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
                return Task.FromResult(new GetContainersResult
                {
                    Result = request.Ids.Where(_state.Containers.ContainsKey).Select(t => _state.Containers[t]).ToList()
                });
        }

        /// <summary>
        /// Stores the container, under a new id when it has none, and answers that id.
        /// </summary>
        public Task<SaveContainerResult> SaveContainer(SaveContainerRequest request, CallContext context)
        {
            Authenticate(context);
            if (request.Container.Id == 0)
                request.Container.Id = _state.NextId();
            _state.SaveContainer(request.Container);
            return Task.FromResult(new SaveContainerResult { Result = request.Container.Id });
        }

        /// <summary>
        /// Drops the container from the state; the client saves its folder without it.
        /// </summary>
        public Task DeleteContainer(DeleteContainerRequest request, CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
                _state.Containers.Remove(request.ContainerId);
            return Task.CompletedTask;
        }

        public Task SetLogInterval(SetLogIntervalRequest request, CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
                foreach (var deviceId in request.DeviceIds)
                    _state.LogIntervals[deviceId] = request.Interval;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Accepts the task and reports it on the callback streams as started, then done. No device
        /// is commanded; a speed trailer's triggers are kept in memory and read back, with the
        /// display size of its template, as task results, a sign's maintenance is answered from
        /// its stored sensor tables, and a PTSS's status from its stored intersection.
        /// </summary>
        public Task LaunchTask(LaunchTaskRequest request, CallContext context)
        {
            Authenticate(context);
            var taskId = _state.NextId();
            var result = RunSpeedTrailerTask(request.Param);
            if (result != null)
            {
                result.TaskId = taskId;
                _state.Broadcast(new Callback { TaskResult = result });
            }
            foreach (var (status, text, percent) in new[] { (TaskStatus.Executing, "Started", 0), (TaskStatus.Done, "Done", 100) })
            {
                _state.Broadcast(new Callback
                {
                    TaskFeedback = new TaskFeedback
                    {
                        TaskId = taskId,
                        TaskType = request.Param.TaskType,
                        Status = status,
                        Details = new TaskFeedbackDetails { Progress = { new TaskProgress { Status = text, PercentComplete = percent } } }
                    }
                });
            }
            return Task.CompletedTask;
        }

        private TaskResult RunSpeedTrailerTask(TaskParam param)
        {
            lock (_state.Sync)
            {
                switch (param)
                {
                    case SetSpeedTrailerTriggersTaskParam set:
                        _state.SpeedTrailerTriggers[set.DeviceId] = set.SpeedTrailerTriggerConfig;
                        return null;
                    case GetDisplayInfoTaskParam get:
                        var template = (_state.Containers.GetValueOrDefault(get.DeviceId) as VmsDevice)?.VmsTemplate;
                        return new GetDisplayInfoResult
                        {
                            DeviceId = get.DeviceId,
                            DisplayInfo = new DisplayInfoObject { Width = (uint)(template?.Width ?? 0), Height = (uint)(template?.Height ?? 0) }
                        };
                    case GetSpeedTrailerStatusTaskParam get:
                        return new GetSpeedTrailerStatusResult
                        {
                            DeviceId = get.DeviceId,
                            SpeedTrailerStatusParam = new SpeedTrailerStatusParameters
                            {
                                Status = new SpeedTrailerStatus { RadarKeepClock = true },
                                Triggers = _state.SpeedTrailerTriggers.GetValueOrDefault(get.DeviceId)
                            }
                        };
                    case GetDadDetailsTaskParam get:
                        // The DAD's configuration travels in its container; the result tells it was read.
                        return new GetAfadDetailsResult { DeviceId = get.DeviceId };
                    case GetStatusTaskParam get when _state.Containers.GetValueOrDefault(get.DeviceId) is PtssDevice ptss:
                        return new GetPtssStatusResult { DeviceId = get.DeviceId, Intersections = ptss.TrafficLightIntersections };
                    case MaintenanceTaskParam maintenance when _state.Containers.GetValueOrDefault(maintenance.DeviceId) is VmsDevice vms:
                        // The sign's last known tables, for the tests asked.
                        return new MaintenanceResult
                        {
                            DeviceId = maintenance.DeviceId,
                            Maintenance = new VmsMaintenance
                            {
                                PixelStatus = maintenance.ExecutePixelTest ? vms.PixelFailures?.ToList() : null,
                                FanStatus = maintenance.ExecuteFansTest ? vms.Fans?.ToList() : null,
                                LightSensorStatus = maintenance.ExecuteLightSensorsTest ? vms.LightSensors?.ToList() : null,
                                HumiditySensorStatus = maintenance.ExecuteHumiditySensorsTest ? vms.HumiditySensors?.ToList() : null,
                                TemperatureSensorStatus = maintenance.ExecuteTemperatureSensorsTest ? vms.TemperatureSensors?.ToList() : null,
                                PowerStatus = maintenance.ExecutePowerStatusTest ? vms.PowerSensors?.ToList() : null
                            }
                        };
                    default:
                        return null;
                }
            }
        }

        public Task<GetSecurityResult> GetSecurity(CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
                return Task.FromResult(new GetSecurityResult
                {
                    Result = new SecurityData
                    {
                        Enterprises = _state.Enterprises.Values.ToList(),
                        Users = _state.Users.Values.ToList(),
                        Groups = _state.Groups.ToList(),
                        RelEntTrusts = _state.RelEntTrusts.ToList()
                    }
                });
        }

        /// <summary>
        /// Id 0 adds a user or organization, any other id replaces it. A user's lists add or
        /// delete its organization and group memberships; an organization's list its trusts.
        /// </summary>
        public Task SaveSecurity(SaveSecurityRequest request, CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
            {
                foreach (var pair in request.Enterprises)
                {
                    var enterprise = pair.First;
                    if (enterprise.Id == 0)
                        enterprise.Id = _state.NextId();
                    _state.Enterprises[enterprise.Id] = enterprise;
                    foreach (var change in pair.Second ?? new List<Pair<DataRowState, int>>())
                    {
                        _state.RelEntTrusts.RemoveAll(t => t.OwnerId == enterprise.Id && t.TrustId == change.Second);
                        if (change.First == DataRowState.Added)
                            _state.RelEntTrusts.Add(new RelEntTrust { OwnerId = enterprise.Id, TrustId = change.Second });
                    }
                }

                foreach (var triplet in request.Users)
                {
                    var user = triplet.First;
                    var old = _state.Users.GetValueOrDefault(user.Id);
                    if (user.Id == 0)
                        user.Id = _state.NextId();
                    user.SelectedEnterprises = Apply(old?.SelectedEnterprises, triplet.Second);
                    user.SelectedGroups = Apply(old?.SelectedGroups, triplet.Third);
                    _state.Users[user.Id] = user;
                }
            }
            return Task.CompletedTask;
        }

        private static List<int> Apply(List<int> ids, List<Pair<DataRowState, int>> changes)
        {
            var result = ids?.ToList() ?? new List<int>();
            foreach (var change in changes ?? new List<Pair<DataRowState, int>>())
            {
                result.Remove(change.Second);
                if (change.First == DataRowState.Added)
                    result.Add(change.Second);
            }
            return result;
        }

        public Task<GetUserResult> GetUser(GetUserRequest request, CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
            {
                if (!_state.Users.TryGetValue(request.UserId, out var user))
                    throw new RpcException(new Status(StatusCode.NotFound, $"No user {request.UserId}"));
                return Task.FromResult(new GetUserResult { Result = user });
            }
        }

        public Task<GetUsersForOrganizationResult> GetUsersForOrganization(GetUsersForOrganizationRequest request, CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
                return Task.FromResult(new GetUsersForOrganizationResult
                {
                    Result = _state.Users.Values.Where(t => t.SelectedEnterprises.Contains(request.OrganizationId)).Select(t => t.Id).ToList()
                });
        }

        /// <summary>
        /// Records the welcome message as sent; no mail leaves the stand-in.
        /// </summary>
        public Task SendWelcomeMessage(SendWelcomeMessageRequest request, CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
            {
                if (!_state.Users.ContainsKey(request.UserId))
                    throw new RpcException(new Status(StatusCode.NotFound, $"No user {request.UserId}"));
                _state.WelcomeMessagesSent.Add(request.UserId);
            }
            return Task.CompletedTask;
        }

        public Task<GetWazeCustomMessagesResult> GetWazeCustomMessages(CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
                return Task.FromResult(new GetWazeCustomMessagesResult { Result = _state.WazeMessages.ToList() });
        }

        /// <summary>
        /// A message without id is added under a new id, one with an id replaces the stored text.
        /// Returns the whole list.
        /// </summary>
        public Task<GetWazeCustomMessagesResult> SaveWazeCustomMessage(SaveWazeCustomMessageRequest request, CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
            {
                var message = request.Message;
                var stored = _state.WazeMessages.FirstOrDefault(t => message.Id != null && t.Id == message.Id);
                if (stored != null)
                    stored.Message = message.Message;
                else
                    _state.WazeMessages.Add(new WazeBankMessage { Id = _state.NextId(), Message = message.Message });
                return Task.FromResult(new GetWazeCustomMessagesResult { Result = _state.WazeMessages.ToList() });
            }
        }

        /// <summary>
        /// The logs of the devices dated within [Start, End] whose description contains the
        /// pattern (any when null), oldest first.
        /// </summary>
        public Task<GetMaintenanceLogsResult> GetMaintenanceLogs(GetMaintenanceLogsRequest request, CallContext context)
        {
            Authenticate(context);
            var deviceIds = request.DeviceIds.ToHashSet();
            lock (_state.Sync)
                return Task.FromResult(new GetMaintenanceLogsResult
                {
                    Result = _state.MaintenanceLogs
                        .Where(t => deviceIds.Contains(t.DeviceId) && t.Date >= request.Start && t.Date <= request.End)
                        .Where(t => request.SearchPattern == null || (t.Description ?? "").Contains(request.SearchPattern, StringComparison.OrdinalIgnoreCase))
                        .OrderBy(t => t.Date)
                        .ToList()
                });
        }

        /// <summary>
        /// A log without id is added under a new id, one with an id replaces the stored log.
        /// Returns the saved logs.
        /// </summary>
        public Task<SaveMaintenanceLogsResult> SaveMaintenanceLogs(SaveMaintenanceLogsRequest request, CallContext context)
        {
            var user = Authenticate(context);
            lock (_state.Sync)
            {
                foreach (var log in request.Logs)
                {
                    if (log.Id == 0)
                    {
                        log.Id = _state.NextId();
                        log.Author ??= user.RealName;
                    }
                    _state.MaintenanceLogs.RemoveAll(t => t.Id == log.Id);
                    _state.MaintenanceLogs.Add(log);
                }
                return Task.FromResult(new SaveMaintenanceLogsResult { Result = request.Logs.ToList() });
            }
        }

        /// <summary>
        /// Replaces the organizations the container is shared with.
        /// </summary>
        public Task SaveShares(SaveSharesRequest request, CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
                _state.Shares[request.ContainerId] = request.Shares.ToList();
            return Task.CompletedTask;
        }

        public Task<GetMailingListsResult> GetMailingLists(CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
                return Task.FromResult(new GetMailingListsResult { Result = _state.MailingLists.ToList() });
        }

        /// <summary>
        /// Records the server the push device is to take its firmware from.
        /// </summary>
        public Task UpdatePusherFirmware(UpdatePusherFirmwareRequest request, CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
                _state.PusherFirmwareServers[request.DeviceId] = request.ServerAddress;
            return Task.CompletedTask;
        }

        /// <summary>
        /// The row in effect at Date: the latest before it, or at it when IncludeLast.
        /// </summary>
        public Task<GetLogResult> GetLog(GetLogRequest request, CallContext context)
        {
            Authenticate(context);
            var rows = _state.GetLogRows(request.DeviceId, request.LogType, null, null);
            return Task.FromResult(new GetLogResult
            {
                Result = rows.LastOrDefault(t => t.DateTime < request.Date || request.IncludeLast && t.DateTime == request.Date)
            });
        }

        /// <summary>
        /// The rows from StartDate up to EndDate, EndDate itself only when IncludeLast.
        /// </summary>
        public Task<GetLogsResult> GetLogs(GetLogsRequest request, CallContext context)
        {
            Authenticate(context);
            var rows = _state.GetLogRows(request.DeviceId, request.LogType, request.Idx, request.SubType);
            return Task.FromResult(new GetLogsResult
            {
                Result = rows.Where(t => t.DateTime >= request.StartDate &&
                                         (t.DateTime < request.EndDate || request.IncludeLast && t.DateTime == request.EndDate)).ToList()
            });
        }

        /// <summary>
        /// The Nbr rows before Date, oldest first.
        /// </summary>
        public Task<GetPreviousLogsResult> GetPreviousLogs(GetPreviousLogsRequest request, CallContext context)
        {
            Authenticate(context);
            var rows = _state.GetLogRows(request.DeviceId, request.LogType, request.Idx, request.SubType);
            return Task.FromResult(new GetPreviousLogsResult
            {
                Result = rows.Where(t => t.DateTime < request.Date).TakeLast(request.Nbr).ToList()
            });
        }

        /// <summary>
        /// True and the password changed when the old one is the caller's.
        /// </summary>
        public Task<ChangePasswordResult> ChangePassword(ChangePasswordRequest request, CallContext context)
        {
            var user = Authenticate(context);
            lock (_state.Sync)
            {
                if (_state.Passwords.GetValueOrDefault(user.Id) != request.OldPassword)
                    return Task.FromResult(new ChangePasswordResult { Result = false });
                _state.Passwords[user.Id] = request.NewPassword;
                return Task.FromResult(new ChangePasswordResult { Result = true });
            }
        }

        /// <summary>
        /// The organization becomes the caller's selected one; only an organization of the user.
        /// </summary>
        public Task ChangeSelectedEnterprise(ChangeSelectedEnterpriseRequest request, CallContext context)
        {
            var user = Authenticate(context);
            lock (_state.Sync)
            {
                if (!user.SelectedEnterprises.Contains(request.Id))
                    throw new RpcException(new Status(StatusCode.PermissionDenied, "Not an organization of the user"));
                user.DefaultFkEnterprise = request.Id;
            }
            return Task.CompletedTask;
        }

        public Task<GetHarAudioFilesResult> GetHarAudioFiles(CallContext context)
        {
            Authenticate(context);
            lock (_state.Sync)
                return Task.FromResult(new GetHarAudioFilesResult { Result = _state.HarAudioFiles.ToList() });
        }
    }
}
