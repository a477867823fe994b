/*
 * Wraps one RadarSetupParameters object as the result of the radar setup task, tagged
 * TaskType.GetRadarSetup by the constructor.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetRadarSetupTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetRadarSetupResult : TaskResult
    {
        public GetRadarSetupResult()
        {
            TaskType = TaskType.GetRadarSetup;
        }

        public RadarSetupParameters RadarSetupParameters { get; set; }
    }
}
