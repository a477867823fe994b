/*
 * Names the Directory whose files a GetFilesOfDirectoryTmg task should list. TaskResult registers
 * GetFilesOfDirectoryTmgResult under protobuf tag 109.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetFilesOfDirectoryTmgTaskParam : TaskParam
    {
        public GetFilesOfDirectoryTmgTaskParam()
        {
            TaskType = TaskType.GetFilesOfDirectoryTmg;
        }

        public string Directory { get; set; }
    }
}
