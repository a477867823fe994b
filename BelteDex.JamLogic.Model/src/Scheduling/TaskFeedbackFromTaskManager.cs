/*
 * Feedback from the task manager, implicitly numbered 0 to 3 with Unknown first.
 */
namespace BelteDex.JamLogic.Model.Scheduling;

using System;

[Serializable]
public enum TaskFeedbackFromTaskManager
{
	Unknown,
	Success,
	Retrying,
	Fail
}
