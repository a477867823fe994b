/*
 * Lets the user pick a start/end window through two DateTimePicker template parts, a range
 * ComboBox and prior/forward buttons, and mirrors the result into SelectedStartDate and
 * SelectedEndDate. The combo's SelectedIndex is cast straight to DownloadRange, and each selection
 * change runs SetSelectedRange, then CalculateDates, then sets the enabled state of buttons and
 * pickers. Picker edits flow through DateTimePickers_ValueChanged back into the properties and
 * CalculateDates, and the buttons call ModifyRange. The shared _shouldUpdate flag is cleared
 * around programmatic picker writes so those writes do not trigger another recalculation.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;

namespace BelteDex.Controls
{
    /// <summary>
    /// Names the parts OnApplyTemplate looks up; a part that is absent or of another type leaves
    /// its field null, and its handler is attached only when the part was found.
    /// </summary>
    [TemplatePart(Name = "PART_StartDate", Type = typeof(DateTimePicker))]
    [TemplatePart(Name = "PART_EndDate", Type = typeof(DateTimePicker))]
    [TemplatePart(Name = "PART_Prior", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Forward", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Range", Type = typeof(ComboBox))]

    public class DateTimeRangePicker : Control
    {
        static DateTimeRangePicker()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DateTimeRangePicker), new FrameworkPropertyMetadata(typeof(DateTimeRangePicker)));
        }

        /// <summary>
        /// The placeholder pickers and combo box keep those fields non-null until OnApplyTemplate
        /// swaps in the template parts; the prior and forward buttons get no placeholder.
        /// </summary>
        public DateTimeRangePicker()
        {
            _endDatePicker = new DateTimePicker();
            _startDatePicker = new DateTimePicker();
            _rangeComboBox = new ComboBox();
            Loaded += new RoutedEventHandler(DateTimeRangePicker_Loaded);
        }

        /// <summary>
        /// Start is set to the converted current time, and the selection handler then runs
        /// directly, as if the combo had changed, so SelectedRange is read from the combo index and
        /// both dates are recomputed before any user input.
        /// </summary>
        private void DateTimeRangePicker_Loaded(object sender, RoutedEventArgs e)
        {
            SelectedStartDate = ConvertToTimeZone(DateTime.Now);
            RangeComboBox_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Returns the value unchanged when no converter is set; otherwise calls Convert with
        /// target type DateTime, no parameter and the current culture, then unboxes the result, so
        /// the converter must return a DateTime.
        /// </summary>
        private DateTime ConvertToTimeZone(DateTime value)
        {
            if (TimeZoneConverter == null) return value;
            return (DateTime)TimeZoneConverter.Convert(value, typeof(DateTime), null, CultureInfo.CurrentCulture);
        }

        #region "Enumeration"
        //IMPORTANT - make sure the enumeration is exactly the same as the combo values
        public enum DownloadRange
        {
            // Custom must be first!
            drCustom,

            // past Dynamic Ranges - starts counting backwards
            drLastHour, drLast6Hours, drLastDay, drLastWeek, drLastMonth, drLastYear,

            // past fixed ranges - starts counting backwards
            drHour, dr6Hours, drDay, drWeek, drMonth, drYear,

            // future fixed ranges - starts counting forward
            drNext5Min, drNextHour, drNext6Hours, drNextDay, drNextWeek, drNextMonth, drNextYear
        }
        #endregion

        #region "DependencyProperties and Properties"

        /// <summary>
        /// DateTime.Today is evaluated once, when this static field is initialised, so the default
        /// is the date at type initialisation, not at each instance's creation; the same holds for
        /// SelectedEndDate.
        /// </summary>
        public static readonly DependencyProperty SelectedStartDateProperty = DependencyProperty.Register("SelectedStartDate", typeof(DateTime?), typeof(DateTimeRangePicker), new FrameworkPropertyMetadata(DateTime.Today, FrameworkPropertyMetadataOptions.AffectsRender));
        [Category("Common Properties"), Bindable(true)]
        public DateTime? SelectedStartDate { get { return (DateTime?)GetValue(SelectedStartDateProperty); } set { SetValue(SelectedStartDateProperty, value); } }

        public static readonly DependencyProperty SelectedEndDateProperty = DependencyProperty.Register("SelectedEndDate", typeof(DateTime?), typeof(DateTimeRangePicker), new FrameworkPropertyMetadata(DateTime.Today, FrameworkPropertyMetadataOptions.AffectsRender));
        [Category("Common Properties"), Bindable(true)]
        public DateTime? SelectedEndDate { get { return (DateTime?)GetValue(SelectedEndDateProperty); } set { SetValue(SelectedEndDateProperty, value); } }

        /// <summary>
        /// OnApplyTemplate writes (int)SelectedRange into the combo's SelectedIndex and
        /// SetSelectedRange casts the index back, so enum order and combo item order must match one
        /// to one.
        /// </summary>
        public static readonly DependencyProperty SelectedRangeProperty = DependencyProperty.Register("SelectedRange", typeof(DownloadRange), typeof(DateTimeRangePicker), new FrameworkPropertyMetadata(DownloadRange.drLastDay, FrameworkPropertyMetadataOptions.AffectsRender));
        [Category("Common Properties"), Bindable(true)]
        public DownloadRange SelectedRange { get { return (DownloadRange)GetValue(SelectedRangeProperty); } set { SetValue(SelectedRangeProperty, value); } }

        public static readonly DependencyProperty ShowCustomRangeProperty = DependencyProperty.Register("ShowCustomRange", typeof(bool), typeof(DateTimeRangePicker), new FrameworkPropertyMetadata(true));
        [Category("Common Properties"), Bindable(true)]
        public bool ShowCustomRange { get { return (bool)GetValue(ShowCustomRangeProperty); } set { SetValue(ShowCustomRangeProperty, value); } }

        public static readonly DependencyProperty ShowNegativeRangesProperty = DependencyProperty.Register("ShowNegativeRanges", typeof(bool), typeof(DateTimeRangePicker), new FrameworkPropertyMetadata(true));
        [Category("Common Properties"), Bindable(true)]
        public bool ShowNegativeRanges { get { return (bool)GetValue(ShowNegativeRangesProperty); } set { SetValue(ShowNegativeRangesProperty, value); } }

        public static readonly DependencyProperty ShowNeutralRangesProperty = DependencyProperty.Register("ShowNeutralRanges", typeof(bool), typeof(DateTimeRangePicker), new FrameworkPropertyMetadata(true));
        [Category("Common Properties"), Bindable(true)]
        public bool ShowNeutralRanges { get { return (bool)GetValue(ShowNeutralRangesProperty); } set { SetValue(ShowNeutralRangesProperty, value); } }

        public static readonly DependencyProperty ShowPositiveRangesProperty = DependencyProperty.Register("ShowPositiveRanges", typeof(bool), typeof(DateTimeRangePicker), new FrameworkPropertyMetadata(true));
        [Category("Common Properties"), Bindable(true)]
        public bool ShowPositiveRanges { get { return (bool)GetValue(ShowPositiveRangesProperty); } set { SetValue(ShowPositiveRangesProperty, value); } }

        public static readonly DependencyProperty TimeZoneConverterProperty = DependencyProperty.Register("TimeZoneConverter", typeof(IValueConverter), typeof(DateTimeRangePicker), new UIPropertyMetadata(null));
        public IValueConverter TimeZoneConverter { get { return (IValueConverter)GetValue(TimeZoneConverterProperty); } set { SetValue(TimeZoneConverterProperty, value); } }

        public static readonly DependencyProperty IsLimitedDateRangeProperty = DependencyProperty.Register("IsLimitedDateRange", typeof(bool), typeof(DateTimeRangePicker), new UIPropertyMetadata(false));
        [Category("Common Properties"), Bindable(true)]
        public bool IsLimitedDateRange { get { return (bool)GetValue(IsLimitedDateRangeProperty); } set { SetValue(IsLimitedDateRangeProperty, value); } }

        #endregion

        /// <summary>
        /// Re-anchors the window to the present: end becomes the converted time one minute ahead,
        /// and for a drLast* range start is moved back by that range's length; for any other range
        /// start is left equal to end. Example: at 10:00 with drLast6Hours, end is 10:01 and start
        /// 04:01. Does nothing while _shouldUpdate is false.
        /// </summary>
        public void CalculateStartFromNow()
        {
            if (_shouldUpdate)
            {
                // The minute is added before conversion, so the end lies one minute past now in
                // the converted zone.
                var currentDate = ConvertToTimeZone(DateTime.Now.AddMinutes(1));
                var newStart = currentDate;
                switch (SelectedRange)
                {
                    // dynamic ranges
                    case DownloadRange.drLastHour: newStart = currentDate.AddHours(-1); break;
                    case DownloadRange.drLast6Hours: newStart = currentDate.AddHours(-6); break;
                    case DownloadRange.drLastDay: newStart = currentDate.AddDays(-1); break;
                    case DownloadRange.drLastWeek: newStart = currentDate.AddDays(-7); break;
                    case DownloadRange.drLastMonth: newStart = currentDate.AddMonths(-1); break;
                    case DownloadRange.drLastYear: newStart = currentDate.AddYears(-1); break;

                    case DownloadRange.drCustom: break;

                    default: break;
                }
                // The guard is cleared while the pickers are written so their handler skips
                // recalculation for non-custom ranges; the properties are then copied from the
                // pickers, so they hold whatever values the pickers ended up with.
                _shouldUpdate = false;
                _endDatePicker.Value = currentDate;
                _startDatePicker.Value = newStart;
                SelectedEndDate = _endDatePicker.Value;
                SelectedStartDate = _startDatePicker.Value;
                _shouldUpdate = true;
            }
        }

        /// <summary>
        /// Recomputes both ends from SelectedRange. For fixed past ranges the edited side is kept
        /// and the other derived: if sender is the start picker the end moves, otherwise (null
        /// sender included) the start moves. Example: drDay with start set to 3 March 08:00 gives
        /// end 4 March 08:00. drLast* ranges end one minute past the converted now; drNext* ranges
        /// start at the converted now and extend forward. drCustom and undefined values keep the
        /// pickers' values.
        /// </summary>
        private void CalculateDates(object sender = null)
        {
            bool senderIsStartDate = false;
            if (_shouldUpdate)
            {
                // Both pickers must hold a value here; reading Value on an empty nullable throws
                // InvalidOperationException.
                var newStart = _startDatePicker.Value.Value;
                var newEnd = _endDatePicker.Value.Value;
                if (sender != null)
                    senderIsStartDate = ((DateTimePicker)sender).Equals(_startDatePicker);
                switch (SelectedRange)
                {
                    case DownloadRange.drHour: if (senderIsStartDate) newEnd = newStart.AddHours(1); else newStart = newEnd.AddHours(-1); break;
                    case DownloadRange.dr6Hours: if (senderIsStartDate) newEnd = newStart.AddHours(6); else newStart = newEnd.AddHours(-6); break;
                    case DownloadRange.drDay: if (senderIsStartDate) newEnd = newStart.AddDays(1); else newStart = newEnd.AddDays(-1); break;
                    case DownloadRange.drWeek: if (senderIsStartDate) newEnd = newStart.AddDays(7); else newStart = newEnd.AddDays(-7); break;
                    case DownloadRange.drMonth: if (senderIsStartDate) newEnd = newStart.AddMonths(1); else newStart = newEnd.AddMonths(-1); break;
                    case DownloadRange.drYear: if (senderIsStartDate) newEnd = newStart.AddYears(1); else newStart = newEnd.AddYears(-1); break;
                    case DownloadRange.drLastHour:
                        newEnd = ConvertToTimeZone(DateTime.Now.AddMinutes(1));
                        newStart = newEnd.AddHours(-1);
                        break;
                    case DownloadRange.drLast6Hours:
                        newEnd = ConvertToTimeZone(DateTime.Now.AddMinutes(1));
                        newStart = newEnd.AddHours(-6);
                        break;
                    case DownloadRange.drLastDay:
                        newEnd = ConvertToTimeZone(DateTime.Now.AddMinutes(1));
                        newStart = newEnd.AddDays(-1);
                        break;
                    case DownloadRange.drLastWeek:
                        newEnd = ConvertToTimeZone(DateTime.Now.AddMinutes(1));
                        newStart = newEnd.AddDays(-7);
                        break;
                    case DownloadRange.drLastMonth:
                        newEnd = ConvertToTimeZone(DateTime.Now.AddMinutes(1));
                        newStart = newEnd.AddMonths(-1);
                        break;
                    case DownloadRange.drLastYear:
                        newEnd = ConvertToTimeZone(DateTime.Now.AddMinutes(1));
                        newStart = newEnd.AddYears(-1);
                        break;

                    case DownloadRange.drNext5Min:
                        newStart = ConvertToTimeZone(DateTime.Now);
                        newEnd = newStart.AddMinutes(5);
                        break;
                    case DownloadRange.drNextHour:
                        newStart = ConvertToTimeZone(DateTime.Now);
                        newEnd = newStart.AddHours(1);
                        break;
                    case DownloadRange.drNext6Hours:
                        newStart = ConvertToTimeZone(DateTime.Now);
                        newEnd = newStart.AddHours(6);
                        break;
                    case DownloadRange.drNextDay:
                        newStart = ConvertToTimeZone(DateTime.Now);
                        newEnd = newStart.AddDays(1);
                        break;
                    case DownloadRange.drNextWeek:
                        newStart = ConvertToTimeZone(DateTime.Now);
                        newEnd = newStart.AddDays(7);
                        break;
                    case DownloadRange.drNextMonth:
                        newStart = ConvertToTimeZone(DateTime.Now);
                        newEnd = newStart.AddMonths(1);
                        break;
                    case DownloadRange.drNextYear:
                        newStart = ConvertToTimeZone(DateTime.Now);
                        newEnd = newStart.AddYears(1);
                        break;
                    case DownloadRange.drCustom: break;

                    default: break;
                }
                _shouldUpdate = false;
                // IsValidDateRange reads the pickers, not newStart and newEnd, and rejects only
                // under drCustom, where nothing was recomputed; on failure the pickers are reset
                // from the properties and the properties stay as they were.
                if (IsValidDateRange())
                {
                    _endDatePicker.Value = newEnd;
                    _startDatePicker.Value = newStart;
                    SelectedEndDate = _endDatePicker.Value;
                    SelectedStartDate = _startDatePicker.Value;
                }
                else
                {
                    _endDatePicker.Value = SelectedEndDate;
                    _startDatePicker.Value = SelectedStartDate;
                }
                _shouldUpdate = true;
            }
        }

        /// <summary>
        /// Shifts the whole window one step back or forward, keeping its length. Named ranges step
        /// by their own unit, so drLastDay, drDay and drNextDay all move one day. drCustom, and any
        /// value not listed, steps by the current span: 09:00–11:00 becomes 11:00–13:00 forward or
        /// 07:00–09:00 back. Starts from the picker values; nothing happens while SelectedStartDate
        /// is null or the guard is cleared.
        /// </summary>
        private void ModifyRange(bool addRange)
        {
            if (_shouldUpdate)
            {
                if (SelectedStartDate != null)
                {
                    var newStart = _startDatePicker.Value.Value;
                    var newEnd = _endDatePicker.Value.Value;
                    switch (SelectedRange)
                    {
                        // hours
                        case DownloadRange.drLastHour:
                        case DownloadRange.drHour:
                        case DownloadRange.drNextHour:
                            newStart = newStart.AddHours(addRange ? 1 : -1);
                            newEnd = newEnd.AddHours(addRange ? 1 : -1);
                            break;
                        // 6 hours
                        case DownloadRange.drLast6Hours:
                        case DownloadRange.dr6Hours:
                        case DownloadRange.drNext6Hours:
                            newStart = newStart.AddHours(addRange ? 6 : -6);
                            newEnd = newEnd.AddHours(addRange ? 6 : -6);
                            break;
                        // day
                        case DownloadRange.drLastDay:
                        case DownloadRange.drDay:
                        case DownloadRange.drNextDay:
                            newStart = newStart.AddDays(addRange ? 1 : -1);
                            newEnd = newEnd.AddDays(addRange ? 1 : -1);
                            break;
                        // week
                        case DownloadRange.drLastWeek:
                        case DownloadRange.drWeek:
                        case DownloadRange.drNextWeek:
                            newStart = newStart.AddDays(addRange ? 7 : -7);
                            newEnd = newEnd.AddDays(addRange ? 7 : -7);
                            break;
                        // month
                        case DownloadRange.drLastMonth:
                        case DownloadRange.drMonth:
                        case DownloadRange.drNextMonth:
                            newStart = newStart.AddMonths(addRange ? 1 : -1);
                            newEnd = newEnd.AddMonths(addRange ? 1 : -1);
                            break;
                        // year
                        case DownloadRange.drLastYear:
                        case DownloadRange.drYear:
                        case DownloadRange.drNextYear:
                            newStart = newStart.AddYears(addRange ? 1 : -1);
                            newEnd = newEnd.AddYears(addRange ? 1 : -1);
                            break;
                        // next 5 minutes
                        case DownloadRange.drNext5Min:
                            newStart = newStart.AddMinutes(addRange ? 5 : -5);
                            newEnd = newEnd.AddMinutes(addRange ? 5 : -5);
                            break;

                        // custom
                        default:
                            // Forward uses end minus start and backward its negation, so a
                            // zero-length span leaves both dates where they are.
                            var delta = addRange ? (newEnd - newStart) : (newStart - newEnd);
                            newStart += delta;
                            newEnd += delta;
                            break;
                    }
                    _shouldUpdate = false;
                    if (IsValidDateRange())
                    {
                        _endDatePicker.Value = newEnd;
                        _startDatePicker.Value = newStart;
                        SelectedEndDate = _endDatePicker.Value;
                        SelectedStartDate = _startDatePicker.Value;
                    }
                    else
                    {
                        _endDatePicker.Value = SelectedEndDate;
                        _startDatePicker.Value = SelectedStartDate;
                    }
                    _shouldUpdate = true;
                }

            }
        }

        /// <summary>
        /// True only when the forward button raised the click; any other sender shifts backward.
        /// </summary>
        private void ForwardPriorButton_Click(object sender, RoutedEventArgs e)
        {
            ModifyRange(((Button)sender).Equals(_forwardButton) ? true : false);
        }

        /// <summary>
        /// True exactly when SelectedRange is one of the six drLast* values; the selection handler
        /// then disables both buttons and both pickers, and CalculateDates derives those windows
        /// from the current time.
        /// </summary>
        public bool HasNoDynamicRange()
        {
            return SelectedRange == DownloadRange.drLastHour 
                || SelectedRange == DownloadRange.drLast6Hours
                || SelectedRange == DownloadRange.drLastDay 
                || SelectedRange == DownloadRange.drLastWeek 
                || SelectedRange == DownloadRange.drLastMonth 
                || SelectedRange == DownloadRange.drLastYear;
        }

        /// <summary>
        /// Every non-custom range counts as valid. For drCustom both picker values must be present
        /// and start strictly before end, so equal times such as 10:00 to 10:00 are rejected.
        /// </summary>
        public bool IsValidDateRange()
        {
            if (SelectedRange == DownloadRange.drCustom)
            {
                DateTime? start = _startDatePicker.Value;
                DateTime? end = _endDatePicker.Value;
                return start.HasValue && end.HasValue ? start < end : false;
            }
            else
                return true;
        }

        /// <summary>
        /// SelectedRange must be taken from the combo before CalculateDates switches on it, and the
        /// enabled state is set afterwards from the new range. The Loaded handler also calls this
        /// directly, so the buttons must already be resolved then.
        /// </summary>
        private void RangeComboBox_SelectionChanged(object sender, EventArgs e)
        {
            _rangeComboBox.SelectedIndex = _rangeComboBox.SelectedIndex;
            SetSelectedRange();
            CalculateDates();
            _priorButton.IsEnabled = !HasNoDynamicRange();
            _forwardButton.IsEnabled = !HasNoDynamicRange();
            _startDatePicker.IsEnabled = !HasNoDynamicRange();
            _endDatePicker.IsEnabled = !HasNoDynamicRange();
        }

        private void SetSelectedRange()
        {
            // With no selection the index is -1, an undefined DownloadRange; CalculateDates then
            // changes nothing, while ModifyRange handles it through its default, span-based
            // branch.
            SelectedRange = (DownloadRange)_rangeComboBox.SelectedIndex;
        }

        DateTimePicker _startDatePicker; 
        DateTimePicker _endDatePicker; 
        Button _priorButton;
        Button _forwardButton;
        ComboBox _rangeComboBox;
        /// <summary>
        /// Re-entrancy guard read by the calculation methods and the non-custom branch of the
        /// picker handler; cleared around every programmatic picker write and restored afterwards.
        /// </summary>
        bool _shouldUpdate = true;

        /// <summary>
        /// Handlers are detached from the previous parts first, so re-templating leaves none on
        /// discarded elements and none attached twice; the current property values are then pushed
        /// into the new pickers.
        /// </summary>
        public override void OnApplyTemplate()
        {
            if (_priorButton != null) _priorButton.Click -= new RoutedEventHandler(ForwardPriorButton_Click);
            if (_forwardButton != null) _forwardButton.Click -= new RoutedEventHandler(ForwardPriorButton_Click);
            if (_startDatePicker != null) _startDatePicker.ValueChanged -= new RoutedPropertyChangedEventHandler<object>(DateTimePickers_ValueChanged);
            if (_endDatePicker != null) _endDatePicker.ValueChanged -= new RoutedPropertyChangedEventHandler<object>(DateTimePickers_ValueChanged);
            if (_rangeComboBox != null) _rangeComboBox.SelectionChanged -= new SelectionChangedEventHandler(RangeComboBox_SelectionChanged);

            base.OnApplyTemplate();

            _priorButton = GetTemplateChild("PART_Prior") as Button;
            if (_priorButton != null)
                _priorButton.Click += new RoutedEventHandler(ForwardPriorButton_Click);

            _forwardButton = GetTemplateChild("PART_Forward") as Button;
            if (_forwardButton != null)
                _forwardButton.Click += new RoutedEventHandler(ForwardPriorButton_Click);

            _startDatePicker = GetTemplateChild("PART_StartDate") as DateTimePicker;
            if (_startDatePicker != null)
            {
                _startDatePicker.ValueChanged += new RoutedPropertyChangedEventHandler<object>(DateTimePickers_ValueChanged);
                _startDatePicker.Value = SelectedStartDate;
            }

            _endDatePicker = GetTemplateChild("PART_EndDate") as DateTimePicker;
            if (_endDatePicker != null)
            {
                _endDatePicker.ValueChanged += new RoutedPropertyChangedEventHandler<object>(DateTimePickers_ValueChanged);
                _endDatePicker.Value = SelectedEndDate;
            }

            _rangeComboBox = GetTemplateChild("PART_Range") as ComboBox;
            if (_rangeComboBox != null)
            {
                _rangeComboBox.SelectionChanged += new SelectionChangedEventHandler(RangeComboBox_SelectionChanged);
                // The combo is resolved last and its handler attached before SelectedIndex is set,
                // so a change of index runs the selection handler against buttons and pickers
                // already found.
                _rangeComboBox.SelectedIndex = (int)SelectedRange;
            }
        }

        /// <summary>
        /// Outside drCustom, a valid edit copies both picker values into the properties and lets
        /// CalculateDates derive the other end from the picker that changed. In drCustom the guard
        /// is not checked: if end is not after start, end is set to start plus one minute and
        /// CalculateDates, finding the pickers still invalid, resets them from the properties.
        /// Example: start 10:00 with end edited to 09:30 leaves end at 10:01.
        /// </summary>
        private void DateTimePickers_ValueChanged(object sender, EventArgs e)
        {
            if (SelectedRange != DownloadRange.drCustom)
            {
                if (_shouldUpdate)
                {
                    if (IsValidDateRange())
                    {
                        SelectedEndDate = _endDatePicker.Value;
                        SelectedStartDate = _startDatePicker.Value;
                        CalculateDates(sender);
                    }
                    else
                    {
                        _shouldUpdate = false;
                        _endDatePicker.Value = SelectedEndDate;
                        _startDatePicker.Value = SelectedStartDate;
                        _shouldUpdate = true;
                    }
                }
            }
            else
            {
                SelectedEndDate = _endDatePicker.Value;
                // A comparison with either value null is false, so an empty picker takes the else
                // branch.
                if (_endDatePicker.Value <= _startDatePicker.Value)
                {
                    var s = _startDatePicker.Value.Value;
                    var s1 = s.AddMinutes(1);
                    SelectedStartDate = _startDatePicker.Value;
                    SelectedEndDate = s1;
                    CalculateDates(sender);
                }
                else
                {
                    SelectedStartDate = _startDatePicker.Value;
                    _endDatePicker.Value = SelectedEndDate;
                    _startDatePicker.Value = SelectedStartDate;
                }
            }
        }

    }
}
