/*
 * Adds a script text to a workflow template and raises Notification.Script only when that text
 * really changes.
 */
#region Usings

using System;
using BelteDex.JamLogic.Model.Constants;

#endregion

namespace BelteDex.JamLogic.Model.Containers;

[Serializable]
[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public class PythonWorkflowTemplate : WorkflowTemplate
{
    #region Constructors

    [ProtoBuf.ProtoIgnore]
    public override ContainerType Type => ContainerType.PythonWorkflowTemplate;

    #endregion

    #region Fields

    private string m_script;

    #endregion

    #region Properties

    public string Script
    {
        get => m_script;

        set
        {
            // The comparison is ordinal and case-sensitive. Because the field starts as null,
            // assigning an empty string still notifies, while assigning null again does not.
            if (string.Equals(m_script, value, StringComparison.Ordinal))
            {
                return;
            }
            m_script = value;
            NotifyChanges(Notification.Script);
        }    
    }

    #endregion
}
