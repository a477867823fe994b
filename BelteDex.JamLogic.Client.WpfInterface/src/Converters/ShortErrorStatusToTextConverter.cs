using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Lists the errors set in the sign's short error status (NTCIP shortErrorStatus).
    /// </summary>
    public class ShortErrorStatusToTextConverter : FlagsToTextConverter<ShortErrorStatus>
    {
    }
}
