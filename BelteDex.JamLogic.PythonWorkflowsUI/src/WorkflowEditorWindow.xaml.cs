using System.Windows;
using ICSharpCode.TreeView;
using BelteDex.Controls;
using BelteDex.JamLogic.PythonWorkflows;
using BelteDex.JamLogic.PythonWorkflowsUI.PythonTextEditor;
using BelteDex.JamLogic.PythonWorkflowsUI.ViewModels;

namespace BelteDex.JamLogic.PythonWorkflowsUI
{
    /// <summary>
    /// The workflow template editor: script, variables, output and watch tree. Autocompletion runs
    /// on the debug engine with the editor's variables.
    /// </summary>
    public partial class WorkflowEditorWindow : ExtendedWindow
    {
        public WorkflowEditorWindow()
        {
            InitializeComponent();
        }

        public WorkflowEditorWindow(PythonWorkflowsEngine debugWorkflowsEngine, PythonWorkflowsEngine releaseWorkflowsEngine, PythonWorkflowsEngine buildWorkflowsEngine, SimulatedLogExtrapolationFactory logsFactory, IWorkflowConfigurationBridge configurationBridge)
            : this()
        {
            var viewModel = new WorkflowEditorViewModel(debugWorkflowsEngine, releaseWorkflowsEngine, buildWorkflowsEngine, logsFactory, configurationBridge) { Window = this };
            ScriptEditor.CompletionProvider = new PythonCompletionDataProvider(ScriptEditor, debugWorkflowsEngine) { Variables = viewModel.TemplateVariables };
            DataContext = viewModel;
            Closed += (_, _) => viewModel.Dispose();
        }

        /// <summary>
        /// A selected watch node loads its members and opens.
        /// </summary>
        private void OnWatchSelected(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue is SharpTreeNode node)
            {
                node.EnsureLazyChildren();
                node.IsExpanded = true;
            }
        }
    }
}
