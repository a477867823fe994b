/*
 * Carries a File name and ActivationInformation for an ActivateHarAudio task. Implicit numbering
 * by name makes ActivationInformation field 1 and File field 2.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskParams
{
	[Serializable]
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public class ActivateHarAudioTaskParam : TaskParam
	{
		public ActivateHarAudioTaskParam() { TaskType = TaskType.ActivateHarAudio; }

		public string File { get; set; }
		public string ActivationInformation { get; set; }
	}
}
