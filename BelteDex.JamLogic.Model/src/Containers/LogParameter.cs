namespace BelteDex.JamLogic.Model.Containers;

/// <summary>
/// One device log chosen for statistics (DeviceStatisticsParametersArgs.SelectedParameters);
/// its members come with the statistics windows, which are not in this code.
/// </summary>
public class LogParameter
{
}
