/*
 * Hosts a single IronPython engine shared by all instances. It compiles workflow scripts into two
 * caches, one keyed by template id and one by file name, and runs them in new scopes. Each cache
 * has its own lock. The lock is held while compiling and while looking up, but not while
 * executing. Before any script runs, InitializeScope sets "it" to a freshly built SandBox and then
 * adds each workflow variable to the scope. Building the sandbox also hands the new log
 * extrapolation to the provider of the shared AqwAlgorithm.
 */
using IronPython.Hosting;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Interfaces;
using BelteDex.JamLogic.Model.Utilities;
using BelteDex.JamLogic.Model.Utilities.Methods;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.PythonWorkflows
{
	public class PythonWorkflowsEngine
	{
		/// <summary>
		/// Prepended to every scope on engine creation so scripts see the beltedex module and Linq
		/// extension methods without importing them.
		/// </summary>
		public const string ScriptHeader =
			"import clr" + "\n" +
			"from beltedex import *" + "\n" +
			"clr.ImportExtensions(Linq)" + "\n" +
			"\n";

		/// <summary>
		/// Created once by CreateEngine and reused by every instance of this class.
		/// </summary>
		private static ScriptEngine _engine;

		private readonly ILogExtrapolationFactory _logExtrapolationFactory;
		private readonly AqwAlgorithm _aqwAlgorithm;
		private readonly string _swzTemplatePath;
		private readonly object _compiledWorkflowsLock = new object();
		private readonly Dictionary<int, CompiledCode> _compiledWorkflows = new Dictionary<int, CompiledCode>();

		private readonly object _compiledWorkflowsFilesLock = new object();
		private readonly Dictionary<string, CompiledCode> _compiledWorkflowsFiles = new Dictionary<string, CompiledCode>();

		public PythonWorkflowsEngine(ILogExtrapolationFactory logExtrapolationFactory, AqwAlgorithm aqwAlgorithm, string swzTemplatePath)
		{
			_logExtrapolationFactory = logExtrapolationFactory;
			// Does nothing if an earlier instance already created the engine.
			CreateEngine();
			_aqwAlgorithm = aqwAlgorithm;
			_swzTemplatePath = swzTemplatePath;
		}

		public static void CreateEngine()
		{
			if (_engine != null)
				return;
			// The engine is configured with the LightweightScopes option.
			var engine = Python.CreateEngine(new Dictionary<string, object>()
			{
				{ "LightweightScopes", true }
			});
			((IronPython.Compiler.PythonCompilerOptions)engine.GetCompilerOptions()).Module &= ~IronPython.Runtime.ModuleOptions.Optimized;
			// Scripts can import modules from the PythonScripts folder under the application base
			// directory.
			engine.SetSearchPaths(new[] { AppDomain.CurrentDomain.BaseDirectory + @"PythonScripts" });
			var script = engine.CreateScriptSourceFromString(ScriptHeader, SourceCodeKind.Statements);
			// The header runs once against a scope that is not kept. Only after that is the engine
			// stored in _engine.
			script.Execute(engine.CreateScope());
			_engine = engine;
		}

		public void LoadWorkflow(PythonWorkflowTemplate workflow, bool force)
		{
			lock (_compiledWorkflowsLock)
			{
				// A call with force set to false recompiles only workflows that are already
				// cached; force is what adds a new id.
				var keyExists = _compiledWorkflows.Keys.Contains(workflow.Id);
				if (!force && !keyExists)
					return;

				// Compile errors from this overload reach the caller unwrapped, unlike the
				// file-based overload.
				var compiled = _engine.CreateScriptSourceFromString(workflow.Script, workflow.Name).Compile();
				if (keyExists)
				{
					_compiledWorkflows[workflow.Id] = compiled;
				}
				else
				{
					_compiledWorkflows.Add(workflow.Id, compiled);
				}
			}
		}

		public void LoadWorkflow(string workflow, bool force)
		{
			lock (_compiledWorkflowsFilesLock)
			{
				var keyExists = _compiledWorkflowsFiles.Keys.Contains(workflow);
				if (!force && !keyExists)
					return;
				// For example, a template path "tpl" and workflow "jam" give "tpl/jam.py" when the
				// separator is '/'. The file is read while the lock is held.
				var path = _swzTemplatePath + Path.DirectorySeparatorChar + workflow + ".py";
				var script = File.ReadAllText(path);
				var source = _engine.CreateScriptSourceFromString(script, workflow);
				CompiledCode compiled;

				try
				{
					compiled = source.Compile();
				}
				catch (Exception ex)
				{
					// Replaces the message with the engine's Python-formatted text and keeps the
					// original exception as the inner exception.
					throw new Exception(FormatException(ex), ex);
				}

				if (keyExists)
				{
					_compiledWorkflowsFiles[workflow] = compiled;
				}
				else
				{
					_compiledWorkflowsFiles.Add(workflow, compiled);
				}
			}
		}

		public string FormatException(Exception x)
		{
			return _engine.GetService<ExceptionOperations>().FormatException(x);
		}

		private Tuple<object, ScriptScope> RunForSourceKind(string script, ScriptScope scope, IDictionary<string, WorkflowVariableBridge> variables, SourceCodeKind kind, DateTime now, DateTime utcNow, bool debug)
		{
			// Ad hoc scripts get no variables container and the default workflow id 0.
			InitializeScope(scope, variables, null, now, utcNow, debug);
			var source = _engine.CreateScriptSourceFromString(script, kind);
			var r = source.Execute(scope);
			// The scope is returned along with the result so that callers can read the variables
			// the script set.
			return Tuple.Create<object, ScriptScope>(r, scope);
		}

		private void InitializeScope(ScriptScope scope, IDictionary<string, WorkflowVariableBridge> variables, IDictionary<string, object> variablesContainer, DateTime now, DateTime utcNow, bool debug, int workflowId = 0)
		{
			// "it" is set before the variables, so a workflow variable named "it" replaces the
			// sandbox in the scope.
			scope.SetVariable("it", CreateSandBox(variables, variablesContainer, now, utcNow, debug, workflowId));
			foreach (var variable in variables)
			{
				scope.SetVariable(variable.Key, SerializableClone.Clone<object>(variable.Value.ValueInWorkflow));
			}
		}

		private SandBox CreateSandBox(IDictionary<string, WorkflowVariableBridge> variables, IDictionary<string, object> variablesContainer, DateTime now, DateTime utcNow, bool debug, int workflowId)
		{
			var logExtrapolation = _logExtrapolationFactory.Create(variablesContainer, workflowId);
			// Changes the state of the shared AqwAlgorithm provider each time a scope is
			// initialized.
			_aqwAlgorithm.GetProvider().SetLogExtrapolation(logExtrapolation);
			return new SandBox(logExtrapolation, _logExtrapolationFactory.GetActions(variables, logExtrapolation), _logExtrapolationFactory.GetWaitableActions(variables, logExtrapolation), variables, _aqwAlgorithm, now, utcNow, debug);
		}

		public Tuple<object, ScriptScope> RunExpression(string script, ScriptScope scope, IDictionary<string, WorkflowVariableBridge> variables)
		{
			// A scope passed in is reused, but InitializeScope resets "it" and the variables in it
			// on every call.
			if (scope == null)
				scope = _engine.CreateScope();
			// Expressions always run in debug mode with the current local and UTC times.
			return RunForSourceKind(script, scope, variables, SourceCodeKind.Expression, DateTime.Now, DateTime.UtcNow, true);
		}

		public Tuple<object, ScriptScope> RunScript(string script, IDictionary<string, WorkflowVariableBridge> variables, DateTime now, DateTime utcNow, bool debug)
		{
			var scope = _engine.CreateScope();
			return RunForSourceKind(script, scope, variables, SourceCodeKind.Statements, now, utcNow, debug);
		}

		public ScriptScope RunWorkflow(int workflowTemplateId, IDictionary<string, WorkflowVariableBridge> variables, IDictionary<string, object> variablesContainer, DateTime now, DateTime utcNow, bool debug, int workflowId = 0)
		{
			CompiledCode compiledCode;
			// The lock covers only the lookup. Concurrent runs share one CompiledCode, and each
			// run gets its own scope.
			lock (_compiledWorkflowsLock)
			{
				if (!_compiledWorkflows.TryGetValue(workflowTemplateId, out compiledCode))
					return null;
			}

			var scope = _engine.CreateScope();
			InitializeScope(scope, variables, variablesContainer, now, utcNow, debug, workflowId);
			RunWorkflowInternal(compiledCode, scope);
			return scope;
		}

		public ScriptScope RunWorkflow(string workflowTemplateFileName, IDictionary<string, WorkflowVariableBridge> variables, IDictionary<string, object> variablesContainer, DateTime now, DateTime utcNow, bool debug, int workflowId = 0)
		{
			CompiledCode compiledCode;
			lock (_compiledWorkflowsFilesLock)
			{
				// Returns null when the file name has not been loaded, in the same way as the
				// id-based overload.
				if (!_compiledWorkflowsFiles.TryGetValue(workflowTemplateFileName, out compiledCode))
					return null;
			}

			var scope = _engine.CreateScope();
			InitializeScope(scope, variables, variablesContainer, now, utcNow, debug, workflowId);
			RunWorkflowInternal(compiledCode, scope);
			return scope;
		}

		private static void RunWorkflowInternal(CompiledCode compiledCode, ScriptScope scriptScope)
		{
			compiledCode.Execute(scriptScope);
		}
	}
}
