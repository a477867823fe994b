/*
 * Worker presence alarm detail level: Basic at 0 or Detailed at 1.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum WorkerPresenceAlarmMode {
    Basic = 0,
    Detailed = 1
}
