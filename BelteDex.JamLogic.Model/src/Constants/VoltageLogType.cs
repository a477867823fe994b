/*
 * Voltage log kind, with a single member Source equal to 0.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum VoltageLogType {
	Source = 0
}
