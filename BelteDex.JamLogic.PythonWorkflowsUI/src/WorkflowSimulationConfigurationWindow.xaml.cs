/*
 * Code-behind for a simulation configuration window that builds its view model from template
 * variables, a previous configuration and a configuration bridge, passing itself in as well.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.PythonWorkflowsUI.ViewModels;
using BelteDex.Controls;

namespace BelteDex.JamLogic.PythonWorkflowsUI
{
    /// <summary>
    /// Interaction logic for WorkflowSimulationConfigurationWindow.xaml
    /// </summary>
    public partial class WorkflowSimulationConfigurationWindow : ExtendedWindow
    {
        public WorkflowSimulationConfigurationWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the XAML components are initialized before
        /// the data context is assigned.
        /// </summary>
        public WorkflowSimulationConfigurationWindow(
            IEnumerable<WorkflowTemplateVariableViewModel> templateVariables,
            WorkflowSimulationConfigurationViewModel oldConfig,
            IWorkflowConfigurationBridge configurationBridge)
            : this()
        {
            this.DataContext = new WorkflowSimulationConfigurationViewModel(this, templateVariables, oldConfig, configurationBridge);
        }
    }
}
