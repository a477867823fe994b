/*
 * Share rights; ReadWrite is 0, so an unset value reads as ReadWrite.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum SharePermission
    {
        ReadWrite,
        ReadOnly,
    }
}
