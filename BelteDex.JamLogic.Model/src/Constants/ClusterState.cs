/*
 * NoState is set to 0 explicitly, and Ok, Warning and Error follow as 1, 2 and 3.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum ClusterState
{
    NoState = 0,
    Ok,
    Warning,
    Error
}
