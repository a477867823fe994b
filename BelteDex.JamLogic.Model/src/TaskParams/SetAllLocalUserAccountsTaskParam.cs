/*
 * Carries local user accounts as a string-to-string dictionary. A Dictionary cannot hold duplicate
 * keys, and an empty one reads back as null after a protobuf round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SetAllLocalUserAccountsTaskParam : TaskParam
    {
        public SetAllLocalUserAccountsTaskParam()
        {
            TaskType = TaskType.SetAllLocalUserAccounts;
        }

        public Dictionary<string, string> Accounts { get; set; }
    }
}
