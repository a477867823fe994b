using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.PythonWorkflowsUI;

/// <summary>
/// One log a device offers to a simulation; Selected ones are downloaded. A counter log is kept
/// per index (lane or counter).
/// </summary>
public class LogSpecs
{
    public DeviceLogType LogType { get; set; }

    public object SubLogType { get; set; }

    public string Name { get; set; }

    public bool Selected { get; set; }

    public bool IsCounter { get; set; }
}
