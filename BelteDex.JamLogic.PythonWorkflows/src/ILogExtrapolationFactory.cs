/*
 * Contract that builds a LogExtrapolationExpressionBase from a variable dictionary and workflow
 * id, then supplies action sets for it, with a settable clock and workflow id.
 */
using System;
using System.Collections.Generic;

namespace BelteDex.JamLogic.PythonWorkflows
{
    public interface ILogExtrapolationFactory
    {
        LogExtrapolationExpressionBase Create(IDictionary<string, Object> variablesContainer, int workflowId);
        IWorkflowActions GetActions(IDictionary<string,WorkflowVariableBridge> variables,LogExtrapolationExpressionBase logExtrapolationBase);

        /// <summary>
        /// Takes the same inputs as GetActions but returns the separate waitable action set.
        /// </summary>
        IWorkflowActions GetWaitableActions(IDictionary<string,WorkflowVariableBridge> variables,LogExtrapolationExpressionBase logExtrapolationBase);

        DateTime Now { get; set; }
        DateTime UtcNow { get; set; }
        int WorkflowId { get; set; }
    }
}
