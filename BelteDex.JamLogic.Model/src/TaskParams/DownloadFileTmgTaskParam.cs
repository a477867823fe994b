/*
 * Names one file by Directory and FileName for a DownloadFileTmg task. TaskResult registers
 * DownloadFileTmgResult under protobuf tag 101.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class DownloadFileTmgTaskParam : TaskParam
    {
        public DownloadFileTmgTaskParam()
        {
            TaskType = TaskType.DownloadFileTmg;
        }

        public string Directory { get; set; }
        public string FileName { get; set; }
    }
}
