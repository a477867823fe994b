/*
 * Describes a DelayedActivation task as a last step and a next step, each with a MemoryMode, a
 * ContainerBase action and an int run date, plus a program id and description. Implicit numbering
 * by name puts the Last members at fields 1 to 3, the Next members at 4 to 6, ProgramDescription
 * at 7 and ProgramId at 8.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.VIP16.SpeedTrailer;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class DelayedActivationTaskParam : TaskParam
    {
        public DelayedActivationTaskParam() { TaskType = TaskType.DelayedActivation; }

        public MemoryMode LastMemoryMode { get; set; }
        public MemoryMode NextMemoryMode { get; set; }
        public ContainerBase LastAction { get; set; }
        public ContainerBase NextAction { get; set; }
        public int NextRunDate { get; set; }
        public int LastRunDate { get; set; }
        public int ProgramId { get; set; }
        public string ProgramDescription { get; set; }
    }
}
