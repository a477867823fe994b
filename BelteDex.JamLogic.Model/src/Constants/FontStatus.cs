/*
 * Font states 1 to 6, request values 7 to 10, then Unmanaged last at 11; 0 is unnamed.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum FontStatus
    {
        NotUsed = 1,
        Modifying,
        CalculateId,
        ReadyForUse,
        InUse,
        Permanent,
        ModifyReq,
        ReadyForUseReq,
        NotUsedReq,
        UnmanagedReq,
        Unmanaged
    }
}
