/*
 * Supplies autocompletion entries and documentation text for a Python editor by evaluating code
 * fragments through an IronPython-backed workflow engine. PythonCompletionDataProvider takes the
 * trailing token of the current line and asks the engine for its .NET type. It then either
 * reflects over that CLR type or falls back to Python's __builtins__, the script scope's variable
 * names, or dir() of the token. Before any evaluation it assigns the editor's text to CurrentText,
 * which re-runs the script only when the text changed and keeps the resulting scope in _scope for
 * later expressions. Each PythonCompletionData keeps the stub it came from, which
 * GenerateDescription turns into a __doc__ lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.CodeCompletion;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using IronPython.Hosting;
using IronPython.Runtime;
using Microsoft.Scripting.Hosting;
using BelteDex.JamLogic.PythonWorkflows;
using BelteDex.JamLogic.PythonWorkflowsUI.ViewModels;

namespace BelteDex.JamLogic.PythonWorkflowsUI.PythonTextEditor;

public class PythonCompletionData : ICompletionData
{

    public PythonCompletionData(string text, string stub, bool? isInstance)
    {
        Text = text;
        Stub = stub;
        IsInstance = isInstance;
    }

    public ImageSource Image => null!;

    public string Text { get; private set; }
    public string Stub { get; private set; }
    public bool? IsInstance { get; private set; } //если null, то не знаем про этот сатуб

    public object Content => Text;

    public object Description => "Not available";

    public double Priority => 0.0;

    public void Complete(TextArea textArea, ISegment completionSegment,
        EventArgs insertionRequestEventArgs)
    {
        // Replaces the whole typed segment with Text, so the partial word is overwritten rather
        // than appended to.
        textArea.Document.Replace(completionSegment, Text);
    }

}

public delegate void DescriptionUpdateDelegate(string descriptionText);

public class PythonCompletionDataProvider
{
    private readonly PythonTextEditor _editor;
    private readonly PythonWorkflowsEngine _engine;
    private ScriptScope? _scope;

    /// <summary>
    /// Raised while the engine evaluates completion or description expressions and lowered
    /// afterwards; volatile so a read on another thread sees the latest write.
    /// </summary>
    internal volatile bool AutocompletionInProgress;
    private string _currentText = string.Empty;

    /// <summary>
    /// Write-only; an unchanged text skips re-running the script. _currentText is stored before the
    /// run, so a script that throws is not retried until the text changes, and _scope keeps the
    /// scope from the last successful run.
    /// </summary>
    private string CurrentText
    {
        set
        {
            if (_currentText == value) return;
            _currentText = value;
            try
            {
                (_, _scope) = _engine.RunScript(_currentText, WorkflowSimulationViewModel.BuildVariableList(Variables, true), DateTime.UtcNow,
                    DateTime.UtcNow, true);
            }
            catch
            {
                //ignored
            }
        }
    }


    public IEnumerable<WorkflowTemplateVariableViewModel>? Variables { get; set; }

    public PythonCompletionDataProvider(PythonTextEditor editor, PythonWorkflowsEngine scriptEngine)
    {
        _editor = editor;
        _engine = scriptEngine;

    }
    /// <summary>
    /// Example: for "x=foo(a,obj." GetName yields "x=foo(a,obj", the split on '(' and ',' leaves
    /// "obj", and because the line contains a dot the list comes from dir(obj), unless obj's type
    /// is a CLR type.
    /// </summary>
    public PythonCompletionData[] GenerateCompletionData(string line)
    {
        var items = new List<PythonCompletionData>();
        var name = GetName(line);

        try
        {
            AutocompletionInProgress = true;

            if (!string.IsNullOrWhiteSpace(name))
            {
                // When CurrentChar is below the name's length, the name is cut to its first
                // CurrentChar - 1 characters.
                if (_editor.CurrentChar < name?.Length)
                    name = name.Substring(0, _editor.CurrentChar - 1);

                name = name.Trim();

                //checking for a bracket at the end of the stub. It expects object without parameters and without brackets after class name
                if (name.Last() == '(')
                    name = name.Remove(name.Length - 1);

                //if line contain brackets it means that it's function and stub contain a function call with parameters, which we need to handle before  call type(t)
                name = name.Split('(', ',').Last();

            }

            var objType = TryGetType(name);

            // Reflection is used only when the evaluated type has a namespace outside
            // IronPython.Runtime and is not __ComObject; a null type from TryGetType takes the
            // Python branch.
            if (objType?.Namespace != null && !objType.Namespace.Contains("IronPython.Runtime") &&
                objType.Name != "__ComObject")
            {
                //If type is instance of .net objects we should use get the type from CLR
                PopulateFromClrType(items, objType, name);
            }
            else
            {
                // Otherwise we need to do it from Python`s scope_scope
                var variableDictionary = WorkflowSimulationViewModel.BuildVariableList(Variables, true);
                // Refreshes _scope from the editor text so the expressions below see the user's
                // current variables.
                CurrentText = _editor.CurrentText;

                //typing simple text before .
                if (line.IndexOf(".", StringComparison.Ordinal) == -1)
                {
                    //Getting all builtin functions from python.
                    object builtins = _engine.RunExpression("__builtins__", _scope!, variableDictionary).Item1;

                    // Lowered as soon as evaluation returns; the reset after the catch covers the
                    // case where evaluation throws.
                    AutocompletionInProgress = false;

                    // Entries get the stub "__builtins__" with no instance info, so
                    // GenerateDescription looks them up as item.__doc__ directly.
                    if (builtins is PythonDictionary pythonDictionary)
                        items.AddRange(from object member in pythonDictionary.Keys
                            select new PythonCompletionData((string) member, "__builtins__", null));

                    //Getting user declared variable from python scope
                    items.AddRange(from String variable in _scope.GetVariableNames()
                                   select new PythonCompletionData(variable, "scope", null));
                }
                else
                {
                    if (name != null)
                    {
                        var split= name.IndexOf("(", StringComparison.Ordinal);
                        if (split != -1)  name = name.Substring(0, split);
                    }

                    // Example: name "obj" gives "dir(obj)", and each returned member becomes an
                    // entry whose stub is "obj".
                    string expression = "dir(" + name + ")";

                    var dir = _engine.RunExpression(expression, _scope!, variableDictionary).Item1;

                    AutocompletionInProgress = false;

                    if (dir is PythonList list)
                    {
                        items.AddRange(from object member in list
                            select new PythonCompletionData((string) member, name, null));
                    }
                }
            }
        }
        catch
        {
            //ignore
        }
        // Runs on every exit path, including exceptions swallowed above, so the flag never stays
        // raised.
        AutocompletionInProgress = false;

        return items.ToArray();
    }

    /// <summary>
    /// Evaluates name + ".GetType()" in the current scope; returns null when the engine throws or
    /// the result is not a Type.
    /// </summary>
    protected Type TryGetType(string? name)
    {


        var expression = name + ".GetType()";
        object type = null!;

        try
        {
            // Sometimes, iron python can accept the type immediately
            CurrentText = _editor.CurrentText;
            type = _engine.RunExpression(expression, _scope!, WorkflowSimulationViewModel.BuildVariableList(Variables, true)).Item1;
        }
        catch
        {
            //ignored
        }

        return (type as Type)!;
    }

    /// <summary>
    /// Collects public method names except those beginning with get_, set_, add_, remove_ or __,
    /// plus property and field names, sorts them and drops duplicates so overloads appear once.
    /// Every entry uses name as its stub.
    /// </summary>
    protected void PopulateFromClrType(List<PythonCompletionData> items, Type type, string name)
    {
        var completions = new List<string>();

        var methodInfos = type.GetMethods();
        var propertyInfos = type.GetProperties();
        var fieldInfos = type.GetFields();

        foreach (var methodInfoItem in methodInfos)
        {
            //filter out logical methods
            if (methodInfoItem.IsPublic && methodInfoItem.Name.IndexOf("get_", StringComparison.Ordinal) != 0 &&
                methodInfoItem.Name.IndexOf("set_", StringComparison.Ordinal) != 0 &&
                methodInfoItem.Name.IndexOf("add_", StringComparison.Ordinal) != 0 &&
                methodInfoItem.Name.IndexOf("remove_", StringComparison.Ordinal) != 0 &&
                methodInfoItem.Name.IndexOf("__", StringComparison.Ordinal) != 0)
            {
                completions.Add(methodInfoItem.Name);
            }
        }

        completions.AddRange(from propertyInfoItem in propertyInfos select propertyInfoItem.Name);
        completions.AddRange(from fieldInfoItem in fieldInfos select fieldInfoItem.Name);

        completions.Sort();

        var previousEntry = "";
        //removing duplicates
        for (var i = completions.Count - 1; i >= 0; i--)
        {
            if (completions[i] == previousEntry)
            {
                completions.RemoveAt(i);
                continue;
            }

            previousEntry = completions[i];
        }


        items.AddRange(from completion in completions
                       select new PythonCompletionData(completion, name, null));
    }

    /// <summary>
    /// Normalises a docstring: tabs become four spaces, and the smallest indent of the non-blank
    /// lines after the first is removed from those lines. Example: "\n    Sleep.\n      x\n" gives
    /// minimum 4, then ["", "Sleep.", "  x", ""], and with the blank ends dropped returns "Sleep."
    /// and "  x" joined by a newline. Null returns an empty string.
    /// </summary>
    private static string TrimDocString(string docString)
    {
        var ret = string.Empty;

        if (docString == null)
            return ret;

        var docLines = docString.Replace("\t", "    ").Split('\n');
        var minLeadingSpaces = int.MaxValue;

        for (var i = 1; i < docLines.Length; i++)
        {
            var trimmedLine = docLines[i].TrimStart(' ');

            if (trimmedLine.Length > 0)
                minLeadingSpaces = Math.Min(minLeadingSpaces, docLines[i].Length - trimmedLine.Length);
        }

        var trimmedDoc = new List<string>
        {
            //might look strange but it occurs commonly when describing builtin methods
            docLines[0].Trim()
        };


        // If every line after the first is blank, the minimum stays int.MaxValue and only the
        // trimmed first line is kept.
        if (minLeadingSpaces < int.MaxValue)
        {

            for (var i = 1; i < docLines.Length; i++)
                trimmedDoc.Add((docLines[i].Length > minLeadingSpaces ? docLines[i].Substring(minLeadingSpaces) : string.Empty).TrimEnd());
        }

        // Only one leading and one trailing blank line are dropped; trimmedDoc always holds at
        // least the first line here.
        if (trimmedDoc[0].Length == 0)
            trimmedDoc.RemoveAt(0);

        if (trimmedDoc.Count > 0 && trimmedDoc.Last().Length == 0)
            trimmedDoc.RemoveAt(trimmedDoc.Count - 1);

        var stringBuilder = new StringBuilder();

        // The last line uses Append, so the result has no trailing newline.
        for (var i = 0; i < trimmedDoc.Count; i++)
        {
            if (i != trimmedDoc.Count - 1)
                stringBuilder.AppendLine(trimmedDoc[i]);
            else
                stringBuilder.Append(trimmedDoc[i]);
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// An empty or null item returns without invoking updateDescription. A failed lookup still
    /// invokes it with an empty string.
    /// </summary>
    public void GenerateDescription(string stub, string item, DescriptionUpdateDelegate updateDescription,
        bool? isInstance)
    {
        var descriptionText = "";

        if (!string.IsNullOrEmpty(item))
        {
            try
            {
                AutocompletionInProgress = true;
                string expression;

                // Anything from the first '(' is dropped, so "sleep(" is looked up as "sleep".
                var split = item.IndexOf("(", StringComparison.Ordinal);
                if (split != -1)
                    item = item.Substring(0,split);

                // With no instance info and a builtin or scope stub, the item is looked up alone.
                // An instance is looked up through its type, and anything else through the stub,
                // e.g. "time.sleep.__doc__".
                if ((stub == "__builtins__" || stub == "scope") && !isInstance.HasValue)
                {
                    expression = item  + ".__doc__";
                }
                else if (isInstance.HasValue && isInstance.Value)
                {
                    expression = "type(" + stub + ")." + item  + ".__doc__"; //trying to get description from instance methods
                }
                else
                {
                    expression = stub + "." + item + ".__doc__";
                }

                // Refreshes _scope so the __doc__ expression is evaluated against the current
                // editor text.
                CurrentText = _editor.CurrentText;

                //Get docs for current editor text
                descriptionText = TrimDocString((string)_engine.RunExpression(expression, _scope, WorkflowSimulationViewModel.BuildVariableList(Variables, true)).Item1);

                AutocompletionInProgress = false;
            }
            catch
            {
                // No doc found for this item
                AutocompletionInProgress = false;
            }

            updateDescription(descriptionText);
        }
    }

    /// <summary>
    /// Tabs become three spaces, the text after the last space is taken, and dots are trimmed from
    /// both ends: "  result = time." gives "time", and "a.b" stays "a.b".
    /// </summary>
    private static string GetName(string text)
    {
        text = text.Replace("\t", "   ");
        var lastSpace = text.LastIndexOf(' ');

        var name = text.Substring(lastSpace + 1).Trim('.'); //Fix: completion with dot in the end, like "time." will cause an exception
        return name;
    }

}
