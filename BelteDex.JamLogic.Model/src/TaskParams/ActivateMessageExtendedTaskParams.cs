/*
 * Optional extra settings for message activation, used by both ActivateMessageTaskParam and
 * ActivateMessageTaskParamSlim. It is not a TaskParam and sets no TaskType. Implicit numbering
 * gives Duration 1, MessageNumber 2, MessageType 3, Priority 4, UsesBeacon 5 and UsesPixelService
 * 6.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ActivateMessageExtendedTaskParams
    {
        public ActivateMessageExtendedTaskParams()
        { 
        }

        public DmsMessageMemoryType MessageType { get; set; }
        public int MessageNumber { get; set; }
        public bool UsesBeacon { get; set; }
        public bool UsesPixelService { get; set; }
        public byte Priority { get; set; }
        public int Duration { get; set; }
    }
}
