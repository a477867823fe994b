using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace BelteDex.JamLogic.Client.WpfInterface.Views.UserControls
{
    /// <summary>
    /// A label that takes keyboard focus when pressed, so a click (left or right) selects the
    /// program it shows.
    /// </summary>
    public class FocusableLabel : Label
    {
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            Focus();
            base.OnPreviewMouseDown(e);
        }
    }

    /// <summary>
    /// Draws a faded copy of the adorned element, moved by LeftOffset and TopOffset, while a
    /// program is dragged.
    /// </summary>
    public class SimpleAdorner : Adorner
    {
        private double _leftOffset;
        private double _topOffset;

        public SimpleAdorner(UIElement adornedElement) : base(adornedElement)
        {
            IsHitTestVisible = false;
        }

        public double LeftOffset
        {
            get => _leftOffset;
            set
            {
                _leftOffset = value;
                InvalidateVisual();
            }
        }

        public double TopOffset
        {
            get => _topOffset;
            set
            {
                _topOffset = value;
                InvalidateVisual();
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var brush = new VisualBrush(AdornedElement) { Opacity = 0.5 };
            drawingContext.DrawRectangle(brush, null, new Rect(new Point(LeftOffset, TopOffset), AdornedElement.RenderSize));
        }
    }

    /// <summary>
    /// Picks the template of a program by its kind: phase plan (traffic light or TLD), message,
    /// workflow or work-zone wizard.
    /// </summary>
    public class ProgramDataTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate _phasePlan;
        private readonly DataTemplate _message;
        private readonly DataTemplate _activateWorkflow;
        private readonly DataTemplate _swzWizard;

        public ProgramDataTemplateSelector(DataTemplate phasePlan, DataTemplate message, DataTemplate activateWorkflow, DataTemplate swzWizard)
        {
            _phasePlan = phasePlan;
            _message = message;
            _activateWorkflow = activateWorkflow;
            _swzWizard = swzWizard;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return item switch
            {
                PhasePlanProgramContent or TldPhasePlanProgramContent => _phasePlan,
                MessageProgramContent => _message,
                ActivateWorkflowProgramContent => _activateWorkflow,
                SwzWizardProgramContent => _swzWizard,
                _ => base.SelectTemplate(item, container)
            };
        }
    }

    /// <summary>
    /// Picks the preview template of a program's tooltip: phase plan or message.
    /// </summary>
    public class ToolTipDataTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate _phasePlan;
        private readonly DataTemplate _message;

        public ToolTipDataTemplateSelector(DataTemplate phasePlan, DataTemplate message)
        {
            _phasePlan = phasePlan;
            _message = message;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return item switch
            {
                PhasePlanProgramContent or TldPhasePlanProgramContent => _phasePlan,
                MessageProgramContent => _message,
                _ => base.SelectTemplate(item, container)
            };
        }
    }

    /// <summary>
    /// Binds a program's start time to the height of its grid row (the parameter is the program's
    /// label). In time view a row's height is its duration, at ActualHeight/1440 pixels per
    /// minute, so the start is the sum of the rows above it: for example rows of 150 and 75 on a
    /// 600 px grid put the third program at 09:00. Setting a time lays the rows out again. In
    /// list view the heights say nothing about times and nothing is changed.
    /// </summary>
    public class RowHeightToTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var label = (FrameworkElement)parameter;
            var control = ((ProgramContent)label.GetValue(ContentControl.ContentProperty))?.Control;
            if (label.Parent is not Grid grid || control == null || control.ViewMode != DayPlanControl.ScheduleWeekViewMode.Time || grid.ActualHeight <= 0)
                return Binding.DoNothing;
            var row = Grid.GetRow(label);
            double height = 0;
            for (var i = 0; i < row && i < grid.RowDefinitions.Count; i++)
                height += grid.RowDefinitions[i].Height.Value;
            var ts = TimeSpan.FromMinutes(Math.Round(height * 1440 / grid.ActualHeight));
            return string.Format("{0:00}:{1:00}", ts.Hours, ts.Minutes);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var control = ((ProgramContent)((FrameworkElement)parameter).GetValue(ContentControl.ContentProperty))?.Control;
            if (control != null)
                control.ViewMode = control.ViewMode;
            return Binding.DoNothing;
        }
    }

    public delegate void TimeSelectedChangedRoutedEventHandler(object sender, TimeSelectedChangedRoutedEventArgs e);

    public class TimeSelectedChangedRoutedEventArgs : RoutedEventArgs
    {
        public TimeSelectedChangedRoutedEventArgs(RoutedEvent routedEvent, TimeSpan oldTime, TimeSpan newTime) : base(routedEvent)
        {
            OldTime = oldTime;
            NewTime = newTime;
        }

        public TimeSpan OldTime { get; }
        public TimeSpan NewTime { get; }
    }

    /// <summary>
    /// Edits a time as "HH:mm" text. The typed time is kept within MinTime and MaxTime when the
    /// box loses focus or Enter is pressed; a text that is not a time puts the last time back.
    /// </summary>
    public class TimePicker : TextBox
    {
        public static readonly DependencyProperty SelectedTimeProperty = DependencyProperty.Register(nameof(SelectedTime), typeof(string), typeof(TimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TimePicker)d).Text = (string)e.NewValue));
        public static readonly DependencyProperty MinTimeProperty = DependencyProperty.Register(nameof(MinTime), typeof(TimeSpan), typeof(TimePicker));
        public static readonly DependencyProperty MaxTimeProperty = DependencyProperty.Register(nameof(MaxTime), typeof(TimeSpan), typeof(TimePicker),
            new PropertyMetadata(new TimeSpan(23, 59, 0)));
        public static readonly RoutedEvent SelectedTimeChangedEvent = EventManager.RegisterRoutedEvent(nameof(SelectedTimeChanged), RoutingStrategy.Bubble,
            typeof(TimeSelectedChangedRoutedEventHandler), typeof(TimePicker));

        public string SelectedTime
        {
            get => (string)GetValue(SelectedTimeProperty);
            set => SetValue(SelectedTimeProperty, value);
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

        public event TimeSelectedChangedRoutedEventHandler SelectedTimeChanged
        {
            add => AddHandler(SelectedTimeChangedEvent, value);
            remove => RemoveHandler(SelectedTimeChangedEvent, value);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            Commit();
            base.OnLostKeyboardFocus(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                Commit();
            base.OnKeyDown(e);
        }

        private void Commit()
        {
            TimeSpan.TryParse(SelectedTime, out var oldTime);
            if (!TimeSpan.TryParse(Text, out var newTime))
            {
                Text = SelectedTime;
                return;
            }

            if (newTime < MinTime) newTime = MinTime;
            if (newTime > MaxTime) newTime = MaxTime;
            var text = string.Format("{0:00}:{1:00}", newTime.Hours, newTime.Minutes);
            Text = text;
            if (text == SelectedTime)
                return;
            SelectedTime = text;
            RaiseEvent(new TimeSelectedChangedRoutedEventArgs(SelectedTimeChangedEvent, oldTime, newTime));
        }
    }
}
