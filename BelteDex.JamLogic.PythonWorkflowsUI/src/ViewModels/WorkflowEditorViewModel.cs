/*
 * Backs a WPF editor for Python workflow templates. It holds the script in an AvalonEdit document,
 * the template's variables as view models, and commands to create, open, save, run and simulate a
 * template through an IWorkflowConfigurationBridge and three PythonWorkflowsEngine instances.
 * Reactive subscriptions keep IsDirty and IsValid current. Script text is compared with
 * StringHeader, and collection and property changes on the variables mark the editor dirty unless
 * a reload is in progress. Each variable's ValidationObservable feeds OutputErrors, whose IsValid
 * result gates every command except New and Open. Container changes pushed by the bridge reload
 * the open template when its Id matches.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using DynamicData;
using DynamicData.Binding;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.TreeView;
using IronPython.Runtime;
using IronPython.Runtime.Types;
using Microsoft.Scripting.Actions;
using Microsoft.Scripting.Hosting;
using ReactiveUI;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.PythonWorkflows;
using BelteDex.JamLogic.PythonWorkflowsUI.Watch;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.PythonWorkflowsUI.ViewModels
{
    public class WorkflowEditorViewModel : ReactiveObject, IDisposable
    {
        /// <summary>
        /// The five variable type names that denote devices; all five also appear as keys and
        /// values in SystemTypesDictionary.
        /// </summary>
        public static readonly IList<string> DeviceVariableTypes = new[]
        {
            "Device", "Radar", "Vms", "Route", "Har"
        };

        /// <summary>
        /// Maps a type key to its display name. Domain names map to themselves, while CLR types are
        /// keyed by full name, so "System.Int32" maps to "Int". The read-only wrapper makes any
        /// attempt to add or remove entries throw NotSupportedException.
        /// </summary>
        public static readonly IDictionary<string, string> SystemTypesDictionary =
            new ReadOnlyDictionary<string, string>
                (new Dictionary<string, string>
                {
                    { "Message", "Message" },
                    { "Device", "Device" },
                    { "Radar", "Radar" },
                    { "Vms", "Vms" },
                    { "Route", "Route" },
                    { "Har", "Har" },
                    { "FolderAQW", "FolderAQW" },
                    { "MailingList", "MailingList" },
                    { "HarAudio", "HarAudio" },
                    { typeof(int).FullName, "Int" },
                    { typeof(double).FullName, "Double" },
                    { typeof(string).FullName, "String" },
                    { typeof(DateTime).FullName, "DateTime" },
                    { typeof(Uri).FullName, "Uri" },
                    { typeof(bool).FullName, "Bool" },
                });

        /// <summary>
        /// These three subscriptions are created in the constructor and are released by
        /// Dispose(true).
        /// </summary>
        private readonly IDisposable _containerChangedSubscription;
        private readonly IDisposable _templatesPropertySubscription;
        private readonly IDisposable _templatesCollectionChangesSubscription;
        /// <summary>
        /// Used only to format exceptions raised while the script runs; the script itself runs on
        /// the build engine.
        /// </summary>
        private readonly PythonWorkflowsEngine _debugWorkflowsEngine;
        /// <summary>
        /// Handed to each simulation window opened by ExecuteRunSimulation.
        /// </summary>
        private readonly PythonWorkflowsEngine _releaseWorkflowsEngine;
        /// <summary>
        /// Loads and runs the editor's current text when ExecuteScript fires.
        /// </summary>
        private readonly PythonWorkflowsEngine _buildWorkflowsEngine;
        private readonly SimulatedLogExtrapolationFactory _logsFactory;
        /// <summary>
        /// Emits IsValid on each change and serves as the can-execute signal for the gated
        /// commands.
        /// </summary>
        private readonly IObservable<bool> _isValidObservable;
        private readonly IWorkflowConfigurationBridge _configurationBridge;
        /// <summary>
        /// The template being edited. Its Id stays 0 until a save returns a stored template, and
        /// while it is 0 all container change notifications are ignored.
        /// </summary>
        private PythonWorkflowTemplate _workflowToEdit = new PythonWorkflowTemplate();
        /// <summary>
        /// Cleared whenever the template is reset or reloaded, so the next simulation must be
        /// configured again.
        /// </summary>
        private WorkflowSimulationConfigurationViewModel _simulationConfig;
        /// <summary>
        /// The connection of the current published validation stream; WireValidation replaces it
        /// each time the variable set changes.
        /// </summary>
        private IDisposable _isValidConnection;
        private ReactiveCommand<Unit, Unit> _executeScript;
        private ReactiveCommand<Unit, Unit> _runSimulation;
        private ReactiveCommand<Unit, bool> _configureSimulation;
        private ReactiveCommand<Unit, Unit> _newWorkflow;
        private ReactiveCommand<Unit, Unit> _openWorkflow;
        private ReactiveCommand<Unit, Unit> _saveWorkflow;
        private ReactiveCommand<Unit, Unit> _backgroundWhite;
        private ReactiveCommand<Unit, Unit> _backgroundBlack;
        private TextDocument _script = new TextDocument();
        private Brush _background;
        private Brush _foreground;
        private string _output = string.Empty;
        private WorkflowEditorWindow _window;
        private bool _isDirty;
        private bool _isValid = true;
        /// <summary>
        /// True only while RefreshWorflowTemplate rebuilds the variables, so its own changes do not
        /// mark the editor dirty.
        /// </summary>
        private bool _hasRefreshed;
        /// <summary>
        /// Number of variables present after the last reload; compared with the live count to
        /// decide dirtiness.
        /// </summary>
        private int _openTemplateVariablesCount;
        /// <summary>
        /// The script text last opened or saved; IsDirty is true whenever the document text differs
        /// from it.
        /// </summary>
        private string _stringHeader;
        private string _workflowName = string.Empty;
        private string _title = LocalizationResource.WorkflowTemplateEditor;
        private ObservableCollectionExtended<WorkflowTemplateVariableViewModel> _templateVariables = new ObservableCollectionExtended<WorkflowTemplateVariableViewModel>();
        private WorkflowTemplateVariableViewModel _currentTemplateVariable;
        private SharpTreeNode _root = new TreeNodeWrapper(new TreeNode(null, "Root", "Root", string.Empty));

        public WorkflowEditorViewModel(PythonWorkflowsEngine debugWorkflowsEngine, PythonWorkflowsEngine releaseWorkflowsEngine, PythonWorkflowsEngine buildWorkflowsEngine, SimulatedLogExtrapolationFactory logsFactory, IWorkflowConfigurationBridge configurationBridge)
        {
            // Starts with the same colour pair that ExecuteBackgroundBlack applies.
            Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#2B2B2B");
            Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#A9B7C6");

            _debugWorkflowsEngine = debugWorkflowsEngine;
            _releaseWorkflowsEngine = releaseWorkflowsEngine;
            _buildWorkflowsEngine = buildWorkflowsEngine;
            _logsFactory = logsFactory;
            _configurationBridge = configurationBridge;

            // Resetting here, before the subscriptions exist, keeps the initial Clear and text
            // assignment from triggering dirty or validation handlers. The bridge must already be
            // assigned because the reset calls UnselectFile.
            ExecuteNewWorkflow();

            // Takes the starter script as the baseline, so a fresh editor begins clean.
            StringHeader = Script.Text;

            this.WhenAny(t => t.Script.Text, t => t.Value).SubscribeEx(t => { IsDirty = t != StringHeader; });
            _isValidObservable = this.WhenAny(model => model.IsValid, change => change.Value);

            // Wired before the commands so that IsValid already reflects the (empty) variable set
            // when the gated commands first read it.
            WireValidation();
            WireCommands();

            _templatesCollectionChangesSubscription = TemplateVariables.ObserveCollectionChanges().SubscribeEx(t =>
            {
                if (!HasRefreshed)
                {
                    // Outside a reload, adding or removing a variable is dirty exactly when the
                    // count differs from the loaded count. For example, with 3 loaded, adding one
                    // gives 4 (dirty) and removing it again gives 3 (clean).
                    IsDirty = !(TemplateVariables.Count == OpenTemplateVariablesCount);
                }

                // Runs even during a reload, because the merged validation stream covers only the
                // variables present when it was connected.
                WireValidation();
            });

            _templatesPropertySubscription = TemplateVariables.ToObservableChangeSet().WhenAnyPropertyChanged().SubscribeEx(t =>
            {
                // Any property edit on a variable marks the editor dirty, except while a reload is
                // in progress or the list is empty.
                if (TemplateVariables.Count != 0 && !HasRefreshed)
                {
                    IsDirty = true;
                }
            });

            // Only updates to the template being edited are applied. A template that was never
            // saved has Id 0 and ignores every update. Handling runs on the dispatcher because it
            // touches UI-bound state (System.Reactive 7 hides DispatcherScheduler; the UI thread's
            // synchronization context is that dispatcher).
            _containerChangedSubscription = _configurationBridge.Client.ContainerChangedFull.ObserveOn(new SynchronizationContextScheduler(SynchronizationContext.Current)).Subscribe(t =>
            {
                if (_workflowToEdit == null || _workflowToEdit.Id == 0 || t.Container.Id != _workflowToEdit.Id)
                {
                    return;
                }

                RefreshWorflowTemplate(t.Container as PythonWorkflowTemplate);
            });
        }

        /// <summary>
        /// Replaces the editor contents with the given template. HasRefreshed is raised around the
        /// rebuild so the collection and property handlers skip their dirty logic, and it is
        /// lowered only after the last variable has been added. StringHeader is not touched, so
        /// after a reload IsDirty reflects whether the loaded script differs from the last opened
        /// or saved text.
        /// </summary>
        private void RefreshWorflowTemplate(PythonWorkflowTemplate wktemp)
        {
            HasRefreshed = true;

            // The editor keeps the result of Clone() rather than the passed instance.
            _workflowToEdit = wktemp.Clone();
            Script.Text = _workflowToEdit.Script;
            WorkflowName = _workflowToEdit.Name;
            _simulationConfig = null;
            TemplateVariables.Clear();
            // Assigned after WorkflowName, because that setter also rewrites Title; this
            // assignment is the one that stays.
            Title = LocalizationResource.WorkflowEditor + ": " + WorkflowName;
            // Recounted in the loop so it equals the number of variables loaded, which the
            // collection handler compares against.
            OpenTemplateVariablesCount = 0;

            foreach (var t in wktemp.WorkflowTemplateVariable)
            {
                OpenTemplateVariablesCount++;

                TemplateVariables.Add(new WorkflowTemplateVariableViewModel
                {
                    Id = t.Id,
                    Name = t.Name,
                    Type = t.Type,
                    Description = t.Description ?? string.Empty,
                    Constant = t.Constant,
                    VariablesDictionary = TemplateVariables
                });
            }

            HasRefreshed = false;
        }

        /// <summary>
        /// Rebuilds Output from scratch and sets IsValid. For each invalid variable, every public
        /// property whose indexer returns a non-null error adds one line of the form "Variable
        /// name: error". A variable with errors on two properties therefore contributes two lines.
        /// With no invalid variables, Output becomes empty and IsValid becomes true.
        /// </summary>
        private void OutputErrors()
        {
            var output = new StringBuilder();

            var invalidVariables = TemplateVariables.Where(u => !u.IsObjectValid()).Select(u => u).ToArray();

            foreach (var workflowTemplateVariableViewModel in invalidVariables)
            {
                foreach (var propInfo in workflowTemplateVariableViewModel.GetType().GetProperties())
                {
                    var propertyError = workflowTemplateVariableViewModel[propInfo.Name];

                    if (propertyError == null)
                    {
                        continue;
                    }

                    output.AppendFormat("Variable {0}: ", workflowTemplateVariableViewModel.Name);
                    output.AppendLine(propertyError);
                }
            }

            IsValid = invalidVariables.Length == 0;

            Output = output.ToString();
        }

        /// <summary>
        /// Tears down the previous stream and merges the ValidationObservable of each current
        /// variable. Each emission recomputes errors through OutputErrors. Publish and Connect make
        /// the side effect run without any outside subscriber.
        /// </summary>
        private void WireValidation()
        {
            if (_isValidConnection != null)
            {
                _isValidConnection.Dispose();
            }

            var validationObservable = TemplateVariables.Select(t => t.ValidationObservable).Merge().Select(t => TemplateVariables.All(u => u.IsObjectValid())).Do(t => OutputErrors()).Publish();

            _isValidConnection = validationObservable.Connect();

            // Called directly so IsValid and Output are correct at once, even when no variable
            // ever emits.
            OutputErrors();
        }

        private void WireCommands()
        {
            NewWorkflow = ReactiveCommand.Create(ExecuteNewWorkflow);
            OpenWorkflow = ReactiveCommand.CreateFromTask(ExecuteOpenWorkflow);
            // Save and the other gated commands can execute only while IsValid is true; New and
            // Open are always available.
            SaveWorkflow = ReactiveCommand.CreateFromTask(ExecuteSaveWorkflow, _isValidObservable);
            ExecuteScript = ReactiveCommand.Create(InternalExecuteScript, _isValidObservable);
            RunSimulation = ReactiveCommand.Create(ExecuteRunSimulation, _isValidObservable);
            ConfigureSimulation = ReactiveCommand.Create(ExecuteConfigureSimulation, _isValidObservable);
            BackgroundBlack = ReactiveCommand.Create(ExecuteBackgroundBlack, _isValidObservable);
            BackgroundWhite = ReactiveCommand.Create(ExecuteBackgroundWhite, _isValidObservable);
        }

        public ReactiveCommand<Unit, Unit> ExecuteScript
        {
            get => _executeScript;
            set => this.RaiseAndSetIfChanged(ref _executeScript, value);
        }

        public ReactiveCommand<Unit, Unit> RunSimulation
        {
            get => _runSimulation;
            set => this.RaiseAndSetIfChanged(ref _runSimulation, value);
        }

        public ReactiveCommand<Unit, bool> ConfigureSimulation
        {
            get => _configureSimulation;
            set => this.RaiseAndSetIfChanged(ref _configureSimulation, value);
        }

        public ReactiveCommand<Unit, Unit> NewWorkflow
        {
            get => _newWorkflow;
            set => this.RaiseAndSetIfChanged(ref _newWorkflow, value);
        }

        public ReactiveCommand<Unit, Unit> OpenWorkflow
        {
            get => _openWorkflow;
            set => this.RaiseAndSetIfChanged(ref _openWorkflow, value);
        }

        public ReactiveCommand<Unit, Unit> SaveWorkflow
        {
            get => _saveWorkflow;
            set => this.RaiseAndSetIfChanged(ref _saveWorkflow, value);
        }

        public TextDocument Script
        {
            get => _script;
            set => this.RaiseAndSetIfChanged(ref _script, value);
        }

        public ReactiveCommand<Unit, Unit> BackgroundWhite
        {
            get => _backgroundWhite;
            set => this.RaiseAndSetIfChanged(ref _backgroundWhite, value);
        }

        public ReactiveCommand<Unit, Unit> BackgroundBlack
        {
            get => _backgroundBlack;
            set => this.RaiseAndSetIfChanged(ref _backgroundBlack, value);
        }

        public Brush Background
        {
            get => _background;
            set => this.RaiseAndSetIfChanged(ref _background, value);
        }

        public Brush Foreground
        {
            get => _foreground;
            set => this.RaiseAndSetIfChanged(ref _foreground, value);
        }

        public string Output
        {
            get => _output;
            set => this.RaiseAndSetIfChanged(ref _output, value);
        }

        public WorkflowEditorWindow Window
        {
            get => _window;
            set => this.RaiseAndSetIfChanged(ref _window, value);
        }

        public bool IsValid
        {
            get => _isValid;
            set => this.RaiseAndSetIfChanged(ref _isValid, value);
        }

        public bool IsDirty
        {
            get => _isDirty;
            set => this.RaiseAndSetIfChanged(ref _isDirty, value);
        }

        public bool HasRefreshed
        {
            get => _hasRefreshed;
            set => this.RaiseAndSetIfChanged(ref _hasRefreshed, value);
        }

        public int OpenTemplateVariablesCount
        {
            get => _openTemplateVariablesCount;
            set => this.RaiseAndSetIfChanged(ref _openTemplateVariablesCount, value);
        }

        public string StringHeader
        {
            get => _stringHeader;
            set => this.RaiseAndSetIfChanged(ref _stringHeader, value);
        }

        /// <summary>
        /// Setting the name also raises a Title change built from WorkflowTemplateEditor. Callers
        /// that want a different title assign Title afterwards.
        /// </summary>
        public string WorkflowName
        {
            get => _workflowName;
            set
            {
                this.RaiseAndSetIfChanged(ref _workflowName, value);
                this.RaiseAndSetIfChanged(ref _title, $"{LocalizationResource.WorkflowTemplateEditor}: {value}", nameof(Title));
            }
        }

        public string Title
        {
            get => _title;
            set => this.RaiseAndSetIfChanged(ref _title, value);
        }

        public ObservableCollectionExtended<WorkflowTemplateVariableViewModel> TemplateVariables
        {
            get => _templateVariables;
            set => this.RaiseAndSetIfChanged(ref _templateVariables, value);
        }

        /// <summary>
        /// A variable selected without a shared collection, such as a newly added row, is attached
        /// to the editor's TemplateVariables when it is selected.
        /// </summary>
        public WorkflowTemplateVariableViewModel CurrentTemplateVariable
        {
            get => _currentTemplateVariable;
            set
            {
                this.RaiseAndSetIfChanged(ref _currentTemplateVariable, value);

                if (value != null && value.VariablesDictionary == null)
                {
                    value.VariablesDictionary = _templateVariables;
                }
            }
        }

        public SharpTreeNode Root
        {
            get => _root;
            set => this.RaiseAndSetIfChanged(ref _root, value);
        }

        /// <summary>
        /// Runs the current text as a throwaway template with Id 0 on the build engine. It uses the
        /// simulation variables when a configuration exists and the editor's variables otherwise.
        /// It then lists the resulting scope in the Root tree. On any exception, Output shows the
        /// debug engine's formatting and the tree keeps the previous run's nodes, because it is
        /// cleared only after a successful run.
        /// </summary>
        private void InternalExecuteScript()
        {
            try
            {
                PythonWorkflowTemplate wsTemp = new PythonWorkflowTemplate {Id = 0, Script = Script.Text};

                _buildWorkflowsEngine.LoadWorkflow(wsTemp, true);

                var scope = _buildWorkflowsEngine.RunWorkflow(wsTemp.Id,
                    WorkflowSimulationViewModel.BuildVariableList(_simulationConfig?.Variables ?? (IEnumerable<WorkflowTemplateVariableViewModel>)TemplateVariables, true), null, DateTime.UtcNow, DateTime.UtcNow, true, 0);

                Root.Children.Clear();

                foreach (var t in scope.GetVariableNames())
                {
                    object value = scope.GetVariable(t);

                    if (!IsVariableNameWatched(t))
                    {
                        continue;
                    }

                    // Null values are shown. Other values are dropped when their exact runtime
                    // type is in IgnoredTypes; since Contains compares types for equality,
                    // subclasses are not filtered.
                    if (value == null || !IgnoredTypes.Contains(value.GetType()))
                    {
                        Root.Children.Add(new ExpressionNode(null, t, value, true).ToSharpTreeNode());
                    }
                }

                Output = LocalizationResource.WorkflowExecutionComplete;
            }
            catch (Exception ex)
            {
                Output = _debugWorkflowsEngine.FormatException(ex);
            }
        }

        /// <summary>
        /// Scope entries of these runtime types (modules, types, functions, type groups, namespace
        /// trackers) are left out of the watch tree.
        /// </summary>
        private static readonly Type[] IgnoredTypes =
        {
            typeof(PythonModule), typeof(PythonType), typeof(PythonFunction), typeof(TypeGroup), typeof(NamespaceTracker)
        };

        private static bool IsVariableNameWatched(string name)
        {
            // Hides "it" and names that both start and end with a double underscore. "__name__"
            // and even "__" are hidden, while "__x" is shown.
            return name != "it" && !(name.StartsWith("__") && name.EndsWith("__"));
        }

        private void ExecuteBackgroundWhite()
        {
            Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFFFFF");
            Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#1E1E1E");
        }

        private void ExecuteBackgroundBlack()
        {
            Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#2B2B2B");
            Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#A9B7C6");
        }

        /// <summary>
        /// Opens the configuration dialog first when no simulation is configured, and stops if it
        /// is cancelled. It then shows a non-modal simulation window with the configured variables
        /// and a snapshot of the current script text.
        /// </summary>
        private void ExecuteRunSimulation()
        {
            if (_simulationConfig == null)
            {
                if (_simulationConfig != null || !ExecuteConfigureSimulation())
                {
                    return;
                }
            }

            // Still null when the dialog was accepted but its DataContext is not a
            // WorkflowSimulationConfigurationViewModel.
            if (_simulationConfig == null)
            {
                return;
            }

            new WorkflowSimulationWindow(_simulationConfig, _releaseWorkflowsEngine, _simulationConfig.Variables, _logsFactory, Script.Text).Show();
        }

        /// <summary>
        /// ShowDialog returns a nullable bool, where null or false means the dialog was dismissed.
        /// In that case the previous configuration is kept and false is returned, which is also the
        /// ConfigureSimulation command's result.
        /// </summary>
        private bool ExecuteConfigureSimulation()
        {
            var dlg = new WorkflowSimulationConfigurationWindow(TemplateVariables, _simulationConfig, _configurationBridge);

            var result = dlg.ShowDialog();

            if (result == null || result.Value == false)
            {
                return false;
            }

            _simulationConfig = dlg.DataContext as WorkflowSimulationConfigurationViewModel;

            return true;
        }

        /// <summary>
        /// Returns the editor to an unsaved template with Id 0, so container updates are ignored
        /// until the template is saved. StringHeader is left unchanged, so IsDirty now compares the
        /// starter text with the last opened or saved script.
        /// </summary>
        private void ExecuteNewWorkflow()
        {
            _workflowToEdit = new PythonWorkflowTemplate();
            _simulationConfig = null;
            TemplateVariables.Clear();
            Script.Text = "import clr\nfrom beltedex import *\nclr.ImportExtensions(Linq)\n\n";
            WorkflowName = string.Empty;
            Title = LocalizationResource.WorkflowEditor + ": " + LocalizationResource.New;
            _configurationBridge.UnselectFile();
        }

        private async Task ExecuteOpenWorkflow()
        {
            // A null template means nothing was chosen, and the editor is left as it was.
            var template = await _configurationBridge.OpenTemplate();

            if (template == null)
            {
                return;
            }

            // Set before the reload so that assigning Script.Text there matches the baseline and
            // IsDirty ends false.
            StringHeader = template.Script;

            RefreshWorflowTemplate(template);
        }

        /// <summary>
        /// Copies the editor's variables into a clone of the edited template and writes
        /// StringHeader, just taken from the document, as its script. The clone is passed to the
        /// bridge. A null result leaves the editor on its current template. Otherwise the returned
        /// template becomes the edited one, so its stored Id now admits container updates.
        /// </summary>
        public async Task ExecuteSaveWorkflow()
        {
            var workflowToEditClone = _workflowToEdit.Clone();

            StringHeader = Script.Text;

            // When the editor holds more variables than the stored template, the editor's variables
            // are written into a new list, so edits and removals of stored entries are kept too; a
            // second variable with the same non-zero Id is skipped.
            if (TemplateVariables.Count > workflowToEditClone.WorkflowTemplateVariable.Count)
            {
                workflowToEditClone.WorkflowTemplateVariable = new List<WorkflowTemplateVariable>();
                foreach (var variable in TemplateVariables)
                {
                    var wtv = variable;

                    // Skips only repeated non-zero Ids, so Ids 5, 5, 0, 0 yield entries 5, 0, 0.
                    if (workflowToEditClone.WorkflowTemplateVariable.Where(t => t.Id == wtv.Id && wtv.Id != 0).Any())
                    {
                        continue;
                    }

                    workflowToEditClone.WorkflowTemplateVariable.Add(
                        new WorkflowTemplateVariable { Id = wtv.Id, Name = wtv.Name, Type = wtv.Type, Description = wtv.Description, Constant = wtv.Constant });
                }
            }
            else
            {
                // With no more editor variables than stored ones, every editor variable is copied
                // without any Id check.
                List<WorkflowTemplateVariable> wtv = new List<WorkflowTemplateVariable>();
                foreach (var variable in TemplateVariables)
                {
                    wtv.Add(new WorkflowTemplateVariable { Id = variable.Id, Name = variable.Name, Type = variable.Type, Description = variable.Description, Constant = variable.Constant });
                }

                workflowToEditClone.WorkflowTemplateVariable = wtv;
            }

            workflowToEditClone.Script = StringHeader;

            var saved = await _configurationBridge.Save(workflowToEditClone);

            if (saved == null)
            {
                return;
            }

            WorkflowName = saved.Name;
            _workflowToEdit = saved;
            Title = LocalizationResource.WorkflowEditor + ": " + WorkflowName;
            IsDirty = WorkflowName == null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool _disposed;

        /// <summary>
        /// Runs once. Subscriptions are released only on an explicit Dispose, while the finalizer
        /// path just sets the flag.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                _containerChangedSubscription?.Dispose();
                _templatesPropertySubscription?.Dispose();
                _templatesCollectionChangesSubscription?.Dispose();
            }

            _disposed = true;
        }

        ~WorkflowEditorViewModel()
        {
            Dispose(false);
        }

    }
}
