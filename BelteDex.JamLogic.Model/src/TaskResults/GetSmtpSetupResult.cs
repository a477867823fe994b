/*
 * Returns SMTP server information and a sequence of email address strings from the SMTP setup
 * task. The constructor sets TaskType.GetSetupSmtp.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetSmtpSetupTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetSmtpSetupResult : TaskResult
    {
        public GetSmtpSetupResult()
        {
            TaskType = TaskType.GetSetupSmtp;
        }

        public SmtpServerInfos ServerInfos { get; set; }

        public IEnumerable<string> Emails { get; set; }
    }
}
