/*
 * Detector readings numbered implicitly from 0 to 4, with Unset as the default value.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum BlackIceSignal
{
	Unset,
	Other,
	NoIce,
	BlackIce,
	DetectorError
}
