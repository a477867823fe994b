/*
 * Carries raw log bytes for an ImportUsbRadarLogs task. RawLogs goes on the wire as one
 * length-prefixed bytes field.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ImportUsbRadarLogsTaskParam : TaskParam
    {
        public ImportUsbRadarLogsTaskParam()
        {
            TaskType = TaskType.ImportUsbRadarLogs;
        }

        public byte[] RawLogs { get; set; }
    }
}
