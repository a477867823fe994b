/*
 * Password targets: Interface is 0 and the default value, and WiFi is 1.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum CtrlPasswordType
{
	Interface,
	WiFi
}
