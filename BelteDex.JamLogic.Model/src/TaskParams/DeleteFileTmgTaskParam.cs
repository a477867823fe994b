/*
 * Names one file by Directory and FileName for a DeleteFileTmg task. Implicit numbering by name
 * makes Directory field 1 and FileName field 2.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class DeleteFileTmgTaskParam : TaskParam
    {
        public DeleteFileTmgTaskParam()
        {
            TaskType = TaskType.DeleteFileTmg;
        }

        public string Directory { get; set; }
        public string FileName { get; set; }
    }
}
