using System;

namespace BelteDex
{
    /// <summary>
    /// The two communication-status flags of an action kind: the first is set for actions the
    /// system runs by itself (automation runs, password checks), the second for communication
    /// events (session, fault, task start/done/override).
    /// In the root namespace, so the enum files see it without a using directive.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ActionCommStatusAttribute : Attribute
    {
        public ActionCommStatusAttribute(bool isSystemAction, bool isCommunicationEvent)
        {
            IsSystemAction = isSystemAction;
            IsCommunicationEvent = isCommunicationEvent;
        }

        public bool IsSystemAction { get; }

        public bool IsCommunicationEvent { get; }
    }
}
