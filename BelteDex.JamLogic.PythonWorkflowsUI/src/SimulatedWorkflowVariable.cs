namespace BelteDex.JamLogic.PythonWorkflowsUI;

/// <summary>
/// A container (device, message, folder) chosen as the value of a variable for a simulation.
/// </summary>
public class SimulatedWorkflowVariable
{
    public int Id { get; set; }

    public string Name { get; set; }

    public override string ToString() => Name;
}
