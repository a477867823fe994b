/*
 * Design presets numbered 0 to 2, with the int backing type written out explicitly.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum SwzDesignPreset : int {
	PrepareToStop = 0,
	AdvancedQueueWarning = 1,
	BelteDex = 2
}
