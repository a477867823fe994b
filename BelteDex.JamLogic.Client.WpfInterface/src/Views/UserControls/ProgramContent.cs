/*
 * Holds the data of one program in a day plan, one subclass for each kind: phase plan, TLD phase
 * plan, message, workflow activation or work-zone wizard set. ProgramDataTemplateSelector and
 * ToolTipDataTemplateSelector pick a template by the concrete subclass, so a new kind needs a case
 * there too. RowHeightToTimeConverter reaches the owning DayPlanControl through Control to decide
 * whether Time may follow the row heights. Most data sits in dependency properties so templates
 * and bindings see each change, while HaveContent tells whether a program has anything to
 * activate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Templates;

namespace BelteDex.JamLogic.Client.WpfInterface.Views.UserControls
{
    /// <summary>
    /// One program (row) of a DayPlanControl: the content of its FocusableLabel, which becomes its
    /// logical Parent. Time ("HH:mm") is bound to the height of the program's grid row.
    /// </summary>
    public abstract class ProgramContent : FrameworkContentElement
    {
        /// <summary>
        /// Registered without metadata, so the default values are null, false and TimeSpan.Zero,
        /// and no change callback runs; whatever reacts to a new value does so through bindings.
        /// </summary>
        public static readonly DependencyProperty TimeProperty = DependencyProperty.Register(nameof(Time), typeof(string), typeof(ProgramContent));
        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Register(nameof(Background), typeof(Brush), typeof(ProgramContent));
        public static readonly DependencyProperty IsEditingProperty = DependencyProperty.Register(nameof(IsEditing), typeof(bool), typeof(ProgramContent));
        public static readonly DependencyProperty MinTimeProperty = DependencyProperty.Register(nameof(MinTime), typeof(TimeSpan), typeof(ProgramContent));
        /// <summary>
        /// An unset MaxTime is TimeSpan.Zero (00:00), not the 23:59 that TimePicker defaults to, so
        /// it must be assigned wherever the range is used.
        /// </summary>
        public static readonly DependencyProperty MaxTimeProperty = DependencyProperty.Register(nameof(MaxTime), typeof(TimeSpan), typeof(ProgramContent));

        public string Time
        {
            get => (string)GetValue(TimeProperty);
            set => SetValue(TimeProperty, value);
        }

        public Brush Background
        {
            get => (Brush)GetValue(BackgroundProperty);
            set => SetValue(BackgroundProperty, value);
        }

        /// <summary>
        /// True while the program is the selected one; its time can then be edited between MinTime
        /// and MaxTime.
        /// </summary>
        public bool IsEditing
        {
            get => (bool)GetValue(IsEditingProperty);
            set => SetValue(IsEditingProperty, value);
        }

        public TimeSpan MinTime
        {
            get => (TimeSpan)GetValue(MinTimeProperty);
            set => SetValue(MinTimeProperty, value);
        }

        public TimeSpan MaxTime
        {
            get => (TimeSpan)GetValue(MaxTimeProperty);
            set => SetValue(MaxTimeProperty, value);
        }

        public GridSplitter Splitter { get; set; }

        /// <summary>
        /// RowHeightToTimeConverter returns Binding.DoNothing while this is null, so Time is not
        /// updated from the row heights until the program is given its control.
        /// </summary>
        public DayPlanControl Control { get; set; }

        /// <summary>
        /// False when the program holds nothing to activate; such a program gives no action.
        /// </summary>
        public abstract bool HaveContent();

        /// <summary>
        /// Shared helper so each subclass registers its payload property with a single line; it
        /// passes no metadata, so the default is the default of TValue.
        /// </summary>
        protected static DependencyProperty Register<TOwner, TValue>(string name)
        {
            return DependencyProperty.Register(name, typeof(TValue), typeof(TOwner));
        }
    }

    public class PhasePlanProgramContent : ProgramContent
    {
        public static readonly DependencyProperty PhasePlanProperty = Register<PhasePlanProgramContent, TrafficLightPhasePlan>(nameof(PhasePlan));

        public TrafficLightPhasePlan PhasePlan
        {
            get => (TrafficLightPhasePlan)GetValue(PhasePlanProperty);
            set => SetValue(PhasePlanProperty, value);
        }

        /// <summary>
        /// A phase-plan program counts as having content only once a plan is assigned.
        /// </summary>
        public override bool HaveContent() => PhasePlan != null;

        /// <summary>
        /// Carries over PhasePlan, Time and Background only; IsEditing, MinTime, MaxTime, Control
        /// and Splitter are left at their defaults, so the caller must set them again before the
        /// clone is laid out or edited.
        /// </summary>
        public PhasePlanProgramContent Clone()
        {
            return new PhasePlanProgramContent { PhasePlan = PhasePlan, Time = Time, Background = Background };
        }
    }

    public class TldPhasePlanProgramContent : ProgramContent
    {
        public static readonly DependencyProperty PhasePlanProperty = Register<TldPhasePlanProgramContent, TldPhasePlan>(nameof(PhasePlan));

        public TldPhasePlan PhasePlan
        {
            get => (TldPhasePlan)GetValue(PhasePlanProperty);
            set => SetValue(PhasePlanProperty, value);
        }

        /// <summary>
        /// Same rule as the traffic-light phase plan: content exists only when PhasePlan is set.
        /// </summary>
        public override bool HaveContent() => PhasePlan != null;

        public TldPhasePlanProgramContent Clone()
        {
            return new TldPhasePlanProgramContent { PhasePlan = PhasePlan, Time = Time, Background = Background };
        }
    }

    /// <summary>
    /// A VMS program: a message, or for a speed trailer its trigger settings (one excludes the
    /// other). The preview is drawn with the device's template and parameters.
    /// </summary>
    public class MessageProgramContent : ProgramContent
    {
        public static readonly DependencyProperty MessageProperty = Register<MessageProgramContent, Message>(nameof(Message));
        public static readonly DependencyProperty TriggerProperty = Register<MessageProgramContent, SpeedTrailerTriggers>(nameof(Trigger));

        public Message Message
        {
            get => (Message)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public SpeedTrailerTriggers Trigger
        {
            get => (SpeedTrailerTriggers)GetValue(TriggerProperty);
            set => SetValue(TriggerProperty, value);
        }

        /// <summary>
        /// Plain CLR properties, not dependency properties: changing them later raises no
        /// notification, so a preview already drawn keeps the old template, parameters and size.
        /// </summary>
        public VmsTemplate Template { get; set; }
        public MultiParameters Parameters { get; set; }
        public double PreviewWidth { get; set; }
        public double PreviewHeight { get; set; }

        /// <summary>
        /// Either payload is enough, since a program holds a message or, for a speed trailer,
        /// triggers.
        /// </summary>
        public override bool HaveContent() => Message != null || Trigger != null;

        /// <summary>
        /// Copies every member set here except IsEditing, MinTime, MaxTime, Control and Splitter.
        /// </summary>
        public MessageProgramContent Clone()
        {
            return new MessageProgramContent
            {
                Message = Message,
                Trigger = Trigger,
                Template = Template,
                Parameters = Parameters,
                PreviewWidth = PreviewWidth,
                PreviewHeight = PreviewHeight,
                Time = Time,
                Background = Background
            };
        }
    }

    /// <summary>
    /// A server program that starts or stops workflows.
    /// </summary>
    public class ActivateWorkflowProgramContent : ProgramContent
    {
        public static readonly DependencyProperty WorkflowsProperty = Register<ActivateWorkflowProgramContent, ObservableCollection<ActivateWorkflowViewModel>>(nameof(Workflows));

        public ObservableCollection<ActivateWorkflowViewModel> Workflows
        {
            get => (ObservableCollection<ActivateWorkflowViewModel>)GetValue(WorkflowsProperty);
            set => SetValue(WorkflowsProperty, value);
        }

        /// <summary>
        /// Both a null collection and an empty one mean nothing to activate; for example, a program
        /// whose last workflow was removed (Count 0) gives no action.
        /// </summary>
        public override bool HaveContent() => Workflows != null && Workflows.Count > 0;
    }

    /// <summary>
    /// A server program that applies one of the work-zone wizard's program sets, given as pairs
    /// of a name and a Guid.
    /// </summary>
    public class SwzWizardProgramContent : ProgramContent
    {
        /// <summary>
        /// Guid? defaults to null, so a new wizard program has no content until a set is chosen.
        /// </summary>
        public static readonly DependencyProperty SelectedProgramProperty = Register<SwzWizardProgramContent, Guid?>(nameof(SelectedProgram));

        /// <summary>
        /// ProgramSets is get-only and is assigned only here, so the choices come with
        /// construction; the list itself is kept as passed.
        /// </summary>
        public SwzWizardProgramContent(List<Tuple<string, Guid>> programSets)
        {
            ProgramSets = programSets;
        }

        public List<Tuple<string, Guid>> ProgramSets { get; }

        public Guid? SelectedProgram
        {
            get => (Guid?)GetValue(SelectedProgramProperty);
            set => SetValue(SelectedProgramProperty, value);
        }

        /// <summary>
        /// Only the chosen Guid counts; ProgramSets having entries does not give the program
        /// content.
        /// </summary>
        public override bool HaveContent() => SelectedProgram != null;
    }
}
