/*
 * Code-behind for the workflow simulation window: the constructor with arguments builds a
 * WorkflowSimulationViewModel from them and sets it as DataContext.
 */
using System.Collections.Generic;
using System.Windows;
using BelteDex.Controls;
using BelteDex.JamLogic.PythonWorkflows;
using BelteDex.JamLogic.PythonWorkflowsUI.ViewModels;

namespace BelteDex.JamLogic.PythonWorkflowsUI
{
    /// <summary>
    /// Interaction logic for WorkflowSimulationWindow.xaml
    /// </summary>
    public partial class WorkflowSimulationWindow : ExtendedWindow
    {
        public WorkflowSimulationWindow()
        {
            InitializeComponent();

            // Reactivates the owning window as this one closes, so focus goes back to it; a window
            // without an owner skips this.
            Closing += (sender, args) =>
            {
                if (Owner != null)
                {
                    Owner.Activate();
                }
            };
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the XAML is loaded and the closing
        /// handler attached before DataContext is set.
        /// </summary>
        public WorkflowSimulationWindow(
            WorkflowSimulationConfigurationViewModel config, 
            PythonWorkflowsEngine workflowsEngine, 
            IEnumerable<WorkflowTemplateVariableViewModel> variables,
            SimulatedLogExtrapolationFactory logsFactory,
            string script) : this()
        {
            DataContext = new WorkflowSimulationViewModel(
                config,
                workflowsEngine, 
                variables,
                logsFactory,
                script);
        }
    }
}
