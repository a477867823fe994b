using System.Reflection;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.PythonWorkflows;

namespace BelteDex.JamLogic.PythonWorkflowsUI;

/// <summary>
/// The log source and actions a simulation runs workflows with: scripts read the downloaded
/// DeviceLogs as they stood at CurrentTime (UTC), and their actions, traces and variables are
/// written into SimulationResults instead of reaching devices.
/// </summary>
public class SimulatedLogExtrapolationFactory : ILogExtrapolationFactory
{
    private readonly IWorkflowConfigurationBridge _configurationBridge;

    public SimulatedLogExtrapolationFactory(IWorkflowConfigurationBridge configurationBridge)
    {
        _configurationBridge = configurationBridge;
    }

    public SimulationResults SimulationResults { get; set; } = new();

    public IEnumerable<DeviceLogKey> DeviceLogs { get; set; } = Enumerable.Empty<DeviceLogKey>();

    public DateTime StartTime { get; set; }

    /// <summary>
    /// The simulated instant in UTC; rows logged after it are not seen yet.
    /// </summary>
    public DateTime CurrentTime { get; set; }

    public DateTime Now { get; set; }

    public DateTime UtcNow { get; set; }

    public int WorkflowId { get; set; }

    public LogExtrapolationExpressionBase Create(IDictionary<string, object> variablesContainer, int workflowId)
    {
        return new SimulatedLogExtrapolationExpressionBase(_configurationBridge, SimulationResults, variablesContainer ?? new Dictionary<string, object>())
        {
            Log = new SimulatedLogExtrapolationList(this),
        };
    }

    public IWorkflowActions GetActions(IDictionary<string, WorkflowVariableBridge> variables, LogExtrapolationExpressionBase logExtrapolationBase)
    {
        return SimulatedWorkflowActions.Create(SimulationResults, string.Empty);
    }

    public IWorkflowActions GetWaitableActions(IDictionary<string, WorkflowVariableBridge> variables, LogExtrapolationExpressionBase logExtrapolationBase)
    {
        return SimulatedWorkflowActions.Create(SimulationResults, "WaitFor.");
    }

    /// <summary>
    /// The rows of the downloaded log matching the query, up to CurrentTime, newest last, at most
    /// nbr; null when there are none. A query with a sub-type is also served by the whole log
    /// (sub-type null), whose values are indexed by the sub-type.
    /// </summary>
    internal List<LogExtrapolationRow> GetRows(int deviceId, DeviceLogType logType, int? logId, object subTypeValue, int nbr)
    {
        var keys = DeviceLogs.Where(t => t.DeviceId == deviceId && t.LogType == logType && t.LogId == logId).ToList();
        var key = keys.FirstOrDefault(t => Equals(t.LogSubType, subTypeValue));
        var index = (int?)null;
        if (key == null && subTypeValue != null)
        {
            key = keys.FirstOrDefault(t => t.LogSubType == null);
            index = Convert.ToInt32(subTypeValue);
        }

        var rows = key?.LogFile.Where(t => t.DateTime <= CurrentTime).TakeLast(nbr)
                      .Select(t => new LogExtrapolationRow(t.DateTime, GetValues(t, index, subTypeValue), CurrentTime - t.DateTime))
                      .Where(t => t.Value != null)
                      .ToList();
        return rows == null || rows.Count == 0 ? null : rows;
    }

    /// <summary>
    /// Speeds are given to scripts as double, other numbers (counts, states) as long.
    /// </summary>
    private static object[] GetValues(LogRow row, int? index, object subTypeValue)
    {
        var values = index.HasValue ? new[] { row.Values != null && index.Value < row.Values.Length ? row.Values[index.Value] : null } : row.Values ?? Array.Empty<object>();
        var isSpeed = subTypeValue is Enum && subTypeValue.ToString()!.StartsWith("Speed");
        return values.Select(t => t switch
        {
            null or string or bool or DateTime => t,
            _ when isSpeed && (t is IConvertible) => Convert.ToDouble(t),
            float or double or decimal => Convert.ToDouble(t),
            IConvertible => Convert.ToInt64(t),
            _ => t,
        }).ToArray();
    }

    private class SimulatedLogExtrapolationList : LogExtrapolationList
    {
        private readonly SimulatedLogExtrapolationFactory _factory;

        public SimulatedLogExtrapolationList(SimulatedLogExtrapolationFactory factory)
        {
            _factory = factory;
        }

        public override LogExtrapolationRow this[int deviceId, DeviceLogType logType, int? logId, object subTypeValue] =>
            _factory.GetRows(deviceId, logType, logId, subTypeValue, 1)?.Last();

        public override List<LogExtrapolationRow> this[int deviceId, int nbr, DeviceLogType logType, object subTypeValue] =>
            _factory.GetRows(deviceId, logType, null, subTypeValue, nbr);

        public override List<LogExtrapolationRow> this[int deviceId, int nbr, DeviceLogType logType, int? logId, object subTypeValue] =>
            _factory.GetRows(deviceId, logType, logId, subTypeValue, nbr);
    }
}

/// <summary>
/// Actions of a simulated run: each call is written as "Name(arguments)" into the Actions field
/// of the current results row; a trace sets a field of its own name to its value.
/// </summary>
public class SimulatedWorkflowActions : DispatchProxy
{
    private SimulationResults _results;
    private string _prefix;

    public static IWorkflowActions Create(SimulationResults results, string prefix)
    {
        var actions = Create<IWorkflowActions, SimulatedWorkflowActions>();
        var simulated = (SimulatedWorkflowActions)(object)actions;
        simulated._results = results;
        simulated._prefix = prefix;
        return actions;
    }

    protected override object Invoke(MethodInfo targetMethod, object[] args)
    {
        if (targetMethod!.Name == nameof(IWorkflowActions.Trace))
        {
            _results.SetField(Convert.ToString(args![0]), args[1]);
        }
        else
        {
            _results.AppendField(LocalizationResource.Actions, _prefix + targetMethod.Name + "(" + string.Join(", ", args!.Select(FormatArgument)) + ")");
        }

        return null;
    }

    private static string FormatArgument(object argument) => argument switch
    {
        null => "None",
        string text => "'" + text + "'",
        System.Collections.IEnumerable list => "[" + string.Join(", ", list.Cast<object>()) + "]",
        _ => argument.ToString(),
    };
}
