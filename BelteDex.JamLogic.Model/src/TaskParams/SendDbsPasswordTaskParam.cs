/*
 * Carries a Password string and a DbsMode for a SendDbsPassword task. Both are public, so both are
 * serialized, as implicit fields Mode 1 and Password 2.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SendDbsPasswordTaskParam : TaskParam
    {
        public SendDbsPasswordTaskParam() 
        { 
            TaskType = TaskType.SendDbsPassword;
        }

        public string Password { get; set; }
        public DbsMode Mode {get;set; }
    }
}
