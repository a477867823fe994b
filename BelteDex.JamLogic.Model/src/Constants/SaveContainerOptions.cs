/*
 * Save option bits; Full 3 is SaveContainer | SaveRelations, and Restore 6 is SaveRelations plus
 * the unnamed bit 0x4.
 */
using System;
namespace BelteDex.JamLogic.Model.Constants
{
	[Flags]
	public enum SaveContainerOptions
	{
		DontSaveStats = 0,
		SaveContainer = 1,
		SaveRelations = 2,
		Full = 3,
		Restore = 6
	}
}
