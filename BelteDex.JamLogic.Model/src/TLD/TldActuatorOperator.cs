/*
 * Logical operator for actuators: And at 0, Or at 1.
 */
namespace BelteDex.JamLogic.Model.TLD;

public enum TldActuatorOperator
{
	And = 0,
	Or = 1
}
