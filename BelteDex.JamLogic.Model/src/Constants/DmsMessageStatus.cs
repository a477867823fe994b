/*
 * Message states numbered 1 to 8, with the three request values after the five states; 0 has no
 * name, so default(DmsMessageStatus) names no member.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum DmsMessageStatus
    {
        NotUsed = 1,
        Modifying = 2,
        Validating = 3,
        Valid = 4,
        Error = 5,
        ModifyReq = 6,
        ValidateReq = 7,
        NotUsedReq = 8
    }
}
