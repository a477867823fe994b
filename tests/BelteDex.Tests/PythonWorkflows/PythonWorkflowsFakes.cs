/*
 * Stands in for the host side of the Python workflow engine. FakeFactory is what the engine is
 * built with: it gives each workflow a log extrapolation base over one shared FakeLogProvider, and
 * RecordingActions proxies that write every action call into its Actions or WaitedActions list.
 * FakeAqwProvider reads devices from the same provider's Containers. Tests set up logs and
 * containers and read the call lists and the Reads counter through the public fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Utilities.Methods;
using BelteDex.JamLogic.Model.Utilities.Methods.LogExtrapolationMethods;
using BelteDex.JamLogic.PythonWorkflows;

namespace BelteDex.Tests.PythonWorkflows
{
    // The host side of the engine (the server in production): small implementations made for the tests.

    // Records every call made on an IWorkflowActions as "Name(arg, arg)".
    public class RecordingActions : DispatchProxy
    {
        /// <summary>
        /// Filled in by Create just after the proxy is made, so proxies must come from Create, not
        /// from DispatchProxy directly.
        /// </summary>
        private List<string> _calls;

        public static IWorkflowActions Create(List<string> calls)
        {
            // The returned object implements IWorkflowActions and derives from RecordingActions.
            // The cast through object reaches the private list.
            var actions = DispatchProxy.Create<IWorkflowActions, RecordingActions>();
            ((RecordingActions)(object)actions)._calls = calls;
            return actions;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            // The arguments are joined with ", " using their ToString, so a call Foo(1, "x") is
            // recorded as "Foo(1, x)".
            _calls.Add(method.Name + "(" + string.Join(", ", args) + ")");
            // No action is carried out, and null is handed back to the workflow.
            return null;
        }
    }

    // Logs keyed by device, log type and log id; Reads counts the provider calls.
    public class FakeLogProvider : IDeviceLogProvider
    {
        /// <summary>
        /// A null log id is a key of its own, separate from any numbered log.
        /// </summary>
        public readonly Dictionary<(int, DeviceLogType, int?), LogRowCollection> Logs = new();
        public readonly Dictionary<int, ContainerBase> Containers = new();
        /// <summary>
        /// Counts every call to either getter, whether or not a log was found.
        /// </summary>
        public int Reads;

        /// <summary>
        /// Rows added without a log id are stored under a null log id.
        /// </summary>
        public void Add(int deviceId, DeviceLogType type, params object[] values) => Add(deviceId, type, null, values);

        public void Add(int deviceId, DeviceLogType type, int? logId, params object[] values)
        {
            // The collection for a key is created when its first row is added.
            if (!Logs.TryGetValue((deviceId, type, logId), out var rows))
                Logs[(deviceId, type, logId)] = rows = new LogRowCollection();
            // Each row is stamped with the current UTC time, and the values are kept exactly as
            // given.
            rows.Add(new LogRow { DateTime = DateTime.UtcNow, Values = values });
        }

        public LogRow GetLastLogValue(int deviceId, DeviceLogType logType, int? logId, object subTypeValue)
        {
            Reads++;
            // Returns the most recently added row. subTypeValue is ignored, and an unknown key
            // gives null.
            return Logs.TryGetValue((deviceId, logType, logId), out var rows) ? rows.Last() : null;
        }

        public LogRowCollection GetLastLogValues(int deviceId, DeviceLogType logType, int? logId, object subTypeValue, int nbr)
        {
            Reads++;
            // Returns all stored rows whatever nbr asks for, or null for an unknown key.
            return Logs.TryGetValue((deviceId, logType, logId), out var rows) ? rows : null;
        }

        public string GetDeviceName(int deviceId) => "device " + deviceId;
        public LaneDirection GetDeviceUpstreamDirection(int deviceId) => LaneDirection.NB;
        public string GetDeviceDescription(int deviceId) => string.Empty;
        public DeviceInfo GetDeviceInfo(int deviceId) => new DeviceInfo { Id = deviceId };
        /// <summary>
        /// An unknown id gives null.
        /// </summary>
        public ContainerBase GetContainer(int id) => Containers.TryGetValue(id, out var c) ? c : null;
        public string GetDefaultMessageScript(int deviceId) => string.Empty;
    }

    public class FakeAqwProvider : IAqwServiceProvider
    {
        /// <summary>
        /// Shares the log provider so that folder and device lookups see the same Containers.
        /// </summary>
        private readonly FakeLogProvider _logs;
        public readonly List<string> Saved = new();

        public FakeAqwProvider(FakeLogProvider logs) => _logs = logs;

        public void SetLogExtrapolation(ILogExtrapolation logs) { }
        /// <summary>
        /// Saved records each landmark and mile post save by device id, so tests can check which
        /// saves happened.
        /// </summary>
        public Task SaveLandmark(Device device) { Saved.Add("Landmark " + device.Id); return Task.CompletedTask; }
        public Task SaveMilePost(Device device) { Saved.Add("MilePost " + device.Id); return Task.CompletedTask; }
        public Task SaveContainer(Device device) => Task.CompletedTask;
        /// <summary>
        /// A device belongs to the folder equal to its id divided by 100: device 1203 is in folder
        /// 12.
        /// </summary>
        public IEnumerable<int> GetDevicesInAqwFolder(int folderId) => _logs.Containers.Keys.Where(id => id / 100 == folderId);
        /// <summary>
        /// Unknown ids give null entries. Select is lazy, so the lookups happen only when the
        /// result is enumerated.
        /// </summary>
        public Task<IEnumerable<ContainerBase>> GetDevicesByIds(int[] deviceIds) => Task.FromResult(deviceIds.Select(_logs.GetContainer));
        public bool IsSimulated => false;
    }

    public class FakeFactory : ILogExtrapolationFactory
    {
        public readonly FakeLogProvider Provider = new();
        public readonly List<string> Actions = new();
        public readonly List<string> WaitedActions = new();
        /// <summary>
        /// Passed to every log extrapolation base made after it is set.
        /// </summary>
        public bool DoThrow;

        /// <summary>
        /// Each workflow gets a new base over its own variables container, but all of them share
        /// Provider.
        /// </summary>
        public LogExtrapolationExpressionBase Create(IDictionary<string, object> variablesContainer, int workflowId) => new(Provider, variablesContainer, DoThrow);
        /// <summary>
        /// Both action factories ignore their arguments. Plain actions go to Actions and waitable
        /// ones to WaitedActions, so tests can tell the two apart.
        /// </summary>
        public IWorkflowActions GetActions(IDictionary<string, WorkflowVariableBridge> variables, LogExtrapolationExpressionBase logExtrapolationBase) => RecordingActions.Create(Actions);
        public IWorkflowActions GetWaitableActions(IDictionary<string, WorkflowVariableBridge> variables, LogExtrapolationExpressionBase logExtrapolationBase) => RecordingActions.Create(WaitedActions);
        public DateTime Now { get; set; }
        public DateTime UtcNow { get; set; }
        public int WorkflowId { get; set; }

        /// <summary>
        /// The engine gets this factory and an AqwAlgorithm over the given provider, or over a new
        /// FakeAqwProvider on the same Provider. A null path means no template folder.
        /// </summary>
        public PythonWorkflowsEngine CreateEngine(string swzTemplatePath = null, FakeAqwProvider aqw = null) =>
            new(this, new AqwAlgorithm(aqw ?? new FakeAqwProvider(Provider)), swzTemplatePath);

        // The variable "signs" holds the devices 10, 20 and 30.
        public static IDictionary<string, WorkflowVariableBridge> Signs() => new Dictionary<string, WorkflowVariableBridge>
        {
            { "signs", new WorkflowVariableBridge { ValueInWorkflow = "signs", ValueInSandBox = new[] { 10, 20, 30 } } }
        };
    }
}
