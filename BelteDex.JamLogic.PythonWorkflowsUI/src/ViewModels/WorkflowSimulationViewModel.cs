/*
 * Runs a Python workflow script over a simulated time range on a background thread, and exposes
 * progress, cancellation and a results table for binding. The constructor stores its inputs and at
 * once schedules SimulationLoop on a new thread. The loop fills the shared
 * SimulatedLogExtrapolationFactory with logs and clock values and loads the script once. For each
 * period step it adds a result row, runs the workflow with variables rebuilt by BuildVariableList,
 * and advances the factory's clocks. Busy gates the loop, and Results is assigned only when the
 * loop ends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reactive.Concurrency;
using System.Windows;
using ReactiveUI;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.PythonWorkflows;

namespace BelteDex.JamLogic.PythonWorkflowsUI.ViewModels
{
    public class WorkflowSimulationViewModel : ReactiveObject
    {
        private readonly WorkflowSimulationConfigurationViewModel _config;
        private readonly PythonWorkflowsEngine _workflowsEngine;
        private readonly IEnumerable<WorkflowTemplateVariableViewModel> _variables;
        /// <summary>
        /// The loop writes this factory's results, logs and clock fields before and between engine
        /// calls.
        /// </summary>
        private readonly SimulatedLogExtrapolationFactory _logsFactory;
        private readonly string _script;
        private int _minimum;
        private int _maximum;
        private int _value;
        private string _progressText = string.Empty;
        private DataTable _results;
        /// <summary>
        /// Starts true, so the view shows the simulation as running before the background loop sets
        /// anything.
        /// </summary>
        private bool _busy = true;

        public WorkflowSimulationViewModel(WorkflowSimulationConfigurationViewModel config, PythonWorkflowsEngine workflowsEngine, IEnumerable<WorkflowTemplateVariableViewModel> variables, SimulatedLogExtrapolationFactory logsFactory, string script)
        {
            _config = config;
            _workflowsEngine = workflowsEngine;
            _variables = config.Variables;
            _logsFactory = logsFactory;
            _script = script;
            // Only clears Busy. The loop checks Busy before each step, so a run in progress
            // finishes its current step first.
            CancelSimulation = ReactiveCommand.Create(() => { Busy = false; });
            // A zero delay on NewThreadScheduler starts the loop at once on its own thread.
            // Property change notifications are therefore raised from that thread.
            NewThreadScheduler.Default.Schedule(TimeSpan.FromSeconds(0), SimulationLoop);
        }

        public int Minimum
        {
            get => _minimum;
            set => this.RaiseAndSetIfChanged(ref _minimum, value);
        }

        public int Maximum
        {
            get => _maximum;
            set => this.RaiseAndSetIfChanged(ref _maximum, value);
        }

        public int Value
        {
            get => _value;
            set => this.RaiseAndSetIfChanged(ref _value, value);
        }

        public string ProgressText
        {
            get => _progressText;
            set => this.RaiseAndSetIfChanged(ref _progressText, value);
        }

        public bool Busy
        {
            get => _busy;
            set => this.RaiseAndSetIfChanged(ref _busy, value);
        }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> CancelSimulation { get; protected set; }

        public DataTable Results
        {
            get => _results;
            set => this.RaiseAndSetIfChanged(ref _results, value);
        }

        private void SimulationLoop()
        {
            try
            {
                _logsFactory.SimulationResults = new SimulationResults();
                _logsFactory.DeviceLogs = _config.Logs;
                _logsFactory.StartTime = WorkflowSimulationConfigurationViewModel.ConfigurationBridge.ToUtcTime(_config.From.Value);
                _logsFactory.CurrentTime = WorkflowSimulationConfigurationViewModel.ConfigurationBridge.ToUtcTime(_config.From.Value);
                var workflowVariables = new Dictionary<string, object>();

                var finishTime = WorkflowSimulationConfigurationViewModel.ConfigurationBridge.ToUtcTime(_config.To.Value);
                // Drops the seconds of the end time, so 10:05:42 becomes 10:05:00, and the last
                // step falls on a whole minute.
                finishTime = finishTime.AddSeconds(-finishTime.Second);

                var workflowTemplate = new PythonWorkflowTemplate { Id = 0, Script = _script };

                Value = 0;
                // Counts whole periods between start and end. For example, a 10:00 to 11:00 range
                // with a 15 minute Period gives 4.
                Maximum = (int)((finishTime - _logsFactory.StartTime).TotalSeconds / _config.Period.TotalSeconds);

                _workflowsEngine.LoadWorkflow(workflowTemplate, true);

                Busy = true;
                // Sets the factory's Now and UtcNow to the first step's time before any run, so
                // the script sees a clock that matches the first row.
                _logsFactory.Now = WorkflowSimulationConfigurationViewModel.ConfigurationBridge.ToLocalTime(_logsFactory.StartTime);
                _logsFactory.UtcNow = WorkflowSimulationConfigurationViewModel.ConfigurationBridge.ToUtcTime(_logsFactory.Now);

                // Includes a step at finishTime itself. Clearing Busy ends the loop early.
                while (_logsFactory.CurrentTime <= finishTime && Busy)
                {
                    // The SetField calls that follow write into the row added here, so this must
                    // come first in each step.
                    _logsFactory.SimulationResults.NewRow();
                    var localTime = WorkflowSimulationConfigurationViewModel.ConfigurationBridge.ToLocalTime(_logsFactory.CurrentTime);
                    _logsFactory.SimulationResults.SetField(LocalizationResource.DateTime, localTime);
                    ProgressText = $"{localTime} / {_config.To}";
                    try
                    {
                        // BuildVariableList is called inside this try, so a constant that fails to
                        // parse is recorded as that step's exception rather than ending the
                        // simulation. The same workflowVariables dictionary is passed to every
                        // run.
                        _workflowsEngine.RunWorkflow(workflowTemplate.Id, BuildVariableList(_variables, false), workflowVariables, localTime, WorkflowSimulationConfigurationViewModel.ConfigurationBridge.ToUtcTime(localTime), true);
                    }
                    catch (Exception exc)
                    {
                        _logsFactory.SimulationResults.SetField(LocalizationResource.Exception, _workflowsEngine.FormatException(exc));
                    }
                    // The clocks move forward after the run, so Now and UtcNow already hold the
                    // next step's time when the loop condition is checked again.
                    _logsFactory.CurrentTime = _logsFactory.CurrentTime.Add(_config.Period);
                    _logsFactory.Now = WorkflowSimulationConfigurationViewModel.ConfigurationBridge.ToLocalTime(_logsFactory.CurrentTime);
                    _logsFactory.UtcNow = WorkflowSimulationConfigurationViewModel.ConfigurationBridge.ToUtcTime(_logsFactory.Now);
                    Value++;
                }

                // After a cancel, this holds only the rows produced before the stop.
                Results = _logsFactory.SimulationResults.Value;
                Busy = false;
            }
            catch (Exception exc)
            {
                // Catches failures outside the per-step catch, such as one from LoadWorkflow. On
                // this path Results is not assigned.
                MessageBox.Show(exc.Message, LocalizationResource.Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Converts each template variable into a bridge keyed by its name. Entity-like types pass
        /// their name to the workflow and their value ids to the sandbox. Other types pass their
        /// Constant, parsed with the invariant culture where a conversion applies.
        /// </summary>
        public static IDictionary<string, WorkflowVariableBridge> BuildVariableList(IEnumerable<WorkflowTemplateVariableViewModel> templateVariables, bool isSimulated)
        {
            var sandBox = new Dictionary<string, WorkflowVariableBridge>();
            foreach (var variable in templateVariables)
            {
                var v = new WorkflowVariableBridge();
                switch (variable.Type)
                {
                    case "Device":
                    case "Radar":
                    case "Route":
                    case "Vms":
                    case "Har":
                    case "Message":
                    case "FolderAQW":
                        v.ValueInWorkflow = variable.Name;
                        // The sandbox side receives an array of the selected items' Id values.
                        v.ValueInSandBox = variable.Values.Select(t => t.Id).ToArray();
                        break;
                    case "MailingList":
                    case "HarAudio":
                        v.ValueInWorkflow = variable.Constant;
                        break;
                    case "System.Int32":
                        v.ValueInWorkflow = int.Parse(variable.Constant, CultureInfo.InvariantCulture);
                        break;
                    case "System.Double":
                        v.ValueInWorkflow = double.Parse(variable.Constant, CultureInfo.InvariantCulture);
                        break;
                    case "System.String":
                        v.ValueInWorkflow = variable.Constant;
                        break;
                    case "System.DateTime":
                        // With the invariant culture, a value such as "2020-01-31 08:00" parses
                        // the same way on any machine.
                        v.ValueInWorkflow = DateTime.Parse(variable.Constant, CultureInfo.InvariantCulture);
                        break;
                    case "System.Uri":
                        // The Uri constructor throws UriFormatException for a relative or
                        // malformed string.
                        v.ValueInWorkflow = new Uri(variable.Constant);
                        break;
                    case "System.Boolean":
                        v.ValueInWorkflow = bool.Parse(variable.Constant);
                        break;
                }
                // Dictionary.Add throws ArgumentException on a duplicate name. A type matched by
                // no case is still added, with its bridge left unset.
                sandBox.Add(variable.Name, v);
            }
            return sandBox;
        }
    }
}
