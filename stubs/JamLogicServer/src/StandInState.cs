// Part of the plain stand-in for the JamLogic server (see Program.cs): its in-memory state.
using System.Threading.Channels;
using Newtonsoft.Json;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Security;
using BelteDex.JamLogic.Model.Security.Rights;

namespace JamLogicServer
{
    /// <summary>
    /// What the stand-in knows: users (with their passwords) and organizations, the grants given to
    /// every user, labels, containers, device logs, Waze messages, log intervals, welcome messages
    /// sent, and the open callback streams. Starts with one organization and one administrator
    /// (admin / admin) so a client can log in; Load adds what a data file holds.
    /// </summary>
    public class StandInState
    {
        public readonly object Sync = new();
        public string Version { get; set; } = "JamLogic stand-in 1.0";
        public Dictionary<int, User> Users { get; } = new();
        public Dictionary<int, string> Passwords { get; } = new();
        public Dictionary<int, Enterprise> Enterprises { get; } = new();
        public List<Group> Groups { get; } = new();
        public List<RelEntTrust> RelEntTrusts { get; } = new();
        public List<Permission> Permissions { get; } = new();
        public List<Label> Labels { get; } = new();
        public Dictionary<int, ContainerBase> Containers { get; } = new();
        public List<WazeBankMessage> WazeMessages { get; } = new();
        public Dictionary<int, BelteDex.JamLogic.Model.Containers.SpeedTrailerTriggers> SpeedTrailerTriggers { get; } = new();
        public Dictionary<int, TimeSpan> LogIntervals { get; } = new();
        public List<int> WelcomeMessagesSent { get; } = new();
        public List<string> HarAudioFiles { get; } = new();
        public Dictionary<string, int> Tokens { get; } = new();
        public List<MaintenanceLog> MaintenanceLogs { get; } = new();
        public Dictionary<int, List<KeyValuePair<int, SharePermission>>> Shares { get; } = new();
        public List<MailingList> MailingLists { get; } = new();
        public Dictionary<int, string> PusherFirmwareServers { get; } = new();
        public Dictionary<int, List<BelteDex.JamLogic.Model.AlarmSettings.AlarmSetting>> OrganizationAlarms { get; } = new();
        [JsonProperty("Logs")]
        private readonly List<StoredLog> _logs = new();
        private readonly List<Channel<Callback>> _subscribers = new();
        private int _nextId = 1000;

        public StandInState()
        {
            Enterprises[1] = new Enterprise { Id = 1, Name = "Stand-in organization", TimeZone = "UTC", IsMember = true };
            Users[1] = new User { Id = 1, RealName = "Administrator", Email = "admin", DefaultFkEnterprise = 1, SelectedEnterprises = { 1 } };
            Passwords[1] = "admin";
            Permissions.Add(new Permission { RightsType = RightsType.Admin, Rights = long.MaxValue });
            Permissions.Add(new Permission { RightsType = RightsType.ContainerBase, Rights = (long)ContainerBaseRights.All, ContainerType = (ContainerType)(-1L) });
        }

        /// <summary>
        /// A new state with the members the JSON data file names filled from it: the model's
        /// objects as Newtonsoft.Json writes them, "$type" naming the class of each container.
        /// </summary>
        public static StandInState Load(string path)
        {
            var state = new StandInState();
            JsonConvert.PopulateObject(File.ReadAllText(path), state, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
            return state;
        }

        public int NextId()
        {
            return Interlocked.Increment(ref _nextId);
        }

        public void AddLog(int deviceId, DeviceLogType logType, int? idx, int? subType, LogRow row)
        {
            lock (Sync)
                _logs.Add(new StoredLog(deviceId, logType, idx, subType, new List<LogRow> { row }));
        }

        /// <summary>
        /// The rows of one device log, oldest first; a null idx or subType matches any.
        /// </summary>
        public List<LogRow> GetLogRows(int deviceId, DeviceLogType logType, int? idx, int? subType)
        {
            lock (Sync)
                return _logs.Where(t => t.DeviceId == deviceId && t.LogType == logType && (idx == null || t.Idx == idx) &&
                                        (subType == null || t.SubType == subType))
                    .SelectMany(t => t.Rows).OrderBy(t => t.DateTime).ToList();
        }

        /// <summary>
        /// Stores the container and pushes it whole to every callback stream.
        /// </summary>
        public void SaveContainer(ContainerBase container)
        {
            lock (Sync)
                Containers[container.Id] = container;
            Broadcast(new Callback { Container = container });
        }

        public ChannelReader<Callback> Subscribe(out Action unsubscribe)
        {
            var channel = Channel.CreateUnbounded<Callback>();
            lock (Sync)
                _subscribers.Add(channel);
            unsubscribe = () =>
            {
                lock (Sync)
                    _subscribers.Remove(channel);
            };
            return channel.Reader;
        }

        public int SubscriberCount
        {
            get
            {
                lock (Sync)
                    return _subscribers.Count;
            }
        }

        public void Broadcast(Callback callback)
        {
            lock (Sync)
                foreach (var subscriber in _subscribers)
                    subscriber.Writer.TryWrite(callback);
        }

        private record StoredLog(int DeviceId, DeviceLogType LogType, int? Idx, int? SubType, List<LogRow> Rows);
    }
}
