/*
 * Two kinds, Ptss 0 and Tld 1; Ptss is the default.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum PtssType
    {
        Ptss,
        Tld
    }
}
