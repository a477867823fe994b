/*
 * A WPF editor for a message laid out on a grid, wrapping a templated VmsControl display and a
 * Canvas that receives mouse clicks. Keyboard, text-input and mouse events become editing calls on
 * a VmsEditorViewModel, which holds the message, caret, pages and formatting state. Toolbar-style
 * actions arrive as routed commands bound once per class in the static constructor; each handler
 * acts only when the command's OriginalSource is the editor itself, and many return focus to it
 * afterwards. Play switches the display to an animated Sequence built from the view model's
 * script, and Stop switches it back; while playing, editing input is ignored and most commands are
 * disabled. CurrentPage follows the editor's page index while editing and the animation's page
 * while playing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using BelteDex.Controls;
using BelteDex.Imaging;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.MultiControl.WPF.ViewModels;
using BelteDex.JamLogic.MultiEngine;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.MultiEngine.ViewModels;

namespace BelteDex.JamLogic.MultiControl.WPF.Controls
{
    /// <summary>
    /// The default template must provide these two named parts; OnApplyTemplate looks them up by
    /// name.
    /// </summary>
    [TemplatePart(Name = "PART_VmsControl", Type = typeof(VmsControl))]
    [TemplatePart(Name = "PART_Canvas", Type = typeof(Canvas))]
    public class VmsEditorControl : Control
    {
        /// <summary>
        /// Display part taken from the template; its IsPlaying flag separates edit mode from
        /// playback mode for every input handler and for the CanExecute checks.
        /// </summary>
        private VmsControl _vmsControl;
        /// <summary>
        /// Template part whose coordinate space is used to turn mouse positions into grid cells in
        /// the mouse-down handler.
        /// </summary>
        private Canvas _canvas;

        #region Dependency Properties

        /// <summary>
        /// Publishes the display part found in the template so outside bindings can reach it; this
        /// class assigns it only in OnApplyTemplate.
        /// </summary>
        public static readonly DependencyProperty VmsControlProperty      = DependencyProperty.Register("VmsControl", typeof(VmsControl), typeof(VmsEditorControl));

        #endregion

        #region Routed Commands

        /// <summary>
        /// Commands are static and owned by this type so XAML buttons and menus can refer to them;
        /// the ones given class bindings in the static constructor are handled by the handlers
        /// below.
        /// </summary>
        public static RoutedCommand New                                     = new RoutedCommand("New", typeof(VmsEditorControl));
        public static RoutedCommand Open                                    = new RoutedCommand("Open", typeof(VmsEditorControl));
        public static RoutedCommand Save                                    = new RoutedCommand("Save", typeof(VmsEditorControl));
        public static RoutedCommand Graphic                                 = new RoutedCommand("Graphic", typeof(VmsEditorControl));
        public static RoutedCommand SelectRoute                             = new RoutedCommand("SelectRoute", typeof(VmsEditorControl));

        /// <summary>
        /// Formatting commands; their handlers cast CommandParameter to the exact type the view
        /// model method takes, so a boxed int, double or enum of the wrong type throws
        /// InvalidCastException.
        /// </summary>
        public static RoutedCommand SetAlignment                            = new RoutedCommand("SetAlignment", typeof(VmsEditorControl));
        public static RoutedCommand SetJustification                        = new RoutedCommand("SetJustification", typeof(VmsEditorControl));
        public static RoutedCommand SetCharSpacing                          = new RoutedCommand("SetCharSpacing", typeof(VmsEditorControl));
        public static RoutedCommand SetLineSpacing                          = new RoutedCommand("SetLineSpacing", typeof(VmsEditorControl));
        public static RoutedCommand SetFlashTime                            = new RoutedCommand("SetFlashTime", typeof(VmsEditorControl));
        public static RoutedCommand SetTimeOn                               = new RoutedCommand("SetTimeOn", typeof(VmsEditorControl));
        public static RoutedCommand SetTimeOff                              = new RoutedCommand("SetTimeOff", typeof(VmsEditorControl));
        public static RoutedCommand SetFont                                 = new RoutedCommand("SetFont", typeof(VmsEditorControl));
        public static RoutedCommand SetWordSpacing                          = new RoutedCommand("SetWordSpacing", typeof(VmsEditorControl));
        public static RoutedCommand SetBeacons                              = new RoutedCommand("SetBeacons", typeof(VmsEditorControl));
        public static RoutedCommand SetAnulus                               = new RoutedCommand("SetAnulus", typeof(VmsEditorControl));
        public static RoutedCommand SetDiagonals                            = new RoutedCommand("SetDiagonals", typeof(VmsEditorControl));
        public static RoutedCommand AddFormat                               = new RoutedCommand("AddFormat", typeof(VmsEditorControl));
        public static RoutedCommand ApplyMovingText                         = new RoutedCommand("ApplyMovingText", typeof(VmsEditorControl));
        public static RoutedCommand ApplyPageCondition                      = new RoutedCommand("ApplyPageCondition", typeof(VmsEditorControl));
        public static RoutedCommand ApplyColor                              = new RoutedCommand("ApplyColor", typeof(VmsEditorControl));
        public static RoutedCommand SelectCustomColor                       = new RoutedCommand("SelectCustomColor", typeof(VmsEditorControl));
        public static RoutedCommand CapsLock                                = new RoutedCommand("CapsLock", typeof(VmsEditorControl));

        /// <summary>
        /// Page commands have their own CanExecute checks that also ask the view model whether the
        /// page change is possible.
        /// </summary>
        public static RoutedCommand AddPage                                 = new RoutedCommand("AddPage", typeof(VmsEditorControl));
        public static RoutedCommand ErasePage                               = new RoutedCommand("ErasePage", typeof(VmsEditorControl));
        public static RoutedCommand PreviousPage                            = new RoutedCommand("PreviousPage", typeof(VmsEditorControl));
        public static RoutedCommand NextPage                                = new RoutedCommand("NextPage", typeof(VmsEditorControl));
        public static RoutedCommand Activate                                = new RoutedCommand("Activate", typeof(VmsEditorControl));

        /// <summary>
        /// AutoFont applies the current auto-font setting; Focus only gives keyboard focus back to
        /// the editor.
        /// </summary>
        public static RoutedCommand AutoFont                                = new RoutedCommand("AutoFont", typeof(VmsEditorControl));
        public static RoutedCommand Focus                                   = new RoutedCommand("Focus", typeof(VmsEditorControl));

        #endregion

        /// <summary>
        /// Runs once for the type, so the style key and all command bindings apply to every
        /// instance without per-instance registration.
        /// </summary>
        static VmsEditorControl()
        {
            // Points the default style lookup at this type so the theme style supplies the
            // template that contains the two parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VmsEditorControl), new FrameworkPropertyMetadata(typeof(VmsEditorControl)));

            // Paste shares the edit-mode check with most commands, so it is disabled while a
            // message is playing or before the template has been applied.
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(ApplicationCommands.Paste, new ExecutedRoutedEventHandler(PasteHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));

            // Play and Stop use opposite checks, so once the display part exists exactly one of
            // them is enabled at a time.
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(VmsControl.Play, new ExecutedRoutedEventHandler(PlayHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(VmsControl.Stop, new ExecutedRoutedEventHandler(StopHandler), new CanExecuteRoutedEventHandler(StopCanExecuteHandler)));

            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(New, new ExecutedRoutedEventHandler(NewHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));

            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(SetAlignment, new ExecutedRoutedEventHandler(SetAlignmentHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(SetJustification, new ExecutedRoutedEventHandler(SetJustificationHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(SetCharSpacing, new ExecutedRoutedEventHandler(SetCharSpacingHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(SetLineSpacing, new ExecutedRoutedEventHandler(SetLineSpacingHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(SetFlashTime, new ExecutedRoutedEventHandler(SetFlashTimeHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(SetTimeOn, new ExecutedRoutedEventHandler(SetTimeOnHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(SetTimeOff, new ExecutedRoutedEventHandler(SetTimeOffHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(SetFont, new ExecutedRoutedEventHandler(SetFontHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(SetWordSpacing, new ExecutedRoutedEventHandler(SetWordSpacingHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(SetBeacons, new ExecutedRoutedEventHandler(SetBeaconsHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(SetAnulus, new ExecutedRoutedEventHandler(SetAnulusHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(SetDiagonals, new ExecutedRoutedEventHandler(SetDiagonalsHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));

            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(AddFormat, new ExecutedRoutedEventHandler(AddFormatHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            // Moving text needs an extra view-model condition on top of edit mode, so it has its
            // own CanExecute handler.
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(ApplyMovingText, new ExecutedRoutedEventHandler(ApplyMovingTextHandler), new CanExecuteRoutedEventHandler(MovingTextCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(ApplyPageCondition, new ExecutedRoutedEventHandler(ApplyPageConditionHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(ApplyColor, new ExecutedRoutedEventHandler(ApplyColorHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(SelectCustomColor, new ExecutedRoutedEventHandler(SelectCustomColorHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(CapsLock, new ExecutedRoutedEventHandler(CapsLockHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));

            // Each page command pairs its handler with a matching CanExecute handler that adds a
            // view-model condition.
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(AddPage, new ExecutedRoutedEventHandler(AddPageHandler), new CanExecuteRoutedEventHandler(AddPageCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(ErasePage, new ExecutedRoutedEventHandler(ErasePageHandler), new CanExecuteRoutedEventHandler(ErasePageCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(PreviousPage, new ExecutedRoutedEventHandler(PreviousPageHandler), new CanExecuteRoutedEventHandler(PreviousPageCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(NextPage, new ExecutedRoutedEventHandler(NextPageHandler), new CanExecuteRoutedEventHandler(NextPageCanExecuteHandler)));

            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(AutoFont, new ExecutedRoutedEventHandler(AutoFontHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsEditorControl), new CommandBinding(Focus, new ExecutedRoutedEventHandler(FocusHandler), new CanExecuteRoutedEventHandler(PlayCanExecuteHandler)));
        }

        public VmsControl VmsControl
        {
            get { return (VmsControl)GetValue(VmsControlProperty); }
            set { SetValue(VmsControlProperty, value); }
        }

        /// <summary>
        /// Not set directly by this class; OnApplyTemplate, PlayHandler and StopHandler replace its
        /// binding so it reports either the edit page (PageIndex) or the animation page (AnimPage).
        /// </summary>
        public static readonly DependencyProperty CurrentPageProperty = DependencyProperty.Register("CurrentPage", typeof(int), typeof(VmsEditorControl));

        public int CurrentPage
        {
            get { return (int)GetValue(CurrentPageProperty); }
            set { SetValue(CurrentPageProperty, value); }
        }

        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ViewModel", typeof(VmsEditorViewModel), typeof(VmsEditorControl));
        /// <summary>
        /// Holds all editing state; one supplied from outside before initialization finishes is
        /// kept, otherwise the Initialized handler creates one.
        /// </summary>
        public VmsEditorViewModel ViewModel
        {
            get { return (VmsEditorViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        /// <summary>
        /// Setup is deferred to Initialized so a ViewModel set from XAML during initialization is
        /// already in place and is not replaced.
        /// </summary>
        public VmsEditorControl()
        {
            Initialized += new EventHandler(VmsEditorControl_Initialized);
        }

        private void VmsEditorControl_Initialized(object sender, EventArgs e)
        {
            // Creates a fallback view model only when none was provided, so an externally assigned
            // one always takes precedence.
            if (ViewModel == null)
            {
                ViewModel = new VmsEditorViewModel();
            }

            // Arrow keys are taken in the preview phase, other non-text keys in KeyDown, and
            // clicks in MouseDown.
            PreviewKeyDown    += new KeyEventHandler(VmsEditorControl_PreviewKeyDown);
            KeyDown           += new KeyEventHandler(VmsEditorControl_KeyPress);
            MouseDown         += new MouseButtonEventHandler(VmsEditorControl_MouseDown);

            // With directional navigation off, arrow keys stay in the editor for caret movement
            // instead of moving keyboard focus to neighboring controls.
            KeyboardNavigation.SetDirectionalNavigation(this, KeyboardNavigationMode.None);
            // Typed characters arrive as text input rather than key codes, so case, layout and
            // paste all go through OnTextComposition.
            TextCompositionManager.AddTextInputHandler(this, new TextCompositionEventHandler(OnTextComposition));
        }

        /// <summary>
        /// Arrow keys are marked handled here so no other element reacts to them; every other key
        /// passes on to KeyDown and text input.
        /// </summary>
        private void VmsEditorControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // During playback keys are ignored entirely, leaving the caret as Play left it.
            if (_vmsControl.IsPlaying)
            {
                return;
            }

            // For every key in edit mode the caret is stopped and forced visible, then restarted
            // after any move, so it shows at its new position right away.
            ViewModel.StopCarret();
            ViewModel.CarretVisibility = Visibility.Visible;

            switch (e.Key)
            {
                case Key.Left:
                    ViewModel.PreviousChar();
                    e.Handled = true;
                    break;

                case Key.Right:
                    ViewModel.NextChar();
                    e.Handled = true;
                    break;

                case Key.Up:
                    ViewModel.PreviousLine();
                    e.Handled = true;
                    break;

                case Key.Down:
                    ViewModel.NextLine();
                    e.Handled = true;
                    break;
            }

            ViewModel.StartCarret();
        }

        /// <summary>
        /// Template parts are fetched with as, so a missing or wrongly typed part leaves its field
        /// null instead of throwing.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _vmsControl = GetTemplateChild("PART_VmsControl") as VmsControl;
            _canvas     = GetTemplateChild("PART_Canvas") as Canvas;

            VmsControl = _vmsControl;

            // Edit mode: CurrentPage follows the view model's PageIndex. The source is the
            // ViewModel instance held at this moment, so replacing ViewModel later does not move
            // this binding.
            Binding vmsBy = new Binding("PageIndex");
            vmsBy.Source = ViewModel;
            SetBinding(CurrentPageProperty, vmsBy);
        }

        /// <summary>
        /// Pasted text goes through the same filter as typed text. Example: clipboard "ab\r\ncd"
        /// loses the return and the line feed and adds "abcd", or "ABCD" with CapsLock on and a
        /// font other than 24 or 25.
        /// </summary>
        private static void PasteHandler(object sender, ExecutedRoutedEventArgs e)
        {
            // Each handler recovers the editor from OriginalSource rather than sender; when the
            // command was raised on any other element the cast gives null and only e.Handled is
            // set, which still stops the command routing further.
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.OnTextComposition(control, new TextCompositionEventArgs(Keyboard.PrimaryDevice, new TextComposition(InputManager.Current, Keyboard.FocusedElement, Clipboard.GetText())));
            }

            e.Handled = true;
        }

        /// <summary>
        /// Starts a new message with CapsLock switched on before NewMessage runs.
        /// </summary>
        private static void NewHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.CapsLock = true;
                control.ViewModel.NewMessage();
            }

            e.Handled = true;
        }

        private static void PlayHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                // The caret is stopped for playback; StopHandler restarts it.
                control.ViewModel.StopCarret();

                // A fresh Sequence is built on each Play from the current parameters, template,
                // script and graphics, so edits made since the last Play are included.
                Sequence sequence = new Sequence(control.ViewModel.MultiParameters, control.ViewModel.VmsTemplate);
                sequence.LoadScript(control.ViewModel.MultiScript, control.ViewModel.Graphics, true);

                // The sequence is assigned directly before IsPlaying is set, so the display
                // already has the new sequence when playback begins.
                control._vmsControl.Sequence  = sequence;
                control._vmsControl.IsPlaying = true;

                // While playing, CurrentPage follows AnimPage on the display's own view model
                // instead of the editor's PageIndex.
                Binding vmsBy = new Binding("AnimPage");
                vmsBy.Source  = control._vmsControl.ViewModel;
                control.SetBinding(CurrentPageProperty, vmsBy);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Shared edit-mode check for most commands: true only when the editor is the source, its
        /// display part exists and nothing is playing.
        /// </summary>
        public static void PlayCanExecuteHandler(Object sender, CanExecuteRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            e.CanExecute = control != null && control._vmsControl != null && !control._vmsControl.IsPlaying;

            e.Handled = true;
        }

        /// <summary>
        /// Reverses Play: stops playback, points the display back at the edited sequence, restarts
        /// the caret, refocuses the editor and returns CurrentPage to PageIndex.
        /// </summary>
        private static void StopHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control._vmsControl.IsPlaying = false;

                Binding vmsBy = new Binding("Sequence");
                vmsBy.Source  = control.ViewModel;
                // Rebinding the display's Sequence to the view model's Sequence puts the message
                // being edited back on screen after Play assigned a sequence directly.
                control._vmsControl.SetBinding(VmsControl.SequenceProperty, vmsBy);

                control.ViewModel.StartCarret();
                control.Focus();

                vmsBy = new Binding("PageIndex");
                vmsBy.Source = control.ViewModel;
                control.SetBinding(CurrentPageProperty, vmsBy);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Enabled only while playing, the inverse of PlayCanExecuteHandler.
        /// </summary>
        private static void StopCanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            e.CanExecute = control != null && control._vmsControl != null && control._vmsControl.IsPlaying;

            e.Handled = true;
        }

        /// <summary>
        /// Parameter must be a JustificationLine; afterwards focus returns to the editor so the
        /// next keystrokes reach its key and text handlers.
        /// </summary>
        private static void SetAlignmentHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.SetAlignment((JustificationLine)e.Parameter);
                control.Focus();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Parameter must be a JustificationPage; focus returns to the editor afterwards.
        /// </summary>
        private static void SetJustificationHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.SetJustification((JustificationPage)e.Parameter);
                control.Focus();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Parameter must be a boxed int; focus is left where it is.
        /// </summary>
        private static void SetCharSpacingHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.SetCharSpacing((int)e.Parameter);
            }

            e.Handled = true;
        }

        private static void SetLineSpacingHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.SetLineSpacing((int)e.Parameter);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Parameter must be a boxed double, as for SetTimeOn and SetTimeOff, so an int or string
        /// parameter fails the cast.
        /// </summary>
        private static void SetFlashTimeHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.SetFlashTime((double)e.Parameter);
            }

            e.Handled = true;
        }

        private static void SetTimeOnHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.SetTimeOn((double)e.Parameter);
            }

            e.Handled = true;
        }

        private static void SetTimeOffHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.SetTimeOff((double)e.Parameter);
            }

            e.Handled = true;
        }

        private static void SetFontHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.SetFont((int)e.Parameter);
            }

            e.Handled = true;
        }

        private static void SetWordSpacingHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.SetWordSpacing((int)e.Parameter);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Parameter must be a BeaconMode value.
        /// </summary>
        private static void SetBeaconsHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.SetBeacons((BeaconMode)e.Parameter);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Takes a ConspicuityFlags value, the same parameter type SetDiagonals uses.
        /// </summary>
        private static void SetAnulusHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.SetAnulus((ConspicuityFlags)e.Parameter);
            }

            e.Handled = true;
        }

        private static void SetDiagonalsHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.SetDiagonals((ConspicuityFlags)e.Parameter);
                control.Focus();
            }

            e.Handled = true;
        }

        /// <summary>
        /// A travel-time format does not go into the message directly. It raises SelectRoute instead,
        /// with a null target, so the command routes from the element that has keyboard focus.
        /// </summary>
        private static void AddFormatHandler(object sender, ExecutedRoutedEventArgs e)
        {
            // A null or differently typed parameter goes to the else branch and reaches AddFormat
            // as null.
            MultiFormatViewModel formatView = e.Parameter as MultiFormatViewModel;
            if (formatView != null && formatView.FormatType == MultiFormatType.TravelTime)
            {
                SelectRoute.Execute(null, null);
            }
            else
            {
                VmsEditorControl control = e.OriginalSource as VmsEditorControl;
                if (control != null)
                {
                    control.ViewModel.AddFormat(e.Parameter as MultiFormatViewModel);
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// The parameter is cast with as, so a wrong type passes null to ApplyMovingText.
        /// </summary>
        private static void ApplyMovingTextHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.ApplyMovingText(e.Parameter as MovingTextViewModel);
                control.Focus();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Focus returns to the editor only when ApplyPageCondition reports success; on false it
        /// stays where it was, such as on the element that raised the command.
        /// </summary>
        private static void ApplyPageConditionHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null && control.ViewModel.ApplyPageCondition(e.Parameter as PageConditionViewModel))
            {
                control.Focus();
            }

            e.Handled = true;
        }

        private static void ApplyColorHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.ApplyColor(e.Parameter as ColorPaletteViewModel);
                control.Focus();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Both the editor as source and a ColorPaletteViewModel parameter are required; otherwise
        /// no dialog opens.
        /// </summary>
        private static void SelectCustomColorHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl      control      = e.OriginalSource as VmsEditorControl;
            ColorPaletteViewModel colorPalette = e.Parameter as ColorPaletteViewModel;

            if (control != null && colorPalette != null)
            {
                // The dialog is owned by the editor's window and starts at the palette's currently
                // selected color.
                ColorDialog colorDialog = new ColorDialog(Window.GetWindow(control)) { UintColor = colorPalette.SelectedColor };
                // ShowDialog returns bool?, so only an explicit true applies the color; cancel or
                // close leaves the message unchanged.
                if (colorDialog.ShowDialog() == true)
                {
                    control.ViewModel.ApplyCustomColor(colorDialog.UintColor, colorPalette);
                    control.Focus();
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Toggles CapsLock, which OnTextComposition reads for each character it adds.
        /// </summary>
        private static void CapsLockHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.CapsLock = !control.ViewModel.CapsLock;
                control.Focus();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Besides edit mode, requires a ViewModel whose MovingTextCanExecute is true; when the
        /// source is not the editor, CanExecute keeps its default false.
        /// </summary>
        private static void MovingTextCanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                e.CanExecute = control._vmsControl != null && !control._vmsControl.IsPlaying && control.ViewModel != null && control.ViewModel.MovingTextCanExecute;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Does not toggle AutoFontEnabled itself; it applies whatever the flag already holds,
        /// adding the auto font when true and removing it when false.
        /// </summary>
        private static void AutoFontHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                if (control.ViewModel.AutoFontEnabled)
                {
                    control.ViewModel.AddAutoFont();
                }
                else
                {
                    control.ViewModel.RemoveAutoFont();
                }
                control.Focus();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Lets a button hand keyboard focus back to the editor without changing the message.
        /// </summary>
        private static void FocusHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.Focus();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Adds a page through the view model and refocuses the editor.
        /// </summary>
        private static void AddPageHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.AddPage();
                control.Focus();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Same edit-mode test as PlayCanExecuteHandler plus the view model's AddPageCanExecute;
        /// when the source is not the editor, CanExecute stays false.
        /// </summary>
        private static void AddPageCanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                e.CanExecute = control._vmsControl != null && !control._vmsControl.IsPlaying && control.ViewModel != null && control.ViewModel.AddPageCanExecute;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Erases the current page through the view model and refocuses the editor.
        /// </summary>
        private static void ErasePageHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.ErasePage();
                control.Focus();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Edit mode plus ErasePageCanExecute from the view model.
        /// </summary>
        private static void ErasePageCanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                e.CanExecute = control._vmsControl != null && !control._vmsControl.IsPlaying && control.ViewModel != null && control.ViewModel.ErasePageCanExecute;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Moves to the previous page and refocuses; the matching CanExecute consults
        /// PreviousPageCanExecute.
        /// </summary>
        private static void PreviousPageHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.PreviousPage();
                control.Focus();
            }

            e.Handled = true;
        }

        private static void PreviousPageCanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                e.CanExecute = control._vmsControl != null && !control._vmsControl.IsPlaying && control.ViewModel != null && control.ViewModel.PreviousPageCanExecute;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Moves to the next page and refocuses; the matching CanExecute consults
        /// NextPageCanExecute.
        /// </summary>
        private static void NextPageHandler(object sender, ExecutedRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                control.ViewModel.NextPage();
                control.Focus();
            }

            e.Handled = true;
        }

        private static void NextPageCanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            VmsEditorControl control = e.OriginalSource as VmsEditorControl;
            if (control != null)
            {
                e.CanExecute = control._vmsControl != null && !control._vmsControl.IsPlaying && control.ViewModel != null && control.ViewModel.NextPageCanExecute;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Handles typed and pasted text one character at a time, with the caret stopped and shown
        /// during the batch and restarted once at the end.
        /// </summary>
        private void OnTextComposition(object sender, TextCompositionEventArgs args)
        {
            if (_vmsControl.IsPlaying)
            {
                return;
            }

            ViewModel.StopCarret();
            ViewModel.CarretVisibility = Visibility.Visible;

            string text = args.Text;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];

                switch (ch)
                {
                    // Return is skipped because Enter is already turned into AddLine by the
                    // KeyDown handler, so one Enter press does not act twice.
                    case (char)0xD: // Return
                        continue;

                    // Backspace arrives as a character in text input, so it is handled here rather
                    // than in KeyDown.
                    case (char)0x8: // Backspace
                        ViewModel.Backspace();
                        continue;

                    case (char)0x1B: // Escape
                        continue;
                }

                // Every other control character, such as the line feed of a pasted "\r\n" or a
                // tab, is dropped.
                if (Char.IsControl(ch))
                {
                    continue;
                }

                // CapsLock uppercases every character except when CurrentFont is 24 or 25.
                // Example: with CapsLock on, 'a' is added as 'A' in font 1 but stays 'a' in font
                // 24; digits and symbols are unchanged by ToUpper either way.
                bool useUpperCase = ViewModel.CapsLock && ViewModel.CurrentFont != 24 && ViewModel.CurrentFont != 25;
                ViewModel.AddChar(useUpperCase ? Char.ToUpper(ch) : ch);
            }

            ViewModel.StartCarret();
        }

        /// <summary>
        /// Keys that produce no text are mapped here and the event is not marked handled. PageUp
        /// and PageDown call the view model directly rather than going through the page commands.
        /// </summary>
        private void VmsEditorControl_KeyPress(object sender, KeyEventArgs e)
        {
            if (_vmsControl.IsPlaying)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Enter:
                    ViewModel.AddLine();
                    break;

                case Key.Delete:
                    ViewModel.Delete();
                    break;

                case Key.Home:
                    ViewModel.Home();
                    break;

                case Key.End:
                    ViewModel.End();
                    break;

                case Key.PageUp:
                    ViewModel.PreviousPage();
                    break;

                case Key.PageDown:
                    ViewModel.NextPage();
                    break;
            }
        }

        /// <summary>
        /// A click in edit mode focuses the editor and passes the clicked grid cell to the view
        /// model.
        /// </summary>
        private void VmsEditorControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (_vmsControl.IsPlaying)
            {
                return;
            }

            Focus();

            // The position is measured in the canvas's coordinates, so its origin is the canvas's
            // top-left corner rather than the editor's.
            Point position = e.GetPosition(_canvas);

            // Each grid cell covers 8 units of canvas space, and Floor turns the position into a
            // cell index. Example: a click at (21.5, 9.0) gives x = floor(2.69) = 2 and y =
            // floor(1.125) = 1.
            double x = Math.Floor(position.X / 8d);
            double y = Math.Floor(position.Y / 8d);

            // Cells at or beyond the template's Width or Height are ignored; with a template 50
            // cells wide, a click at canvas x 400 gives x = 50 and is dropped.
            if (x < ViewModel.VmsTemplate.Width && y < ViewModel.VmsTemplate.Height)
            {
                ViewModel.MouseDown(x, y);
            }
        }
    }
}
