/*
 * Tests PythonWorkflowsEngine as built by FakeFactory. The checks cover running a script after the
 * standard header, loading template workflows by id and file workflows by name from a folder,
 * passing workflow variables in, keeping a store across runs, evaluating an expression in an
 * earlier scope, and formatting errors as Python tracebacks. RunScript and RunExpression return
 * tuples: Item2 is the scope, and for an expression Item1 is the value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.PythonWorkflows;

namespace BelteDex.Tests.PythonWorkflows
{
    public class PythonWorkflowsEngineTests
    {
        /// <summary>
        /// The header is put in front of scripts that use LINQ calls, the model names or "it".
        /// Plain arithmetic scripts below run without it.
        /// </summary>
        private const string H = PythonWorkflowsEngine.ScriptHeader;
        private static readonly IDictionary<string, WorkflowVariableBridge> NoVariables = new Dictionary<string, WorkflowVariableBridge>();

        [Fact]
        public void CreatedEngineRunsTheHeaderWithLinqAndModelNames()
        {
            var engine = new FakeFactory().CreateEngine();

            // After the header, LINQ extension methods work on a Python list: two values are above
            // 1, so n is 2.
            var scope = engine.RunScript(H + "n = [3, 1, 2].Where(lambda v: v > 1).Count()\nt = DeviceLogType.Status", NoVariables, DateTime.Now, DateTime.UtcNow, false).Item2;

            Assert.Equal(2, scope.GetVariable<int>("n"));
            // A model name used in Python evaluates to the real .NET enum value.
            Assert.Equal(BelteDex.JamLogic.Model.Constants.DeviceLogType.Status, scope.GetVariable("t"));
        }

        [Fact]
        public void TemplateWorkflowRunsWithVariablesAndSharesTheStoreBetweenRuns()
        {
            var engine = new FakeFactory().CreateEngine();
            // On the first run GetVariable returns nothing, so "or 0" starts the count at 0. Each
            // run then adds limit, which is 5.
            var template = new PythonWorkflowTemplate { Id = 7, Name = "count", Script = H + "n = (it.GetVariable('n') or 0) + limit\nit.SetVariable('n', n)" };
            var variables = new Dictionary<string, WorkflowVariableBridge> { { "limit", new WorkflowVariableBridge { ValueInWorkflow = 5 } } };
            var store = new Dictionary<string, object>();

            // With the second argument false, RunWorkflow returns null. The final n of 10 (two
            // runs of +5) shows this call ran nothing and left the store untouched.
            engine.LoadWorkflow(template, false);
            Assert.Null(engine.RunWorkflow(7, variables, store, DateTime.Now, DateTime.UtcNow, false));

            engine.LoadWorkflow(template, true);
            engine.RunWorkflow(7, variables, store, DateTime.Now, DateTime.UtcNow, false);
            var scope = engine.RunWorkflow(7, variables, store, DateTime.Now, DateTime.UtcNow, false);

            Assert.Equal(10, scope.GetVariable<int>("n"));
            // The script saved n through it.SetVariable into the caller's store, and the next run
            // picked it up from there.
            Assert.Equal(10, store["n"]);
        }

        [Fact]
        public void FileWorkflowLoadsFromTheTemplateFolder()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            // "signs[1]" picks 20 from the sandbox values {10, 20, 30}, and FakeLogProvider names
            // it "device 20".
            File.WriteAllText(Path.Combine(folder, "swz.py"), H + "name = it.GetDeviceName('signs[1]')");
            // A file with a syntax error sits in the same folder. Loading "swz" still succeeds, so
            // files are compiled only when loaded by name.
            File.WriteAllText(Path.Combine(folder, "bad.py"), "def f(:\n  pass");
            var engine = new FakeFactory().CreateEngine(folder);

            engine.LoadWorkflow("swz", true);
            // This run passes a null store.
            var scope = engine.RunWorkflow("swz", FakeFactory.Signs(), null, DateTime.Now, DateTime.UtcNow, false);

            Assert.Equal("device 20", scope.GetVariable<string>("name"));
            // Assert.Throws needs the exact type, so the engine throws System.Exception itself,
            // with the Python error name in its message.
            var error = Assert.Throws<Exception>(() => engine.LoadWorkflow("bad", true));
            Assert.Contains("SyntaxError", error.Message);
        }

        [Fact]
        public void ScriptAndExpressionReturnTheirScopeAndValue()
        {
            var engine = new FakeFactory().CreateEngine();
            var variables = new Dictionary<string, WorkflowVariableBridge> { { "x", new WorkflowVariableBridge { ValueInWorkflow = 4 } } };

            var script = engine.RunScript("y = x * 2", variables, DateTime.Now, DateTime.UtcNow, false);
            // The expression runs in the script's scope, where y is 8 and x is 4, giving 12. The
            // engine returns that same scope object.
            var expression = engine.RunExpression("y + x", script.Item2, variables);

            Assert.Equal(8, script.Item2.GetVariable<int>("y"));
            Assert.Equal(12, expression.Item1);
            Assert.Same(script.Item2, expression.Item2);
        }

        [Fact]
        public void CompileAndRuntimeErrorsAreFormattedAsPythonTracebacks()
        {
            var engine = new FakeFactory().CreateEngine();
            // Record.Exception captures the exception so it can be formatted, instead of failing
            // the test.
            var compile = Record.Exception(() => engine.LoadWorkflow(new PythonWorkflowTemplate { Id = 1, Name = "broken", Script = "if x\n" }, true));
            var runtime = Record.Exception(() => engine.RunScript("a = 1\nb = a / 0", NoVariables, DateTime.Now, DateTime.UtcNow, false));

            Assert.Contains("SyntaxError", engine.FormatException(compile));
            // The formatted compile error names the template.
            Assert.Contains("broken", engine.FormatException(compile));
            var trace = engine.FormatException(runtime);
            Assert.StartsWith("Traceback (most recent call last):", trace);
            // The division by zero is on the script's second line.
            Assert.Contains("line 2", trace);
            Assert.Contains("ZeroDivisionError", trace);
        }
    }
}
