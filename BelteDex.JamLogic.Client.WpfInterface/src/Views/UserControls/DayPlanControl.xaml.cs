/*
 * Shows one day of a schedule as a vertical grid of programs and converts it to and from a list of
 * day plan actions. Each program is a FocusableLabel in its own grid row, with a GridSplitter on
 * the row's bottom edge. The label's content is a ProgramContent subtype chosen by the device
 * kind, or by the window's server action type when there is no device. The _programs list is kept
 * parallel to the grid: entry i sits in RowDefinitions[i], and its label and splitter carry
 * Grid.Row i, with entries sorted by start time. LoadSchedule builds the rows from actions and the
 * Data getter turns them back into actions. Drag and drop between day plans uses static fields
 * shared by every instance, and HasChanged records user edits since the last load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using DynamicData.Kernel;
using Newtonsoft.Json;
using BelteDex.Controls;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Scheduling;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.Templates;

namespace BelteDex.JamLogic.Client.WpfInterface.Views.UserControls
{
    public partial class DayPlanControl : UserControl
    {
        /// <summary>
        /// Static, so the context menu of every day plan raises the same two command objects,
        /// whatever instance the menu belongs to.
        /// </summary>
        public static RoutedCommand PeriodicityDayRoutedCommand = new RoutedCommand();
        public static RoutedCommand PeriodicityProgramRoutedCommand = new RoutedCommand();
        /// <summary>
        /// The label currently focused for editing; set in Program_GotFocus and cleared by
        /// Unselect, ClearSchedule and removal through the context menu.
        /// </summary>
        private FocusableLabel _selectedProgram;
        /// <summary>
        /// Counter that gives each RowDefinition a unique registered name "Program" + n; the time
        /// binding finds the row by that name. It is reset only by ClearSchedule, after every name
        /// has been unregistered.
        /// </summary>
        private int _nameIndex;
        private readonly ProgramDataTemplateSelector _programDataTemplateSelector;
        /// <summary>
        /// Parallel to ScheduleGrid.RowDefinitions: the program at index i has its label and
        /// splitter in grid row i. Several methods use Grid.Row directly as an index into this
        /// list, so inserts and deletes must shift both together.
        /// </summary>
        private readonly List<ProgramContent> _programs = new List<ProgramContent>();
        /// <summary>
        /// One converter instance shared by all bindings from a row's Height to its program's Time;
        /// each binding passes its own label as the converter parameter.
        /// </summary>
        private static readonly RowHeightToTimeConverter RowHeightToTimeConverter = new RowHeightToTimeConverter();
        /// <summary>
        /// The drag fields below are static, so one drag can start in one day plan and be dropped
        /// on another. _startPoint is the press position relative to the main window, and
        /// _originalElementPoint is that point mapped into the pressed element.
        /// </summary>
        private static Point _startPoint;
        private static Point _originalElementPoint;
        /// <summary>
        /// Public and static so code outside the control can see a press in progress; CleanDrag
        /// resets it together with _isDragging.
        /// </summary>
        public static bool IsDown;
        private static bool _isDragging;
        private static UIElement _originalElement;
        private static DayPlanControl _originalDayPlan;
        private static SimpleAdorner _overlayElement;
        /// <summary>
        /// A single label reused as the render source for every program tooltip; its template
        /// selector picks the phase plan or message tooltip template.
        /// </summary>
        private readonly Label _toolTipLabel;
        /// <summary>
        /// Row i is coloured with entry i modulo the 24 colours, so the 25th row wraps back to
        /// blue. The colour follows the row position, not the program, and is reassigned whenever
        /// rows shift.
        /// </summary>
        private static readonly Color[] ColorCycle =
        {
            Colors.Blue,Colors.Red,Colors.Green,Colors.Peru,Colors.Purple,Colors.DarkSlateBlue,Colors.Indigo,Colors.DarkTurquoise,
            Colors.DarkViolet, Colors.Plum, Colors.Tan,Colors.SandyBrown,Colors.Maroon,Colors.DarkGray,Colors.Teal,Colors.DarkBlue, Colors.BlueViolet,
            Colors.DarkCyan,Colors.Firebrick,Colors.ForestGreen, Colors.Chocolate,Colors.OrangeRed,Colors.Olive,Colors.Navy
        };
        /// <summary>
        /// The date this plan shows; set by LoadSchedule and used by DeleteAllOccurrence_Click to
        /// pick the conditions that apply.
        /// </summary>
        private DateTime _date;
        private ScheduleWeekViewMode _viewMode;
        /// <summary>
        /// Read through Window on every access, so Window must be set before any program is added
        /// to a day plan with no device; the constructor assigns it first.
        /// </summary>
        public ServerActionScheduleType ServerActionType => Window.ServerActionType;

        /// <summary>
        /// Selects the program content type in every branch of this control; null means the plan
        /// schedules server actions instead of device content.
        /// </summary>
        public Device Device { get; set; }
        public FolderHolder FolderHolder { get; set; }
        public ScheduleEditorWindow Window { get; set; }
        /// <summary>
        /// Set by edits such as adding, removing, dragging and picking content; LoadSchedule clears
        /// it at the end, so loaded data counts as unchanged.
        /// </summary>
        public bool HasChanged { get; set; }
        /// <summary>
        /// Raised with null arguments whenever focus moves to a different program.
        /// </summary>
        public event RoutedEventHandler ProgramSelected;

        /// <summary>
        /// Adds the program that starts the day at minute 0, without taking focus. Row 0 is treated
        /// as the day's start elsewhere: removing it only clears its content.
        /// </summary>
        public void InitializeDayPlan()
        {
            AddProgram(0, false);
        }

        /// <summary>
        /// Order matters: Window and Device must be set, and the template selector built, before
        /// InitializeDayPlan, because AddProgram reads all three.
        /// </summary>
        public DayPlanControl(Device device, FolderHolder folderHolder, ScheduleEditorWindow wind)
        {
            Window = wind;
            Device = device;
            FolderHolder = folderHolder;
            InitializeComponent();
            // One template per program kind: traffic light and TLD phase plans share the first,
            // then message, workflow and wizard programs.
            _programDataTemplateSelector = new ProgramDataTemplateSelector(
                    (DataTemplate)FindResource("PhasePlanProgramDataTemplate"), 
                (DataTemplate)FindResource("MessageProgramDataTemplate"),
                (DataTemplate)FindResource("ActivateWorkflowProgramDataTemplate"),
                    (DataTemplate)FindResource("SwzWizardProgramDataTemplate"));
            // Only phase plan and message tooltips exist, matching Program_MouseEnter, which
            // builds tooltips only for devices.
            var toolTipSelector = new ToolTipDataTemplateSelector(
                (DataTemplate)FindResource("PhasePlanToolTipDataTemplate"),
                (DataTemplate)FindResource("MessageToolTipDataTemplate"));
            InitializeDayPlan();
            var addProgramItem = new MenuItem { Header = LocalizationResource.AddProgram };
            addProgramItem.Click += AddProgram_Click;
            var removeProgramItem = new MenuItem { Header = LocalizationResource.RemoveProgram };
            removeProgramItem.Click += RemoveProgram_Click;
            var deleteAllOccurrenceItem = new MenuItem { Header = LocalizationResource.DeleteAllOccurrence };
            deleteAllOccurrenceItem.Click += DeleteAllOccurrence_Click;
            // The two periodicity entries use the static routed commands, while the other three
            // call handlers in this control directly.
            var cm = new ContextMenu
                {
                    Items =
                        {
                            addProgramItem,
                            removeProgramItem,
                            new MenuItem {Header = LocalizationResource.PeriodicityProgram, Command = PeriodicityProgramRoutedCommand}, 
                            new MenuItem {Header = LocalizationResource.PeriodicityDay, Command = PeriodicityDayRoutedCommand},
                            deleteAllOccurrenceItem
                        }
                };
            ContextMenu = cm;
            SizeChanged += DayPlanControl_SizeChanged;
            _toolTipLabel = new Label { ContentTemplateSelector = toolTipSelector };
            // Cleared after the initial midnight program is added, so a new control starts
            // unchanged.
            HasChanged = false;
        }

        /// <summary>
        /// Removes from the window's conditions every action whose time matches the selected
        /// program's start, down to the minute. The time string is filled only for workflow and
        /// message programs. For other kinds it stays empty, and no formatted action time equals
        /// it.
        /// </summary>
        private async void DeleteAllOccurrence_Click(object sender, EventArgs args)
        {
            if (_selectedProgram == null)
                return;
            var time = "";
            if(_selectedProgram.Content is ActivateWorkflowProgramContent { } activatePlanProgr)
                time = activatePlanProgr.Time;
            else if (_selectedProgram.Content is MessageProgramContent { } messageProgr)
                time = messageProgr.Time;

            // Taken before any removal, so the week can be rebuilt at the same start even if this
            // first condition is deleted. First throws when Conditions is empty.
            var currentDate = Window.Conditions.First().StartDate;

            var actionsToDelete = new List<DayPlanAction>();
            var conditionsToDelete = new List<ScheduleCondition>();

            // Only conditions that verify against this control's date are touched, in their Order
            // sequence; the ToList copy means removing from Window.Conditions later cannot disturb
            // this loop.
            var conditions = Window.Conditions
                .OrderBy(c => c.Order).ToList()
                .Where(condition => condition.Verify(_date)).ToList();

            foreach (var condition in conditions)
            {
                // ReSharper disable once ImplicitlyCapturedClosure
                foreach (var action in condition.Actions)
                {
                    if (action.Time == null)
                        continue;
                    // Action times are seconds since midnight. For example, 27000 s gives 07:30,
                    // and 27045 s also formats as 07:30, because seconds are dropped before
                    // comparing with the program's "HH:MM" time.
                    var ts = TimeSpan.FromSeconds(action.Time.Value);
                    if (string.Format("{0:00}:{1:00}", ts.Hours, ts.Minutes) != time)
                        continue;
                    actionsToDelete.Add(action);
                }

                // Removal waits until the enumeration of condition.Actions has finished, since
                // changing a collection inside its own foreach fails for the standard collections.
                foreach (var t in actionsToDelete)
                    condition.Actions.Remove(t);
                actionsToDelete.Clear();
                // A condition left with no actions is queued and removed after the outer loop.
                if (condition.Actions.Count == 0)
                    conditionsToDelete.Add(condition);
            }
            foreach (var d in conditionsToDelete)
                Window.Conditions.Remove(d);
            conditionsToDelete.Clear();

            // Rebuilds the week view from the edited conditions, which recreates the day plans.
            await Window.BuildWeek(currentDate);
        }
        /// <summary>
        /// Scrolls by the raw wheel delta in pixels. A positive delta (wheel up) lowers the offset
        /// and moves the content up the page; marking the event handled suppresses the default
        /// scroll step.
        /// </summary>
        private void UIElement_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollViewer = (ScrollViewer)sender;
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        /// <summary>
        /// Picks the new program's start in minutes. In Time view, the pointer's Y is mapped
        /// linearly onto the 1440 minutes of the day: Y 300 in a 720-pixel grid gives 600 minutes,
        /// which is 10:00.
        /// </summary>
        private void AddProgram_Click(object sender, EventArgs args)
        {
            var pos = ScheduleGrid.PointFromScreen(Mouse.GetPosition(Application.Current.MainWindow));
            double time = 0;
            if (_viewMode == ScheduleWeekViewMode.Time)
            {
                time = pos.Y * 1440 / ScheduleGrid.ActualHeight;
            }
            else
            {
                // In List view, rows carry no time scale, so the new start is halfway between the
                // selected program and the next one, or midnight at day end for the last. For
                // example, 08:00 and 12:00 give 10:00, and a last program at 20:00 gives 22:00.
                // With nothing selected, the time stays 0.
                if (_selectedProgram != null)
                {
                    var program = (ProgramContent)_selectedProgram.Content;
                    // A time that fails to parse leaves TimeSpan.Zero, so the midpoint is then
                    // measured from midnight.
                    TimeSpan.TryParse(program.Time, out var startTime);
                    TimeSpan endTime;
                    if (_programs.IndexOf(program) == _programs.Count - 1)
                    {
                        endTime = new TimeSpan(1, 0, 0, 0);
                    }
                    else
                    {
                        TimeSpan.TryParse(_programs[_programs.IndexOf(program) + 1].Time, out endTime);
                    }

                    var delta = endTime - startTime;
                    delta = startTime + new TimeSpan(delta.Ticks / 2);
                    time = delta.TotalMinutes;
                }
            }

            AddProgram(time);
            HasChanged = true;
        }

        /// <summary>
        /// The first program is never removed, only emptied, so the day always keeps its midnight
        /// row. Any other selected program is deleted and the selection dropped.
        /// </summary>
        private void RemoveProgram_Click(object sender, EventArgs args)
        {
            if (_selectedProgram == null)
                return;
            if (_programs[0] == _selectedProgram.Content)
            {
                ClearContent(_selectedProgram.Content as ProgramContent);
                HasChanged = true;
            }
            else if (_selectedProgram != null)
            {
                HasChanged = true;
                DeleteProgram(_selectedProgram);
                _selectedProgram = null;
            }
        }

        private void DayPlanControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            RecomputeHeights();
        }

        /// <summary>
        /// Skipped while the grid has no laid-out height. In Time view, each row gets a star height
        /// proportional to the minutes until the next program's start, or until 23:59 for the last.
        /// For example, a 720-pixel grid gives 0.5 per minute, so 08:00 followed by 10:00 gives 60.
        /// A negative gap from out-of-order times is clamped to 0. In List view, every row gets the
        /// same share.
        /// </summary>
        private void RecomputeHeights()
        {
            if (ScheduleGrid.ActualHeight > 0)
            {
                if (_viewMode == ScheduleWeekViewMode.Time)
                {
                    var pixelPerMinute = ScheduleGrid.ActualHeight / 1440;
                    for (var i = 0; i < _programs.Count; i++)
                    {
                        TimeSpan.TryParse(_programs[i].Time, out var t1);
                        double row;
                        if (i == _programs.Count - 1)
                        {
                            var delta = TimeSpan.Parse("23:59").Subtract(t1);
                            row = delta.TotalMinutes * pixelPerMinute;
                        }
                        else
                        {
                            TimeSpan.TryParse(_programs[i + 1].Time, out var t2);
                            var delta = t2.Subtract(t1);
                            row = delta.TotalMinutes * pixelPerMinute;
                        }
                        if (row < 0) row = 0;
                        ScheduleGrid.RowDefinitions[i].Height = new GridLength(row, GridUnitType.Star);
                    }
                }
                else
                {
                    for (var i = 0; i < _programs.Count; i++)
                    {
                        var row = ScheduleGrid.ActualHeight / _programs.Count;
                        ScheduleGrid.RowDefinitions[i].Height = new GridLength(row, GridUnitType.Star);
                    }
                }
            }
        }

        /// <summary>
        /// Opens an explorer dialog filtered to the content type of the device kind and stores the
        /// chosen file in the selected program. On confirmation, the chosen folder is written back
        /// to FolderHolder so the next dialog opens there. The speed trailer branch is tested
        /// before the VmsDevice branch, so it takes any device that matches both.
        /// </summary>
        private void SelectProfileButton_Click(object sender, EventArgs args)
        {
            if (Device is PtssDevice)
            {
                var program = (PhasePlanProgramContent)_selectedProgram.Content;
                var args1 = new ExplorerArgs(ExplorerWindowMode.Open, ContainerType.PhasePlan,
                    (Device as PtssDevice).TrafficLightIntersections.Pattern, (Device as PtssDevice).TrafficLightIntersections.DrivingSide);
                args1.Folder = FolderHolder.Folder;
                // ShowModal returns a nullable bool; anything other than true, including null, is
                // treated as cancel and changes nothing.
                if (JlContext.Presenters.PresentExplorerWindow(args1).ShowModal() != true) return;
                FolderHolder.Folder = args1.SelectedFolder.Id;
                HasChanged = true;
                program.PhasePlan = args1.SelectedFile as TrafficLightPhasePlan;
            }
            else if (Device is TldDevice)
            {
                var program = (TldPhasePlanProgramContent)_selectedProgram.Content;
                var args1 = new ExplorerArgs(ExplorerWindowMode.Open, ContainerType.TldPhasePlan,
                    (Device as TldDevice).Pattern, (Device as TldDevice).DrivingSide);
                args1.Folder = FolderHolder.Folder;

                if (JlContext.Presenters.PresentExplorerWindow(args1).ShowModal() != true) return;
                FolderHolder.Folder = args1.SelectedFolder.Id;
                HasChanged = true;
                program.PhasePlan = args1.SelectedFile as TldPhasePlan;
            }
            else if (Device is SpeedTrailerDevice)
            {
                var program = _selectedProgram.Content as MessageProgramContent;
                var device = Device as VmsDevice;
                var args1 = new ExplorerArgs(ExplorerWindowMode.Open,
                    ContainerType.Message | ContainerType.SpeedTrailerTriggers,
                    device.VmsTemplate,
                    device.MultiParameters,
                    device.Module.ToList());
                args1.Folder = FolderHolder.Folder;

                if (JlContext.Presenters.PresentExplorerWindow(args1).ShowModal() != true) return;
                FolderHolder.Folder = args1.SelectedFolder.Id;
                HasChanged = true;
                // A speed trailer program holds either a message or a trigger set, never both;
                // choosing one clears the other.
                if (args1.SelectedFile is Message message)
                {
                    program.Message = message;
                    program.Trigger = null;
                }
                else if (args1.SelectedFile is SpeedTrailerTriggers triggers)
                {
                    program.Message = null;
                    program.Trigger = triggers;
                }
            }
            else if (Device is VmsDevice)
            {
                var program = _selectedProgram.Content as MessageProgramContent;
                var device = Device as VmsDevice;
                var args1 = new ExplorerArgs(ExplorerWindowMode.Open,
                    ContainerType.Message,
                    device.VmsTemplate,
                    device.MultiParameters,
                    device.Module.ToList());
                args1.Folder = FolderHolder.Folder;
                if (JlContext.Presenters.PresentExplorerWindow(args1).ShowModal() != true) return;
                FolderHolder.Folder = args1.SelectedFolder.Id;
                HasChanged = true;
                program.Message = args1.SelectedFile as Message;
            }
        }

        /// <summary>
        /// Adds the workflow picked in the explorer to the selected workflow program as an active
        /// entry, unless a workflow with the same id is already listed. The week changes are
        /// applied after any confirmed dialog, even when the workflow was a duplicate and nothing
        /// was added.
        /// </summary>
        private void AddWorkflow_Click(object sender, EventArgs args)
        {
            var program = (ActivateWorkflowProgramContent)_selectedProgram.Content;
            var args1 = new ExplorerArgs(ExplorerWindowMode.Open, ContainerType.Workflow, ContainerType.Unknown);
            args1.Folder = FolderHolder.Folder;
            if (JlContext.Presenters.PresentExplorerWindow(args1).ShowModal() != true) return;
            FolderHolder.Folder = args1.SelectedFolder.Id;
            if (program.Workflows == null)
            {
                program.Workflows = new ObservableCollection<ActivateWorkflowViewModel>();
            }
            if (!program.Workflows.Select(t => t.Workflow.Id).Contains(args1.SelectedFile.Id))
            {
                HasChanged = true;
                program.Workflows.Add(new ActivateWorkflowViewModel(program, args1.SelectedFile as Workflow, true));
            }
            Window.ApplyWeekChanges();
        }

        /// <summary>
        /// T is minutes since midnight, with negatives clamped to 0. The insert position is the
        /// first program whose start is strictly later than T. With programs at 00:00, 08:00 and
        /// 12:00, T = 600 inserts at index 2, and an equal start goes after the existing one. Rows
        /// from the insert point down are shifted and recoloured before the new row joins
        /// _programs.
        /// </summary>
        private ProgramContent AddProgram(double T, bool focus = true)
        {
            if (T < 0) T = 0;
            var row = new RowDefinition { Name = "Program" + _nameIndex };
            // The row is registered under its name so the Height binding below can find it through
            // ElementName.
            RegisterName(row.Name, row);
            var insert = 0;
            for (; insert < _programs.Count; insert++)
            {
                if (TimeSpan.Parse(_programs[insert].Time).TotalMinutes > T)
                    break;
            }
            ScheduleGrid.RowDefinitions.Insert(insert, row);
            ProgramContent program = null;
            if (Device is PtssDevice)
            {
                program = new PhasePlanProgramContent();
            }
            else if (Device is TldDevice)
            {
                program = new TldPhasePlanProgramContent();
            }
            else if (Device is VmsDevice)
            {
                program = new MessageProgramContent
                {
                    Template = Device.Template as VmsTemplate,
                    Parameters = ((VmsDevice)Device).MultiParameters
                };
                ((MessageProgramContent)program).PreviewWidth = ((MessageProgramContent)program).Template.Width * 3;
                ((MessageProgramContent)program).PreviewHeight = ((MessageProgramContent)program).Template.Height * 3;
            }
            else if (Device is null)
            {
                if (ServerActionType == ServerActionScheduleType.ActivateWorkflow)
                {
                    program = new ActivateWorkflowProgramContent();
                }
                else if (ServerActionType == ServerActionScheduleType.SwzWizard)
                {
                    program = new SwzWizardProgramContent(Window.SwzWizardProgramSets);
                }
            }


            // The row colour runs from the full colour to the same colour at alpha 50, giving a
            // horizontal gradient.
            var colorIndex = insert % ColorCycle.Length;
            var from = Color.FromArgb(50, ColorCycle[colorIndex].R, ColorCycle[colorIndex].G,
                ColorCycle[colorIndex].B);
            var brush = new LinearGradientBrush(ColorCycle[colorIndex], from, 0.0);
            program.Background = brush;
            // Every program at or below the insert point moves down one row, with its splitter,
            // and takes the colour of its new position.
            for (var i = insert; i < _programs.Count; i++)
            {
                _programs[i].Parent.SetValue(Grid.RowProperty, i + 1);
                _programs[i].Splitter.SetValue(Grid.RowProperty, i + 1);
                colorIndex = (i + 1) % ColorCycle.Length;
                from = Color.FromArgb(50, ColorCycle[colorIndex].R, ColorCycle[colorIndex].G, ColorCycle[colorIndex].B);
                brush = new LinearGradientBrush(ColorCycle[colorIndex], from, 0.0);
                _programs[i].Background = brush;
            }
            var label = new FocusableLabel();
            label.GotFocus += Program_GotFocus;
            label.MouseLeftButtonDown += Program_MouseLeftButtonDown;
            label.MouseLeftButtonUp += Program_MouseLeftButtonUp;
            // A right button release also ends a press, so a right click cannot leave IsDown set.
            label.MouseRightButtonUp += Program_MouseLeftButtonUp;
            label.MouseMove += Program_MouseMove;
            label.PreviewKeyDown += Program_PreviewKeyDown;
            label.MouseEnter += Program_MouseEnter;
            label.MouseLeave += Program_MouseLeave;
            label.Focusable = true;
            label.VerticalContentAlignment = VerticalAlignment.Stretch;
            label.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            label.Padding = new Thickness(0);
            label.Content = program;
            label.ContentTemplateSelector = _programDataTemplateSelector;
            label.SetValue(Grid.RowProperty, insert);
            // The splitter sits on the bottom edge of the row, so dragging it resizes this row and
            // the next. Through the TwoWay Height binding, that resizing feeds into the program
            // times.
            var splitter = new GridSplitter
            {
                VerticalAlignment = VerticalAlignment.Bottom,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Height = 5,
                Background = new SolidColorBrush(Colors.Orange)
            };
            splitter.SetValue(Grid.RowProperty, insert);
            splitter.DragCompleted += splitter_DragCompleted;
            splitter.GotFocus += Splitter_GotFocus;
            program.Splitter = splitter;
            program.Control = this;

            ScheduleGrid.Children.Add(label);
            ScheduleGrid.Children.Add(splitter);
            _programs.Insert(insert, program);
            // Heights are recomputed once the list and the grid agree again, before the new
            // program's time is set.
            RecomputeHeights();

            // Links the program's Time to its row's Height through the converter. ElementName uses
            // the current _nameIndex, which is why the counter is incremented only at the end.
            var binding = new Binding
            {
                ElementName = "Program" + _nameIndex,
                Path = new PropertyPath("Height"),
                Converter = RowHeightToTimeConverter,
                ConverterParameter = label,
                Mode = BindingMode.TwoWay
            };
            program.SetBinding(ProgramContent.TimeProperty, binding);
            var ts = TimeSpan.FromMinutes(T);
            // Stored as hours and minutes, so seconds are dropped. TimeSpan.Hours ignores whole
            // days, so T = 1440 would be stored as 00:00.
            program.Time = string.Format("{0:00}:{1:00}", ts.Hours, ts.Minutes);
            if (focus)
                label.Focus();
            _nameIndex++;
            return program;
        }

        private void splitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            HasChanged = true;
        }

        /// <summary>
        /// Records a press on a program label in the shared static drag state: where it happened,
        /// which element and which day plan. A drag only begins later, in Program_MouseMove.
        /// </summary>
        private void Program_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!ReferenceEquals(e.Source, this))
            {
                IsDown = true;
                _startPoint = Mouse.GetPosition(Application.Current.MainWindow);
                _originalElement = e.Source as UIElement;
                _originalElementPoint = _originalElement.PointFromScreen(_startPoint);
                _originalDayPlan = this;
            }
        }

        /// <summary>
        /// Runs in whichever day plan's label receives the release. DragFinished compares that plan
        /// with the one where the press began.
        /// </summary>
        private void Program_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (IsDown)
                DragFinished(false);
        }

        /// <summary>
        /// A drag starts only after the pointer moves more than four times the system minimum drag
        /// distance on either axis. Holding Ctrl shows a cross cursor, matching the copy flag read
        /// when the drop happens.
        /// </summary>
        private void Program_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsDown)
            {
                if (!_isDragging)
                {
                    if (Math.Abs(Mouse.GetPosition(Application.Current.MainWindow).X - _startPoint.X) >
                        SystemParameters.MinimumHorizontalDragDistance * 4 ||
                        Math.Abs(Mouse.GetPosition(Application.Current.MainWindow).Y - _startPoint.Y) >
                        SystemParameters.MinimumVerticalDragDistance * 4)
                    {
                        DragStarted();
                    }
                }

                if (_isDragging)
                {
                    Cursor = Keyboard.Modifiers == ModifierKeys.Control ? Cursors.Cross : Cursors.Arrow;
                    DragMoved();
                }
            }
        }

        /// <summary>
        /// Escape cancels an active drag, so the program stays where it was.
        /// </summary>
        private void Program_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape && _isDragging)
            {
                DragFinished(true);
            }
        }

        /// <summary>
        /// Builds a tooltip showing a clone of the program, rendered through a VisualBrush of the
        /// shared tooltip label. It applies only to device programs with content. Workflow and
        /// wizard programs never get one. In every other case, including a label with zero rendered
        /// height, the tooltip is cleared.
        /// </summary>
        private void Program_MouseEnter(object sender, MouseEventArgs e)
        {
            // The null-conditional cast means a null sender yields a null program and falls
            // through to clearing the tooltip.
            var program = (ProgramContent)((FocusableLabel)sender)?.Content;
            if (program != null)
            {
                ProgramContent toolTipContent = null;
                var addCopy = program.HaveContent();
                if (Device is PtssDevice)
                {
                    toolTipContent = ((PhasePlanProgramContent)program).Clone();
                }
                else if (Device is TldDevice)
                {
                    toolTipContent = ((TldPhasePlanProgramContent)program).Clone();
                }
                else if (Device is VmsDevice)
                {
                    toolTipContent = ((MessageProgramContent)program).Clone();
                }
                else if (Device is null)
                {
                    if (ServerActionType == ServerActionScheduleType.ActivateWorkflow ||
                        ServerActionType == ServerActionScheduleType.SwzWizard)
                    {
                        addCopy = false;
                    }
                }

                if (addCopy && toolTipContent != null)
                {
                    _toolTipLabel.Content = toolTipContent;
                    // A VisualBrush paints the label's current rendering, so the rectangle is
                    // sized to the label's rendered size.
                    var lightDown = new VisualBrush(_toolTipLabel);
                    var ellipse = new Rectangle
                    {
                        Width = _toolTipLabel.RenderSize.Width,
                        Height = _toolTipLabel.RenderSize.Height,
                        Fill = lightDown
                    };
                    var border = new Border
                    {
                        CornerRadius = new CornerRadius(10.0),
                        BorderThickness = new Thickness(5.0),
                        BorderBrush = new SolidColorBrush(Colors.DarkBlue),
                        Child = ellipse
                    };

                    var toolTip = new ToolTip
                    {
                        Content = border,
                        SnapsToDevicePixels = true,
                        BorderBrush = Brushes.Transparent,
                        Background = Brushes.Transparent
                    };
                    ToolTipService.SetHasDropShadow(toolTip, true);
                    if (_toolTipLabel.RenderSize.Height != 0)
                    {
                        ((FocusableLabel)sender).ToolTip = toolTip;
                        return;
                    }
                }
            }

            ((FocusableLabel)sender).ToolTip = null;
        }

        /// <summary>
        /// Restores the cursor that Program_MouseMove may have switched to a cross during a drag.
        /// </summary>
        private void Program_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// The adorner draws a movable copy over the pressed element in that element's adorner
        /// layer.
        /// </summary>
        private void DragStarted()
        {
            _isDragging = true;
            _overlayElement = new SimpleAdorner(_originalElement);
            AdornerLayer.GetAdornerLayer(_originalElement).Add(_overlayElement);
        }

        /// <summary>
        /// Offsets are measured from the press point in the same main-window coordinates, so the
        /// copy follows the pointer.
        /// </summary>
        private void DragMoved()
        {
            var pos = Mouse.GetPosition(Application.Current.MainWindow);
            _overlayElement.LeftOffset = pos.X - _startPoint.X;
            _overlayElement.TopOffset = pos.Y - _startPoint.Y;
        }

        /// <summary>
        /// Only a real drag that is not cancelled and ends on a different day plan moves or copies
        /// the program. In every case, the shared drag state is reset.
        /// </summary>
        private void DragFinished(bool cancelled)
        {
            if (_isDragging)
            {
                if (!cancelled)
                {
                    if (!ReferenceEquals(_originalDayPlan, this))
                    {
                        ChangeProgramDay((FocusableLabel)_originalElement, _originalDayPlan, this,
                            Keyboard.Modifiers == ModifierKeys.Control);
                    }
                }
            }

            CleanDrag();
        }

        /// <summary>
        /// Static, so any code can end a drag in progress. The adorner exists only while
        /// _isDragging is true, which is why it is removed inside that check.
        /// </summary>
        public static void CleanDrag()
        {
            if (_isDragging)
            {
                var layer = AdornerLayer.GetAdornerLayer(_overlayElement.AdornedElement);
                layer?.Remove(_overlayElement);
                _overlayElement = null;
            }

            _isDragging = false;
            IsDown = false;
        }

        /// <summary>
        /// A focused splitter hands focus to the program in the row below it, or to its own program
        /// when it belongs to the last row.
        /// </summary>
        private void Splitter_GotFocus(object sender, RoutedEventArgs e)
        {
            var program = _programs.Where(pr => pr.Splitter == sender).SingleOrDefault();
            if (program != null)
            {
                var index = _programs.IndexOf(program);
                if (index != _programs.Count - 1)
                    index++;
                ((FocusableLabel)_programs[index].Parent).Focus();
            }
        }

        /// <summary>
        /// Moves editing mode to the newly focused program and sets the bounds of its start time.
        /// The start must be one minute after the previous program and one minute before the next:
        /// neighbours at 08:00 and 12:00 allow 08:01 to 11:59. The last program may reach 23:59,
        /// and the first has both bounds at zero, which keeps it at 00:00. Grid.Row is used as the
        /// index into _programs.
        /// </summary>
        private void Program_GotFocus(object sender, RoutedEventArgs e)
        {
            var program = (FocusableLabel)sender;
            if (_selectedProgram != null && !ReferenceEquals(_selectedProgram, program))
            {
                ((ProgramContent)_selectedProgram.Content).IsEditing = false;
            }

            if (!ReferenceEquals(_selectedProgram, program))
            {
                var content = (ProgramContent)program.Content;
                var i = (int)program.GetValue(Grid.RowProperty);
                if (i > 0)
                {
                    content.MinTime = TimeSpan.Parse(_programs[i - 1].Time).Add(TimeSpan.FromMinutes(1));
                }
                else
                {
                    content.MinTime = TimeSpan.Zero;
                }

                if (i < _programs.Count - 1 && i != 0)
                {
                    content.MaxTime = TimeSpan.Parse(_programs[i + 1].Time).Subtract(TimeSpan.FromMinutes(1));
                }
                else
                {
                    if (i != 0)
                        content.MaxTime = TimeSpan.Parse("23:59");
                    else
                        content.MaxTime = TimeSpan.Zero;
                }
                content.IsEditing = true;
                _selectedProgram = program;
                ProgramSelected?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Runs on the target day plan. The drop position is the press point plus the adorner
        /// offset minus the press offset inside the element, which gives the dragged label's top
        /// edge. That edge is mapped to minutes exactly as in Time view. The casts assume both day
        /// plans create the same content type. Workflow entries get new view models owned by the
        /// new program, while other content is shared by reference.
        /// </summary>
        private void ChangeProgramDay(FocusableLabel oldProgram, DayPlanControl oldDay, DayPlanControl newDay, bool copy)
        {
            var pos = ScheduleGrid.PointFromScreen(new Point(_startPoint.X + _overlayElement.LeftOffset - _originalElementPoint.X,
                _startPoint.Y + _overlayElement.TopOffset - _originalElementPoint.Y));
            var time = pos.Y * 1440 / ScheduleGrid.ActualHeight;

            var newProgram = newDay.AddProgram(time);
            if (oldProgram.Content is PhasePlanProgramContent)
            {
                ((PhasePlanProgramContent)newProgram).PhasePlan = ((PhasePlanProgramContent)oldProgram.Content).PhasePlan;
            }
            else if (oldProgram.Content is TldPhasePlanProgramContent)
            {
                ((TldPhasePlanProgramContent)newProgram).PhasePlan = ((TldPhasePlanProgramContent)oldProgram.Content).PhasePlan;
            }
            else if (oldProgram.Content is MessageProgramContent)
            {
                ((MessageProgramContent)newProgram).Message = ((MessageProgramContent)oldProgram.Content).Message;
                ((MessageProgramContent)newProgram).Trigger = ((MessageProgramContent)oldProgram.Content).Trigger;
            }
            else if (oldProgram.Content is ActivateWorkflowProgramContent)
            {
                var oldContent = (ActivateWorkflowProgramContent)oldProgram.Content;
                var newContent = (ActivateWorkflowProgramContent)newProgram;
                if (oldContent.Workflows != null)
                {
                    newContent.Workflows = new ObservableCollection<ActivateWorkflowViewModel>();
                    foreach (var w in oldContent.Workflows)
                    {
                        newContent.Workflows.Add(new ActivateWorkflowViewModel(newContent, w.Workflow, w.Active));
                    }
                }
            }
            else if (oldProgram.Content is SwzWizardProgramContent)
            {
                ((SwzWizardProgramContent)newProgram).SelectedProgram = ((SwzWizardProgramContent)oldProgram.Content).SelectedProgram;
            }

            newProgram.Control = newDay;
            // A move empties the source's midnight row rather than deleting it, and deletes any
            // other row. A copy leaves the source untouched.
            if (!copy)
            {
                if ((int)oldProgram.GetValue(Grid.RowProperty) == 0)
                {
                    ClearContent(oldProgram.Content as ProgramContent);
                }
                else
                {
                    oldDay.DeleteProgram(oldProgram);
                }

                oldDay.HasChanged = true;
            }

            newDay.HasChanged = true;
        }

        /// <summary>
        /// Empties a program's payload but keeps its row and start time, so a program without
        /// content is not exported by GetSchedule.
        /// </summary>
        private void ClearContent(ProgramContent programContent)
        {
            if (programContent is PhasePlanProgramContent)
                (programContent as PhasePlanProgramContent).PhasePlan = null;
            else if (programContent is TldPhasePlanProgramContent)
                (programContent as TldPhasePlanProgramContent).PhasePlan = null;
            else if (programContent is MessageProgramContent)
            {
                (programContent as MessageProgramContent).Message = null;
                (programContent as MessageProgramContent).Trigger = null;
            }
            else if (programContent is ActivateWorkflowProgramContent)
            {
                if ((programContent as ActivateWorkflowProgramContent).Workflows != null)
                {
                    (programContent as ActivateWorkflowProgramContent).Workflows.Clear();
                    (programContent as ActivateWorkflowProgramContent).Workflows = null;
                }
            }
            else if (programContent is SwzWizardProgramContent)
            {
                ((programContent as SwzWizardProgramContent)).SelectedProgram = null;
            }
        }

        /// <summary>
        /// Ends editing on the selected program and forgets it, without moving keyboard focus.
        /// </summary>
        public void Unselect()
        {
            if (_selectedProgram != null)
            {
                ((ProgramContent)_selectedProgram.Content).IsEditing = false;
                _selectedProgram = null;
            }
        }

        /// <summary>
        /// Takes the row index from the label's Grid.Row. It removes the label, splitter,
        /// registered row name, row definition and list entry at that index, then moves later rows
        /// up one and recolours them for their new positions. If the first program was removed and
        /// others remain, the new first one is set to 00:00 so the day still starts at midnight.
        /// </summary>
        private void DeleteProgram(FocusableLabel programToDelete)
        {
            var index = (int)programToDelete.GetValue(Grid.RowProperty);
            ScheduleGrid.Children.Remove(programToDelete);
            ScheduleGrid.Children.Remove(((ProgramContent)programToDelete.Content).Splitter);
            UnregisterName(ScheduleGrid.RowDefinitions[index].Name);
            ScheduleGrid.RowDefinitions.RemoveAt(index);
            _programs.RemoveAt(index);
            for (var i = index; i < _programs.Count; i++)
            {
                var x = (int)_programs[i].Parent.GetValue(Grid.RowProperty);
                _programs[i].Parent.SetValue(Grid.RowProperty, x - 1);
                _programs[i].Splitter.SetValue(Grid.RowProperty, x - 1);
                var colorIndex = i % ColorCycle.Length;
                var from = Color.FromArgb(50, ColorCycle[colorIndex].R, ColorCycle[colorIndex].G,
                    ColorCycle[colorIndex].B);
                var brush = new LinearGradientBrush(ColorCycle[colorIndex], from, 0.0);
                _programs[i].Background = brush;
            }

            if (index != 0)
            {
                HasChanged = true;
            }
            else if (_programs.Count > 0)
            {
                HasChanged = true;
                _programs[0].Time = "00:00";
            }

            RecomputeHeights();
        }

        /// <summary>
        /// Rebuilds the grid from actions sorted by time. A midnight row is added first unless the
        /// first action is at 0 seconds, in which case that action creates the midnight row itself.
        /// Actions with the same time share one program: two workflow actions at 07:00 become one
        /// program listing both workflows. An action is skipped when its container cannot be found
        /// and it is neither a task action nor a wizard action with a usable guid.
        /// </summary>
        public async Task LoadSchedule(List<DayPlanAction> data, DateTime date)
        {
            _date = date;
            data = data.OrderBy(T => T.Time).ToList();
            ClearSchedule();
            if (data.Count == 0)
            {
                InitializeDayPlan();
            }
            else
            {
                if (data[0].Time != 0)
                    InitializeDayPlan();
            }

            foreach (var dayPlanAction in data)
            {
                // Action times are seconds since midnight; 27000 becomes 07:30.
                var time = TimeSpan.FromSeconds(dayPlanAction.Time.Value);
                int? id = null;
                Guid? guid = null;
                if (dayPlanAction is ActivatePhasePlanDayPlanAction phasePlanAction)
                {
                    id = phasePlanAction.PhasePlanId;
                }
                else if (dayPlanAction is ActivateMessageDayPlanAction messageAction)
                {
                    id = messageAction.MessageId;
                }
                else if (dayPlanAction is ServiceBusCommandDayPlanAction serviceBusCommandDayPlanAction)
                {
                    // The command name and JSON shapes match those written by GetSchedule, so
                    // saved server actions load back into the same program kinds.
                    if (serviceBusCommandDayPlanAction.CommandName == "ActivateWorkflow")
                    {
                        var jsonObj = JsonConvert.DeserializeObject<ActivateWorkflowMock>(serviceBusCommandDayPlanAction.JsonCommandData);
                        id = jsonObj.WorkflowId;
                    }
                    else if (serviceBusCommandDayPlanAction.CommandName == "SwzWizardSchedule")
                    {
                        guid = JsonConvert.DeserializeObject<SwzWizardScheduleMock>(serviceBusCommandDayPlanAction.JsonCommandData).GUID;
                    }
                }

                var container = default(ContainerBase);
                if (id != null)
                {
                    // Tries the client's container cache first. On a miss, it fetches that single
                    // id from the server and looks again, so the load may wait on the network for
                    // each missing container.
                    container = JlContext.Client.Containers.Lookup(id.Value).ValueOrDefault();
                    if (container == null)
                    {
                        await JlContext.Client.GetContainers(new List<int> { id.Value });
                        container = JlContext.Client.Containers.Lookup(id.Value).ValueOrDefault();
                    }
                }

                // A wizard guid that is not Guid.Empty and not among the window's program sets is
                // discarded, so the action is dropped unless something else keeps it. An empty
                // guid is kept as it is.
                if (guid != null
                    && guid != Guid.Empty
                    && !Window.SwzWizardProgramSets.Any(t => t.Item2 == guid.Value))
                {
                    guid = null;
                }

                if (container != null || dayPlanAction is ActivateTaskDayPlanAction || guid != null)
                {
                    // Reuses the program already starting at this exact time, such as the midnight
                    // row.
                    var program = _programs.SingleOrDefault(t => TimeSpan.Parse(t.Time) == time);
                    if (program == null)
                    {
                        program = AddProgram(TimeSpan.FromSeconds(dayPlanAction.Time.Value).TotalMinutes, false);
                        program.Time = string.Format("{0:00}:{1:00}", time.Hours, time.Minutes);
                    }

                    if (dayPlanAction is ActivatePhasePlanDayPlanAction)
                    {
                        if (container is TrafficLightPhasePlan)
                        {
                            ((PhasePlanProgramContent)program).PhasePlan = container as TrafficLightPhasePlan;
                        }
                        else if (container is TldPhasePlan)
                        {
                            ((TldPhasePlanProgramContent)program).PhasePlan = container as TldPhasePlan;
                        }
                    }
                    else if (dayPlanAction is ActivateMessageDayPlanAction)
                    {
                        ((MessageProgramContent)program).Message = container as Message;
                    }
                    else if (dayPlanAction is ActivateTaskDayPlanAction)
                    {
                        ((MessageProgramContent)program).Trigger = ((SetSpeedTrailerTriggersTaskParam)(dayPlanAction as ActivateTaskDayPlanAction).TaskParam).SpeedTrailerTriggerConfig;
                    }
                    else if (dayPlanAction is ServiceBusCommandDayPlanAction a)
                    {
                        if (a.CommandName == "ActivateWorkflow")
                        {
                            var p = (ActivateWorkflowProgramContent)program;
                            var jsonObj = JsonConvert.DeserializeObject<ActivateWorkflowMock>(a.JsonCommandData);
                            if (p.Workflows == null)
                            {
                                p.Workflows = new ObservableCollection<ActivateWorkflowViewModel>();
                            }

                            p.Workflows.Add(new ActivateWorkflowViewModel(p, container as Workflow, jsonObj.Start));
                        }
                        else if (a.CommandName == "SwzWizardSchedule")
                        {
                            var p = (SwzWizardProgramContent)program;
                            p.SelectedProgram = guid;
                        }
                    }
                }
            }

            // Heights are fixed once all rows exist, and HasChanged is cleared so the loaded state
            // counts as unchanged.
            RecomputeHeights();
            HasChanged = false;
        }


        /// <summary>
        /// Builds a new action list on every read; assigned values are ignored.
        /// </summary>
        public List<DayPlanAction> Data
        {
            get { return this.GetSchedule(); }
            set { }
        }

        /// <summary>
        /// JSON payload of an ActivateWorkflow service bus command; serialized by GetSchedule and
        /// read back by LoadSchedule for WorkflowId and Start.
        /// </summary>
        private class ActivateWorkflowMock
        {
            public int EnterpriseId { get; set; }
            public int WorkflowId { get; set; }
            public bool Start { get; set; }
        }

        /// <summary>
        /// Converts each program with content into day plan actions stamped with its start in
        /// seconds: 07:30 becomes 27000. Device programs produce one action each. For VMS devices,
        /// a trigger set takes precedence over a message. Workflow programs produce one command per
        /// listed workflow, carrying its active flag, and a program with no workflow list produces
        /// none.
        /// </summary>
        private List<DayPlanAction> GetSchedule()
        {
            var actions = new List<DayPlanAction>();

            for (var i = 0; i < _programs.Count; i++)
            {
                var time = TimeSpan.Parse(_programs[i].Time);
                if (_programs[i].HaveContent())
                {
                    if (Device is PtssDevice)
                    {
                        int? phasePlanId = ((PhasePlanProgramContent)_programs[i]).PhasePlan?.Id;
                        actions.Add(new ActivatePhasePlanDayPlanAction
                        {
                            Time = (uint)time.TotalSeconds,
                            PhasePlanId = phasePlanId,
                            Type = DayPlanActionType.ActivatePhasePlan
                        });
                    }
                    else if (Device is TldDevice)
                    {
                        int? phasePlanId = ((TldPhasePlanProgramContent)_programs[i]).PhasePlan?.Id;
                        actions.Add(new ActivatePhasePlanDayPlanAction
                        {
                            Time = (uint)time.TotalSeconds,
                            PhasePlanId = phasePlanId,
                            Type = DayPlanActionType.ActivatePhasePlan
                        });
                    }
                    else if (Device is VmsDevice)
                    {
                        // ReSharper disable once MergeIntoPattern
                        if (((MessageProgramContent)_programs[i]).Trigger != null)
                        {
                            actions.Add(new ActivateTaskDayPlanAction
                            {
                                Time = (uint)time.TotalSeconds,
                                Type = DayPlanActionType.ActivateTask,
                                TaskType = TaskType.SetSpeedTrailerTriggers,
                                TaskParam = new SetSpeedTrailerTriggersTaskParam
                                {
                                    DeviceId = Device.Id,
                                    SpeedTrailerTriggerConfig = ((MessageProgramContent) _programs[i]).Trigger
                                }
                            });
                        }
                        else
                        {
                            int? id = ((MessageProgramContent) _programs[i]).Message?.Id;
                            actions.Add(new ActivateMessageDayPlanAction
                            {
                                Time = (uint) time.TotalSeconds,
                                MessageId = id,
                                Type = DayPlanActionType.ActivateMessage
                            });
                        }
                    }
                    else if (Device is null)
                    {
                        if (ServerActionType == ServerActionScheduleType.ActivateWorkflow)
                        {
                            var w = ((ActivateWorkflowProgramContent)_programs[i]).Workflows;
                            if (w != null)
                            {
                                foreach (var t in w)
                                {
                                    var mock = new ActivateWorkflowMock()
                                    {
                                        EnterpriseId = t.Workflow.EnterpriseId,
                                        WorkflowId = t.Workflow.Id,
                                        Start = t.Active
                                    };
                                    // EndpointName and CommandName are fixed strings; LoadSchedule
                                    // recognises the command only by the same CommandName.
                                    actions.Add(new ServiceBusCommandDayPlanAction
                                    {
                                        Time = (uint)time.TotalSeconds,
                                        Type = DayPlanActionType.ServiceBusCommand,
                                        EndpointName = "Aggregator",
                                        CommandName = "ActivateWorkflow",
                                        JsonCommandData = JsonConvert.SerializeObject(mock, Formatting.Indented)
                                    });
                                }
                            }
                        }
                        else if (ServerActionType == ServerActionScheduleType.SwzWizard)
                        {
                            var mock = new SwzWizardScheduleMock()
                            {
                                EnterpriseId = JlContext.Client.SelectedEnterprise.Id,
                                GUID = ((SwzWizardProgramContent)_programs[i]).SelectedProgram.Value
                            };
                            actions.Add(new ServiceBusCommandDayPlanAction
                            {
                                Time = (uint)time.TotalSeconds,
                                Type = DayPlanActionType.ServiceBusCommand,
                                EndpointName = "Aggregator",
                                CommandName = "SwzWizardSchedule",
                                JsonCommandData = JsonConvert.SerializeObject(mock, Formatting.Indented)
                            });
                        }
                    }
                }
            }

            return actions;
        }

        /// <summary>
        /// JSON payload of a SwzWizardSchedule command; LoadSchedule reads back only GUID.
        /// </summary>
        private class SwzWizardScheduleMock
        {
            public int EnterpriseId { get; set; }
            public Guid GUID { get; set; }
        }

        /// <summary>
        /// Every row name is unregistered before the rows are cleared, because _nameIndex restarts
        /// at 0 and registering an existing name again throws.
        /// </summary>
        public void ClearSchedule()
        {
            for (var i = 0; i < ScheduleGrid.RowDefinitions.Count; i++)
            {
                UnregisterName(ScheduleGrid.RowDefinitions[i].Name);
            }

            _selectedProgram = null;
            ScheduleGrid.Children.Clear();
            ScheduleGrid.RowDefinitions.Clear();
            _programs.Clear();
            _nameIndex = 0;
        }

        /// <summary>
        /// A time picker change counts as an edit only while the selected program is in editing
        /// mode.
        /// </summary>
        private void TimePicker_SelectedTimeChanged(object sender, TimeSelectedChangedRoutedEventArgs e)
        {
            if (_selectedProgram != null && ((ProgramContent) _selectedProgram.Content).IsEditing)
                HasChanged = true;
        }

        /// <summary>
        /// Maps the selected row to its position in the exported action list. When the first
        /// program starts at 00:00 and has no content, GetSchedule skips it, so the index moves
        /// back by one. For example, with an empty 00:00, 08:00 and 12:00, selecting 12:00 gives
        /// row 2 and index 1. With nothing selected, the result is 0.
        /// </summary>
        public int SelectedProgramIndex
        {
            get
            {
                if (_selectedProgram != null && _programs.Count > 0)
                {
                    var add = true;
                    if (TimeSpan.Parse(_programs[0].Time).TotalMinutes == 0)
                        add = _programs[0].HaveContent();
                    if (add)
                        return (int) _selectedProgram.GetValue(Grid.RowProperty);
                    return (int) _selectedProgram.GetValue(Grid.RowProperty) - 1;
                }

                return 0;
            }
        }

        /// <summary>
        /// Time sizes rows by the minutes each program covers, and List gives every row the same
        /// height.
        /// </summary>
        public enum ScheduleWeekViewMode
        {
            Time,
            List
        }

        public ScheduleWeekViewMode ViewMode
        {
            get => _viewMode;
            // Changing the mode resizes the rows at once, using the rules in RecomputeHeights.
            set
            {
                _viewMode = value;
                RecomputeHeights();
            }
        }
    }
}
