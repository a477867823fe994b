/*
 * Returns the raw bytes from a file download task, tagged TaskType.DownloadFileTmg by its
 * constructor.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing DownloadFileTmgTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class DownloadFileTmgResult : TaskResult
    {
        public DownloadFileTmgResult()
        {
            TaskType = TaskType.DownloadFileTmg;
        }

        /// <summary>
        /// Written as a single protobuf bytes field, and null until the producer assigns it.
        /// </summary>
        public byte[] Result { get; set; }
    }
}
