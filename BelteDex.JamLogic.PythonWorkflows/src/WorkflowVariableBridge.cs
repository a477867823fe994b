/*
 * Pairs a workflow variable's untyped object value with an integer sequence exposed through the
 * ValueInSandBox property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Runtime;

namespace BelteDex.JamLogic.PythonWorkflows
{
    public class WorkflowVariableBridge
    {
        public object ValueInWorkflow{ get; set; }
        public IEnumerable<Int32> ValueInSandBox { get; set; }
    }
}
