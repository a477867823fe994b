/*
 * Returns a list of tuples, each holding an int, a TldPhasePlan and a string, from the
 * all-phase-plans task. The constructor tags it TaskType.GetTldAllPhasePlans.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for GetTldAllPhasePlansTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetTldAllPhasePlansResult : TaskResult
    {
        public GetTldAllPhasePlansResult()
        {
            TaskType = TaskType.GetTldAllPhasePlans;
        }

        public List<Tuple<int, TldPhasePlan, string>> PhasePlans { get; set; }
    }
}
