using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Lists the errors set in the controller error status (NTCIP dmsStatControllerErrorStatus).
    /// </summary>
    public class ControllerErrorStatusToTextConverter : FlagsToTextConverter<ControllerErrorStatus>
    {
    }
}
