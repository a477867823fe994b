/*
 * Scheduled server actions 0 to 3; ActivateWorkflow is the default.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum ServerActionScheduleType
    {
        ActivateWorkflow,
        GenerateReport,
        GenerateReportFromWeb,
        SwzWizard
    }
}
