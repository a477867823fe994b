/*
 * Holds the worker presence alarm mode, sets the inherited Type in its constructor, and reports
 * mode changes through RaiseChanged with the options key.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.AlarmSettings
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public class WorkerPresenceAlarmSetting : AlarmSetting
    {
        private WorkerPresenceAlarmMode options;

        public WorkerPresenceAlarmSetting()
        {
            Type = AlarmType.WorkerPresence;
        }

        public WorkerPresenceAlarmMode Options
        {
            get
            {
                return options;
            }
            set
            {
                // Assigning the mode already held returns early, so RaiseChanged fires only on a
                // real change.
                if (options == value)
                {
                    return;
                }

                options = value;
                RaiseChanged(Settings.Options);
            }
        }
    }
}
