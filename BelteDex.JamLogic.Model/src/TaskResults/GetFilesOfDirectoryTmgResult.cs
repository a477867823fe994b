/*
 * Returns a list of Triplet<int, string, string> entries from a directory listing task, tagged
 * TaskType.GetFilesOfDirectoryTmg by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetFilesOfDirectoryTmgTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetFilesOfDirectoryTmgResult : TaskResult
    {
        public GetFilesOfDirectoryTmgResult()
        {
            TaskType = TaskType.GetFilesOfDirectoryTmg;
        }

        /// <summary>
        /// This class does not order, validate or deduplicate the entries. They arrive exactly as
        /// the producer filled them.
        /// </summary>
        public List<Triplet<int, string, string>> Result { get; set; }
    }
}
