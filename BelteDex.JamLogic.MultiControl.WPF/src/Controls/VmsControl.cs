/*
 * Renders a sign script as bitmap frames inside a WPF control and can animate them. The
 * MultiScript, Graphics, VmsTemplate, MultiParameters and Sequence properties each have change or
 * coerce callbacks that set dirty flags. OnRender then calls UpdateViewModel, which rebuilds the
 * Sequence when needed, draws the frame at time 0 into an ImageBrush on Foreground, and pushes
 * page-0 state into the view model. While IsPlaying is true, CreateAnimation builds one frozen
 * storyboard that loops the content frames, per-page conspicuity, beacons and page index, plus one
 * overlay canvas per page. Static helpers turn a frame into a bitmap, adding gaps between cards,
 * and check whether a message fits a sign's limits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using BelteDex.Imaging;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Templates;
using BelteDex.JamLogic.MultiControl.WPF.Converters;
using BelteDex.JamLogic.MultiControl.WPF.ViewModels;
using BelteDex.JamLogic.MultiEngine;
using BelteDex.JamLogic.MultiEngine.Constants;
using Matrix = BelteDex.JamLogic.MultiEngine.Matrix;
using MultiParameters = BelteDex.JamLogic.Model.MultiParameters;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace BelteDex.JamLogic.MultiControl.WPF.Controls
{
    /// <summary>
    /// The template must supply a Grid with this name to host the overlay canvases; without it the
    /// overlay methods return early and GetPointRelativeToGrid gets a null element.
    /// </summary>
    [TemplatePart(Name = PART_VMS_GRID, Type = typeof(Grid))]
    public class VmsControl : Control
    {
        #region Member fields

        private const string PART_VMS_GRID = "PART_VmsGrid";

        // ReSharper disable once InconsistentNaming
        internal bool HasContentChanged = true;

        /// <summary>
        /// True while content comes from MultiScript and Graphics, which makes every rebuild reload
        /// the script. Assigning Sequence directly clears it through CoerceSequence, and
        /// ScriptChanged sets it again. It starts true so the first render loads the script.
        /// </summary>
        private bool _contentFromScript = true;
        /// <summary>
        /// Set by VmsTemplateChanged. Only UpdateViewModel clears it, after it has reinitialised
        /// the sequence.
        /// </summary>
        private bool _templateChanged;
        /// <summary>
        /// Set by MultiParametersChanged and cleared only in UpdateViewModel, in the same way as
        /// _templateChanged.
        /// </summary>
        private bool _multiParametersChanged;
        /// <summary>
        /// Frozen storyboard built by CreateAnimation. Null means no animation has been built yet,
        /// and ScriptChanged resets it to null so that OnRender builds a new one while playing.
        /// </summary>
        private Storyboard? _storyboard;
        /// <summary>
        /// The template's grid. Canvas children added to it are treated as page overlays and are
        /// removed wholesale by ClearDynamicOverlay.
        /// </summary>
        private Grid? _vmsGrid;
        /// <summary>
        /// One brush shared by every instance, used to fill the field overlay rectangles at a
        /// quarter opacity.
        /// </summary>
        private static readonly SolidColorBrush TranslucentGreenBrush = new(Colors.Green) { Opacity = 0.25 };

        #endregion Member fields

        /// <summary>
        /// Points the default style key at this type so the theme style and its PART_VmsGrid apply.
        /// It also registers the Play and Stop bindings once per class, so every instance answers
        /// both commands.
        /// </summary>
        static VmsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VmsControl), new FrameworkPropertyMetadata(typeof(VmsControl)));
            CommandManager.RegisterClassCommandBinding(typeof(VmsControl), new CommandBinding(Play, PlayHandler, PlayCanExecuteHandler));
            CommandManager.RegisterClassCommandBinding(typeof(VmsControl), new CommandBinding(Stop, StopHandler, StopCanExecuteHandler));
        }

        /// <summary>
        /// Each instance gets its own view model as a local value, because ViewModelProperty is
        /// registered with no default.
        /// </summary>
        public VmsControl()
        {
            ViewModel = new VmsControlViewModel();
        }

        #region Routed Commands & Event Handlers

        /// <summary>
        /// Executing Play on the control only sets IsPlaying; the actual start happens in
        /// IsPlayingChanged, which calls PlayAnimation.
        /// </summary>
        public static RoutedCommand Play = new("Play", typeof(VmsControl));

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The "as" cast leaves _vmsGrid null when the template has no such part or it is not a
            // Grid.
            _vmsGrid = GetTemplateChild(PART_VMS_GRID) as Grid;
        }

        // ReSharper disable once InconsistentNaming
        private static void PlayHandler(object sender, ExecutedRoutedEventArgs e)
        {
            // Only acts when the command's original source is a VmsControl. The event is marked
            // handled in every case so it stops routing.
            if (e.OriginalSource is VmsControl vms)
            {
                vms.IsPlaying = true;
            }

            e.Handled = true;
        }

        // ReSharper disable once InconsistentNaming
        private static void PlayCanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.OriginalSource is VmsControl vms)
            {
                // Play is available only while not playing. If the source is not a VmsControl,
                // CanExecute stays false but the event is still marked handled.
                e.CanExecute = !vms.IsPlaying;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Builds the storyboard, or reuses it when nothing changed, and starts it as controllable
        /// with this control as the container. That is what lets StopAnimation stop it later
        /// through the same container.
        /// </summary>
        public void PlayAnimation()
        {
            CreateAnimation();
            _storyboard!.Begin(this, true);
        }

        /// <summary>
        /// Like Play, this only toggles IsPlaying; IsPlayingChanged then calls StopAnimation.
        /// </summary>
        public static RoutedCommand Stop = new("Stop", typeof(VmsControl));

        // ReSharper disable once InconsistentNaming
        private static void StopHandler(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.OriginalSource is VmsControl vms)
            {
                // Clearing IsPlaying is what stops the storyboard; this handler does not touch it
                // directly.
                vms.IsPlaying = false;
            }

            e.Handled = true;
        }

        // ReSharper disable once InconsistentNaming
        private static void StopCanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.OriginalSource is VmsControl vms)
            {
                // Stop is available only while playing, which is the mirror of
                // PlayCanExecuteHandler.
                e.CanExecute = vms.IsPlaying;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Does nothing when no storyboard has been built. Otherwise it stops the controllable
        /// storyboard begun in PlayAnimation, using the same container.
        /// </summary>
        public void StopAnimation()
        {
            if (_storyboard != null)
            {
                _storyboard.Stop(this);
            }
        }

#pragma warning disable CA2000 // don't warn about creating disposables in a method that does not dispose them - we manage disposables manually (and can't rely on WPF to get it right)
        /// <summary>
        /// Builds four looping key-frame animations from the Sequence. Content frames are keyed by
        /// step time. Conspicuity and beacons are keyed by page, using each page's on time plus off
        /// time. The page index drives the overlays, with -1 during off time. Every key frame and
        /// animation is frozen so the whole storyboard can be frozen at the end.
        /// </summary>
        private void CreateAnimation()
        {
            // Reuses the existing storyboard unless content has been marked dirty since it was
            // built.
            if (_storyboard != null && !HasContentChanged)
            {
                return;
            }

            // Same rebuild test as UpdateViewModel: no sequence, script-driven content, a changed
            // template or parameters, or a first-page matrix whose size no longer matches the
            // template. Unlike UpdateViewModel, this method does not clear the two change flags.
            if (Sequence == null || _contentFromScript || _templateChanged || _multiParametersChanged ||
                Sequence.GetVmsMatrix(0).Width != VmsTemplate.Width || Sequence.GetVmsMatrix(0).Height != VmsTemplate.Height)
            {
                if (Sequence is null)
                {
                    // Assigning Sequence runs CoerceSequence, which clears _contentFromScript and
                    // sets HasContentChanged again.
                    Sequence = new Sequence(MultiParameters, VmsTemplate);
                }
                else
                {
                    // Reinitialises the existing sequence in place. Until a control is given its
                    // own Sequence, this is the single default instance created in the property
                    // metadata.
                    Sequence.Init(MultiParameters, VmsTemplate);
                }

                // Graphics is copied to a new list, or passed as null when the property is null.
                Sequence.LoadScript(MultiScript, Graphics?.ToList(), true);
            }

            _storyboard = new Storyboard();

            // Content animation
            var contentAnimation = new ObjectAnimationUsingKeyFrames { RepeatBehavior = RepeatBehavior.Forever, FillBehavior = FillBehavior.HoldEnd };
            // Animates the ImageSource of the brush held in Foreground, so Foreground must already
            // be an ImageBrush. OnRender ensures this by running UpdateViewModel, which assigns
            // one, before it creates the animation.
            Storyboard.SetTargetProperty(contentAnimation, new PropertyPath($"({ForegroundProperty}).({ImageBrush.ImageSourceProperty})"));
            Storyboard.SetTarget(contentAnimation, this);
            // One key frame per step, drawn at that step's start time. For example, step times of
            // 500 and 300 give frames at 0 ms and 500 ms and a duration of 800 ms.
            var nbSteps = Sequence.GetNbSteps();
            var totalTime = 0;
            for (var i = 0; i < nbSteps; i++)
            {
                var stepFrame = new DiscreteObjectKeyFrame
                {
                    Value = CreateBitmapFromMulti(Sequence.DrawForTime(totalTime), VmsTemplate, MultiParameters, PixelsVisible == Visibility.Visible, 1),
                    KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(totalTime)),
                };
                // Freezing each key frame is needed for the final storyboard Freeze to succeed.
                stepFrame.Freeze();
                contentAnimation.KeyFrames.Add(stepFrame);

                // The step time is added only after the frame is created, so each key time marks
                // the start of its step, not its end.
                totalTime += Sequence.GetStepTime(i);
            }
            // The duration equals the sum of the step times, so RepeatBehavior.Forever restarts
            // exactly after the last step.
            contentAnimation.Duration = TimeSpan.FromMilliseconds(totalTime);
            contentAnimation.Freeze();
            _storyboard.Children.Add(contentAnimation);

            
            // Conspicuity animation
            var conspicuityAnimation = new ObjectAnimationUsingKeyFrames { RepeatBehavior = RepeatBehavior.Forever, FillBehavior = FillBehavior.HoldEnd };
            // Targets the Conspicuity dependency property on the view model reached through
            // ViewModelProperty.
            Storyboard.SetTargetProperty(conspicuityAnimation, new PropertyPath($"({ViewModelProperty}).({VmsControlViewModel.ConspicuityProperty})"));
            Storyboard.SetTarget(conspicuityAnimation, this);

            totalTime = 0;
            // One frame per page. A page missing from PageConspicuity gets 0.
            for (var i = 0; i < Sequence.NbPages; i++)
            {
                var stepFrame = new DiscreteObjectKeyFrame
                {
                    Value = Sequence.PageConspicuity.TryGetValue(i, out var conspicuity) ? conspicuity.Conspicuity : 0,
                    KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(totalTime)),
                };
                stepFrame.Freeze();
                conspicuityAnimation.KeyFrames.Add(stepFrame);

                // Each page occupies its on time plus its off time, so this timeline stays aligned
                // with the overlay animation below.
                totalTime += Sequence.GetPageTimeOn(i) + Sequence.GetPageTimeOff(i);
            }

            conspicuityAnimation.Duration = TimeSpan.FromMilliseconds(totalTime);
            conspicuityAnimation.Freeze();
            _storyboard.Children.Add(conspicuityAnimation);

            
            // Beacon animation
            var beaconAnimation = new ObjectAnimationUsingKeyFrames { RepeatBehavior = RepeatBehavior.Forever, FillBehavior = FillBehavior.HoldEnd };
            // Same per-page scheme as conspicuity, driving the view model's Beacons value from
            // PageBeacon, with 0 for pages that have no entry.
            Storyboard.SetTargetProperty(beaconAnimation, new PropertyPath($"({ViewModelProperty}).({VmsControlViewModel.BeaconsProperty})"));
            Storyboard.SetTarget(beaconAnimation, this);

            totalTime = 0;
            for (var i = 0; i < Sequence.NbPages; i++)
            {
                var stepFrame = new DiscreteObjectKeyFrame
                {
                    Value = Sequence.PageBeacon.TryGetValue(i, out var beacon) ? beacon.Mode : 0,
                    KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(totalTime)),
                };
                stepFrame.Freeze();
                beaconAnimation.KeyFrames.Add(stepFrame);

                // Same on plus off slot per page as the conspicuity loop.
                totalTime += Sequence.GetPageTimeOn(i) + Sequence.GetPageTimeOff(i);
            }

            beaconAnimation.Duration = TimeSpan.FromMilliseconds(totalTime);
            beaconAnimation.Freeze();
            _storyboard.Children.Add(beaconAnimation);

            
            // Overlay animation
            var overlayAnimation = new ObjectAnimationUsingKeyFrames { RepeatBehavior = RepeatBehavior.Forever, FillBehavior = FillBehavior.Stop };
            // AnimPage is built by name rather than from a dependency property field. This
            // animation alone uses FillBehavior.Stop.
            Storyboard.SetTargetProperty(overlayAnimation, new PropertyPath($"({ViewModelProperty}).(" + nameof(VmsControlViewModel.AnimPage) + ')'));
            Storyboard.SetTarget(overlayAnimation, this);

            totalTime = 0;
            // Example: page 0 on 2000 ms, off 500 ms, and page 1 on 1000 ms, off 0 ms, give frames
            // 0@0, -1@2000 and 1@2500, with a duration of 3500 ms.
            for (var i = 0; i < Sequence.NbPages; i++)
            {
                var stepFrame = new DiscreteObjectKeyFrame
                {
                    Value = i,
                    KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(totalTime))
                };
                stepFrame.Freeze();
                overlayAnimation.KeyFrames.Add(stepFrame);
                totalTime += Sequence.GetPageTimeOn(i);

                var timeout = Sequence.GetPageTimeOff(i);
                // A blank frame is added only for a positive off time. With zero off time, the
                // next page's frame follows directly.
                if (timeout > 0)
                {
                    // -1 marks the off interval. It is not any of the page numbers given to the
                    // overlay bindings in RenderDynamicOverlay.
                    var blankPageKeyFrame = new DiscreteObjectKeyFrame
                    {
                        Value = -1,
                        KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(totalTime))
                    };
                    blankPageKeyFrame.Freeze();
                    overlayAnimation.KeyFrames.Add(blankPageKeyFrame);
                    totalTime += timeout;
                }
            }

            overlayAnimation.Duration = TimeSpan.FromMilliseconds(totalTime);
            overlayAnimation.Freeze();
            _storyboard.Children.Add(overlayAnimation);

            ViewModel.NbPages = Sequence.NbPages;
            // The page count is shown only when ShowNbPages is set and there is more than one
            // page.
            ViewModel.RealShowNbPage = ShowNbPages && ViewModel.NbPages > 1;

            // Rebuilds overlays for every page, because the looping AnimPage value can show any of
            // them. UpdateViewModel creates only page 0.
            ClearDynamicOverlay();
            for (int i = 0; i < Sequence.NbPages; i++)
            {
                RenderDynamicOverlay(i);
            }

            // Freezing works only because every child animation and key frame was frozen above.
            _storyboard.Freeze();
            HasContentChanged = false;
        }
#pragma warning restore CA2000

        /// <summary>
        /// Converts one frame into the pixel array of the displayed image and reports its size
        /// through width and height. The caller's frame array is altered in place: it is handed to
        /// the GraphicUtility calls, and the pixels-visible pass rewrites it. For card-based sign
        /// types, cards are copied into a larger array with a one-pixel gap between neighbouring
        /// cards. Each extra scale step then doubles both dimensions.
        /// </summary>
        public static uint[] CreateBitmapFrameFromMulti(uint[] frame, VmsTemplate vmsTemplate, MultiParameters multiParameters, bool pixelsVisible, int scale, out int width, out int height)
        {
            uint[]? multiContent = null;

            if (vmsTemplate.ColorScheme == DmsColorScheme.Monochrome)
            {
                GraphicUtility.SetAlpha(frame);
            }

            // Colour filtering runs only when more than one supported colour is listed.
            if (multiParameters.SupportedColors != null && multiParameters.SupportedColors.Count() > 1)
            {
                GraphicUtility.ColorToFilteredList(frame, multiParameters.SupportedColors);
            }

            if (pixelsVisible)
            {
                // With the pixel grid shown, opaque black pixels (0xFF000000 in the Bgra32 layout
                // used by CreateBitmapFromMulti) are replaced by a fixed non-black value.
                for (int i = 0; i < frame.Length; i++)
                {
                    if (frame[i] == 0xFF000000)
                    {
                        frame[i] = 0xFF2D2D2D;
                    }
                }
            }

            multiContent = frame;

            // Fiber-optic and forward-and-rearward signs get gaps on both axes. Example: a 30x14
            // sign with 5x7 cards has 6x2 cards and becomes 35x15, with cards placed at x = 0, 6,
            // 12, … and y = 0, 8.
            if (vmsTemplate.SignType == DmsSignType.FiberOptics || vmsTemplate.SignType == DmsSignType.ForeweAndRearward)
            {
                // draw cards with borders
                int nbCardsX = vmsTemplate.Width / vmsTemplate.CardWidth;
                int nbCardsY = vmsTemplate.Height / vmsTemplate.CardHeight;
                // One gap column is added between each pair of adjacent cards, so there is one
                // fewer gap than there are cards. Integer division drops any partial card.
                int realWidth = vmsTemplate.Width + ((vmsTemplate.Width / vmsTemplate.CardWidth) - 1);
                int realHeight = vmsTemplate.Height + ((vmsTemplate.Height / vmsTemplate.CardHeight) - 1);
                uint[] newMultiContent = new uint[realWidth * realHeight];
                // Gap pixels get a fixed fill only when the pixel grid is hidden. With it shown,
                // they stay 0.
                if (!pixelsVisible)
                {
                    for (int i = 0; i < newMultiContent.Length; i++)
                    {
                        newMultiContent[i] = 0xFF262626;
                    }
                }

                multiContent = newMultiContent;
                width = realWidth;
                height = realHeight;

                for (int i = 0; i < nbCardsX; i++)
                {
                    for (int j = 0; j < nbCardsY; j++)
                    {
                        uint[] card = Matrix.SubMatrix(frame, vmsTemplate.Width, i * vmsTemplate.CardWidth, j * vmsTemplate.CardHeight, vmsTemplate.CardWidth,
                            vmsTemplate.CardHeight);
                        // Each card lands at its card index times card size plus one, which leaves
                        // the gap pixel before the next card.
                        Matrix.CopyMatrix(newMultiContent, realWidth, realHeight, i * (vmsTemplate.CardWidth + 1), j * (vmsTemplate.CardHeight + 1), vmsTemplate.CardWidth, vmsTemplate.CardHeight,
                            card);
                    }
                }
            }
            else if (vmsTemplate.SignType == DmsSignType.RollupSign || vmsTemplate.SignType == DmsSignType.UpwardOpening)
            {
                // draw cards with borders
                int nbCardsY = vmsTemplate.Height / vmsTemplate.CardHeight;
                int realHeight = vmsTemplate.Height + ((vmsTemplate.Height / vmsTemplate.CardHeight) - 1);
                uint[] newMultiContent = new uint[vmsTemplate.Width * realHeight];

                if (!pixelsVisible)
                {
                    for (int i = 0; i < newMultiContent.Length; i++)
                    {
                        newMultiContent[i] = 0xFF262626;
                    }
                }

                multiContent = newMultiContent;
                width = vmsTemplate.Width;
                height = realHeight;

                for (int i = 0; i < nbCardsY; i++)
                {
                    uint[] card = Matrix.SubMatrix(frame, vmsTemplate.Width, 0, i * vmsTemplate.CardHeight, vmsTemplate.Width, vmsTemplate.CardHeight);
                    Matrix.CopyMatrix(newMultiContent, vmsTemplate.Width, realHeight, 0, i * (vmsTemplate.CardHeight + 1), vmsTemplate.Width, vmsTemplate.CardHeight, card);
                }
            }
            else
            {
                // Other sign types keep the template size and return the processed frame array
                // itself.
                width = vmsTemplate.Width;
                height = vmsTemplate.Height;
            }

            // Scale 1 returns the unscaled array. A scale of 0 or less also skips the loop below
            // and returns unscaled.
            if (scale == 1)
            {
                return multiContent;
            }

            // The loop runs scale − 1 times, doubling each time, so scale 3 yields four times the
            // size. For example, a width of 35 becomes 70 and then 140.
            for (int i = 1; i < scale; i++)
            {
                multiContent = GraphicUtility.ScaleImagePixels(multiContent, width, height);
                width *= 2;
                height *= 2;
            }

            return multiContent;
        }

        public static ImageSource CreateBitmapFromMulti(uint[] frame, VmsTemplate vmsTemplate, MultiParameters multiParameters, bool pixelsVisible, int scale)
        {
            var multiContent = CreateBitmapFrameFromMulti(frame, vmsTemplate, multiParameters, pixelsVisible, scale, out var width, out var height);

            // Builds a 96-dpi Bgra32 bitmap with a stride of four bytes per pixel. The array
            // length must equal width × height for Create to accept it.
            return BitmapSource.Create(width, height, 96, 96, System.Windows.Media.PixelFormats.Bgra32, null, multiContent, width * 4);
        }

        /// <summary>
        /// Returns true only if a message can be shown on the given sign. It is rejected when the
        /// message is null or the adapted script exceeds the maximum length. It is also rejected
        /// for graphic colours outside the supported set, several colours within one graphic on a
        /// monochrome sign, graphics when the graphic option is missing, parse errors, unmapped
        /// fonts, or drawing overflow.
        /// </summary>
        public static bool PreRenderScript(Message m, MultiParameters parameters, VmsTemplate vmsTemplate, List<Module> modules)
        {
            if (m is null)
            {
                return false;
            }
            
            // The length limit applies to the script after adapting it to the sign and mapping it.
            // Parsing and drawing below use m.Script as given.
            var scriptFromServer = MultiEngine.MultiScript
                .AdaptScriptToSign(m, vmsTemplate, parameters, modules.ToArray())
                .Script;
            scriptFromServer = vmsTemplate.MapServerScriptToScript(scriptFromServer);

            if (parameters.MaxMultistringLength < scriptFromServer.Length)
            {
                return false;
            }

            var ms = new MultiScript(parameters, vmsTemplate);

            var error = ms.ParseScript(m.Script, true);
            // Counts elements that name a font (not -1) which the template cannot map (the mapping
            // returns -1).
            var unsupportedTagCount = ms.Pages
                .SelectMany(p => p.Lines, (p, l) => new { p, l }).SelectMany(e => e.l.Elements, (l, e) => new { l, e }).Where(e => !e.e.Font.Equals(-1) && vmsTemplate.MapServerFontToFont(e.e.Font).Equals(-1)).Select(e => e.e)
                .Count();

            // Colour checks run only when the parameters list supported colours for this
            // template's colour scheme.
            if (parameters.GetSupportedColorsArray(vmsTemplate.ColorScheme).Any())
            {
                if (vmsTemplate.ColorScheme != DmsColorScheme.Monochrome)
                {
                    // Any graphic pixel that is neither 0 nor opaque black and is not in the
                    // supported list rejects the message.
                    var unsupportedColorCount = m.Graphics
                        .SelectMany(graph => graph.Image.LoadColorBitmapFromStream())
                        .Where(color => color != 0 && color != 0xFF000000u && !parameters.GetSupportedColorsArray(vmsTemplate.ColorScheme).Contains(color))
                        .Count();

                    if (unsupportedColorCount != 0)
                    {
                        return false;
                    }
                }
                else
                {
                    // On monochrome signs, each graphic may use only one colour besides 0 and
                    // opaque black. The colour is reset per graphic, so different graphics may use
                    // different colours.
                    foreach (var graphic in m.Graphics)
                    {
                        uint color = 0;
                        foreach (var pix in graphic.Image.LoadColorBitmapFromStream().Where(pixel => pixel != 0 && pixel != 0xFF000000u))
                        {
                            if (color == 0)
                            {
                                color = pix;
                            }
                            else if (color != pix)
                            {
                                return false;
                            }
                        }
                    }

                }
            }

            // When SupportedOptions is null, graphics are not checked here.
            if (parameters.SupportedOptions.HasValue && !parameters.SupportedOptions.Value.HasFlag(Model.Constants.MultiParametersOptions.Graphic) && m.Graphics.Any())
            {
                return false;
            }

            // A full load into a fresh sequence is what reveals drawing overflow.
            var seq = new Sequence(parameters, vmsTemplate);
            seq.LoadScript(m.Script, m.Graphics.ToList(), true);

            return error == 0 && unsupportedTagCount == 0 && seq.Overflow == MatrixDrawingOverflow.None;
        }

        /// <summary>
        /// The static counterpart of CreateAnimation, run on every render. When content is dirty,
        /// it reloads the sequence if needed, shows the frame at time 0, resets the view model to
        /// page 0 and shows only page 0's overlays. Otherwise it does nothing.
        /// </summary>
        private void UpdateViewModel()
        {
            if (HasContentChanged)
            {
                if (Sequence == null || _contentFromScript || _templateChanged || _multiParametersChanged ||
                    Sequence.GetVmsMatrix(0).Width != VmsTemplate.Width || Sequence.GetVmsMatrix(0).Height != VmsTemplate.Height)
                {
                    // The change flags are cleared here because the block below reloads everything
                    // they track.
                    _templateChanged = false;
                    _multiParametersChanged = false;

                    if (Sequence is null)
                    {
                        Sequence = new Sequence(MultiParameters, VmsTemplate);
                    }
                    else
                    {
                        Sequence.Init(MultiParameters, VmsTemplate);
                    }

                    Sequence.LoadScript(MultiScript, Graphics?.ToList(), true);
                }

                ViewModel.IsTooBig = Sequence.Overflow != MatrixDrawingOverflow.None;
                // A new ImageBrush is assigned each time. This is the brush whose ImageSource the
                // content animation later targets.
                Foreground = new ImageBrush(CreateBitmapFromMulti(Sequence.DrawForTime(0), VmsTemplate, MultiParameters, PixelsVisible == Visibility.Visible, 1));

                // Reapplies template values before page-0 conspicuity and beacons are taken from
                // the sequence, with 0 when page 0 has no entry.
                ViewModel.InitValuesFromTemplate(VmsTemplate);
                ViewModel.Conspicuity = Sequence.PageConspicuity.TryGetValue(0, out var conspicuity) ? conspicuity.Conspicuity : 0;
                ViewModel.Beacons = Sequence.PageBeacon.TryGetValue(0, out var beacon) ? beacon.Mode : 0;
                
                // AnimPage 0 makes page 0's overlay canvas the visible one.
                ViewModel.AnimPage = 0;
                ViewModel.NbPages = Sequence.NbPages;
                ViewModel.RealShowNbPage = ShowNbPages && ViewModel.NbPages > 1;

                ClearDynamicOverlay();
                RenderDynamicOverlay(0);
                // Clearing the flag makes later renders skip this block until a callback marks
                // content dirty again.
                HasContentChanged = false;
            }
        }

        /// <summary>
        /// Removes every Canvas child of the grid, which includes the page overlays, and leaves
        /// other children in place.
        /// </summary>
        private void ClearDynamicOverlay()
        {
            if (_vmsGrid is null)
            {
                return;
            }
            
            // Snapshotting with ToArray lets children be removed without changing the collection
            // being enumerated.
            foreach (var removeControl in _vmsGrid.Children.OfType<object>().OfType<Canvas>().ToArray())
            {
                _vmsGrid.Children.Remove(removeControl);
            }
        }

        /// <summary>
        /// Adds one collapsed canvas for a page, with its visibility bound to ViewModel.AnimPage
        /// through IsEqualToConverter with this page number. The canvas then gets one translucent
        /// rectangle per vector field of that page's matrix, sized and placed in screen pixels.
        /// </summary>
        private void RenderDynamicOverlay(int pageNumber)
        {
            if (_vmsGrid is null)
            {
                return;
            }
            
            var pageHider = new Canvas { Visibility = Visibility.Collapsed, };

            var pageBinding = new Binding($"{nameof(ViewModel)}.{nameof(VmsControlViewModel.AnimPage)}")
            {
                Source = this,
                Converter = new IsEqualToConverter(),
                ConverterParameter = pageNumber
            };
            pageHider.SetBinding(UIElement.VisibilityProperty, pageBinding);
            _vmsGrid.Children.Add(pageHider);

            foreach (var field in Sequence.GetVmsMatrix(pageNumber).VecFields)
            {
                int realX = VmsControlViewModel.GetRealX(field.X, VmsTemplate);
                int realY = VmsControlViewModel.GetRealY(field.Y, VmsTemplate);
                // The size is the difference between the converted end and start coordinates, so
                // it follows the same card-gap layout as the bitmap.
                int realWidth = VmsControlViewModel.GetRealX(field.X + field.Matrix.Width, VmsTemplate) - realX;
                int realHeight = VmsControlViewModel.GetRealY(field.Y + field.Matrix.Height, VmsTemplate) - realY;

                if (VmsTemplate.SignType == DmsSignType.FiberOptics || VmsTemplate.SignType == DmsSignType.ForeweAndRearward)
                {
                    // Shrinks by one pixel on the axes where CreateBitmapFrameFromMulti inserts
                    // card gaps: both axes here, and height only for roll-up and upward-opening
                    // signs.
                    realWidth--;
                    realHeight--;
                }
                else if (VmsTemplate.SignType == DmsSignType.RollupSign || VmsTemplate.SignType == DmsSignType.UpwardOpening)
                {
                    realHeight--;
                }

                // Negative positions are clamped to 0 so rectangles never start left of or above
                // the grid.
                var xoffset = Math.Max(0, realX * VmsControlViewModel.PixelSize);
                var yoffset = Math.Max(0, realY * VmsControlViewModel.PixelSize);

                var overlay = new Rectangle()
                {
                    Width = realWidth * VmsControlViewModel.PixelSize,
                    Height = realHeight * VmsControlViewModel.PixelSize,
                    Fill = TranslucentGreenBrush,
                };

                overlay.SetValue(Canvas.LeftProperty, (double)xoffset);
                overlay.SetValue(Canvas.TopProperty, (double)yoffset);
                pageHider.Children.Add(overlay);
            }
        }

        /// <summary>
        /// Each render first refreshes static content. It then starts the animation only when
        /// playing and no storyboard exists, which covers the first play and the case after
        /// ScriptChanged discarded the storyboard.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            UpdateViewModel();

            if (_storyboard == null && IsPlaying)
            {
                // only play animations if their content changes or template changes
                CreateAnimation();
                if (_storyboard is not null)
                {
                    _storyboard.Begin(this, true);
                }
            }

            base.OnRender(drawingContext);
        }
        
        public Point GetPointRelativeToGrid(MouseEventArgs e)
        {
            // The position is relative to the template grid that hosts the overlays.
            return e.GetPosition(_vmsGrid);
        }

        /// <summary>
        /// Used by Graphics and ShowNbPages. It only marks content dirty; whether the sequence is
        /// reloaded is decided by the conditions in UpdateViewModel.
        /// </summary>
        private static void ContentChanged(DependencyObject rawVmsControl, DependencyPropertyChangedEventArgs args)
        {
            if (rawVmsControl is VmsControl vc)
            {
                vc.HasContentChanged = true;
            }
        }

        /// <summary>
        /// Runs whenever Sequence is set, including the assignments inside UpdateViewModel and
        /// CreateAnimation. It switches the content source to the sequence, marks it dirty and
        /// requests a redraw, then returns the value unchanged.
        /// </summary>
        private static object CoerceSequence(DependencyObject rawVmsControl, object o)
        {
            if (rawVmsControl is not VmsControl vc)
            {
                return o;
            }

            vc.HasContentChanged = true;
            vc._contentFromScript = false;
            vc.InvalidateVisual();

            return o;
        }

        private static void SequenceChanged(DependencyObject rawVmsControl, DependencyPropertyChangedEventArgs args)
        {
            if (rawVmsControl is not VmsControl vc)
            {
                return;
            }

            vc.HasContentChanged = true;
            vc._contentFromScript = false;
        }

        /// <summary>
        /// Makes the script the content source again and discards the storyboard. Setting it to
        /// null is what lets OnRender rebuild the animation while IsPlaying is still true.
        /// </summary>
        private static void ScriptChanged(DependencyObject rawVmsControl, DependencyPropertyChangedEventArgs args)
        {
            if (rawVmsControl is not VmsControl vc)
            {
                return;
            }

            vc.HasContentChanged = true;
            vc._contentFromScript = true;

            if (vc._storyboard != null)
            {
                vc._storyboard.Stop();
            }

            vc._storyboard = null;
        }

        /// <summary>
        /// Marks content dirty and forces the next rebuild to reinitialise the sequence with the
        /// new parameters.
        /// </summary>
        private static void MultiParametersChanged(DependencyObject rawVmsControl, DependencyPropertyChangedEventArgs args)
        {
            if (rawVmsControl is not VmsControl vc)
            {
                return;
            }

            vc.HasContentChanged = true;
            vc._multiParametersChanged = true;
        }

        private static void VmsTemplateChanged(DependencyObject rawVmsControl, DependencyPropertyChangedEventArgs args)
        {
            // Ignores values that are not a VmsTemplate, such as null.
            if (rawVmsControl is not VmsControl vc || args.NewValue is not Model.Templates.VmsTemplate)
            {
                return;
            }

            // View-model values follow the new template immediately, before the next render
            // rebuilds the content.
            vc.ViewModel.InitValuesFromTemplate((VmsTemplate)args.NewValue);
            vc.HasContentChanged = true;
            vc._templateChanged = true;
        }

        /// <summary>
        /// Starting always goes through PlayAnimation. Stopping is skipped when no storyboard was
        /// ever built.
        /// </summary>
        private static void IsPlayingChanged(DependencyObject rawVmsControl, DependencyPropertyChangedEventArgs args)
        {
            VmsControl? vc = rawVmsControl as VmsControl;
            var animationStarted = ((bool)args.NewValue);

            if (animationStarted)
            {
                if (vc != null)
                {
                    vc.PlayAnimation();
                }
            }
            else if (vc != null && vc._storyboard != null)
            {
                vc.StopAnimation();
            }
        }

        #endregion Methods

        #region Dependency Properties

        /// <summary>
        /// MultiScript dependency property.  It contains the current multi script.
        /// </summary>
        public static readonly DependencyProperty MultiScriptProperty = DependencyProperty.Register(
            nameof(MultiScript), typeof(string), typeof(VmsControl), new FrameworkPropertyMetadata(string.Empty,
                FrameworkPropertyMetadataOptions.AffectsRender, ScriptChanged));

        /// <summary>
        /// Gets or sets the current script being displayed.
        /// </summary>
        public string MultiScript
        {
            get => (string)GetValue(MultiScriptProperty);
            set => SetValue(MultiScriptProperty, value);
        }

        /// <summary>
        /// Sequence dependency property.  It contains a list of frames.
        /// </summary>
        public static readonly DependencyProperty SequenceProperty = DependencyProperty.Register(
            nameof(Sequence), typeof(Sequence), typeof(VmsControl), new FrameworkPropertyMetadata(
                new Sequence(BelteDex.JamLogic.Model.MultiParameters.DefaultMultiParameters, VmsTemplate.DefaultVmsTemplate),
                FrameworkPropertyMetadataOptions.AffectsRender, null,  CoerceSequence));

        /// <summary>
        /// Gets or sets a sequence.
        /// </summary>
        public Sequence Sequence
        {
            // The metadata default is one Sequence instance created once for the property.
            // Controls that never receive their own Sequence reinitialise and load scripts into
            // that same instance.
            get => (Sequence)GetValue(SequenceProperty);
            set => SetValue(SequenceProperty, value);
        }

        /// <summary>
        /// MultiParameters dependency property.  It contains the current multi parameters.
        /// </summary>
        public static readonly DependencyProperty MultiParametersProperty = DependencyProperty.Register(
            nameof(MultiParameters), typeof(MultiParameters), typeof(VmsControl), new FrameworkPropertyMetadata(
                BelteDex.JamLogic.Model.MultiParameters.DefaultMultiParameters,
                FrameworkPropertyMetadataOptions.AffectsRender, MultiParametersChanged));

        /// <summary>
        /// Gets or sets multi parameters.
        /// </summary>
        public MultiParameters MultiParameters
        {
            get => (MultiParameters)GetValue(MultiParametersProperty);
            set => SetValue(MultiParametersProperty, value);
        }

        /// <summary>
        /// VMSTemplates dependency property.  It contains the current VMS template.
        /// </summary>
        public static readonly DependencyProperty VmsTemplateProperty = DependencyProperty.Register(
            nameof(VmsTemplate), typeof(VmsTemplate), typeof(VmsControl), new FrameworkPropertyMetadata(
                VmsTemplate.DefaultVmsTemplate, FrameworkPropertyMetadataOptions.AffectsRender, VmsTemplateChanged));

        /// <summary>
        /// Gets or sets VMS template.
        /// </summary>
        public VmsTemplate VmsTemplate
        {
            get => (VmsTemplate)GetValue(VmsTemplateProperty);
            set => SetValue(VmsTemplateProperty, value);
        }

        /// <summary>
        /// Graphics dependency property.  It contains the current list of graphic refs.
        /// </summary>
        public static readonly DependencyProperty GraphicsProperty = DependencyProperty.Register(
            nameof(Graphics), typeof(IList<Graphic>), typeof(VmsControl), new FrameworkPropertyMetadata(new List<Graphic>(),
                FrameworkPropertyMetadataOptions.AffectsRender, ContentChanged));

        /// <summary>
        /// Gets or sets list of graphic refs.
        /// </summary>
        public IList<Graphic> Graphics
        {
            // The default is a single list created once in the metadata, not a new list per
            // control.
            get => (IList<Graphic>)GetValue(GraphicsProperty);
            set => SetValue(GraphicsProperty, value);
        }
        
        /// <summary>
        /// PixelsVisible dependency property.  It shows/hides the pixels grid.
        /// </summary>
        public static readonly DependencyProperty PixelsVisibleProperty = DependencyProperty.Register(
            nameof(PixelsVisible), typeof(Visibility), typeof(VmsControl), new FrameworkPropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// Gets or sets PixelsVisible.
        /// </summary>
        public Visibility PixelsVisible
        {
            // This property has no change callback and is not marked AffectsRender, so changing it
            // alone does not redraw frames. It is read only when content is rebuilt.
            get => (Visibility)GetValue(PixelsVisibleProperty);
            set => SetValue(PixelsVisibleProperty, value);
        }

        /// <summary>
        /// ShowNbPages dependency property.  It shows/hides the pages count.
        /// </summary>
        public static readonly DependencyProperty ShowNbPagesProperty = DependencyProperty.Register(
            nameof(ShowNbPages), typeof(bool), typeof(VmsControl), new FrameworkPropertyMetadata(false,
                FrameworkPropertyMetadataOptions.AffectsRender, ContentChanged));

        /// <summary>
        /// Gets or sets ShowNbPages.
        /// </summary>
        public bool ShowNbPages
        {
            get => (bool)GetValue(ShowNbPagesProperty);
            // Changing this marks content dirty, so RealShowNbPage is recomputed on the next
            // render.
            set => SetValue(ShowNbPagesProperty, value);
        }

        /// <summary>
        /// IsPlaying dependency property.  It contains the animation state: playing stopping.
        /// </summary>
        public static readonly DependencyProperty IsPlayingProperty = DependencyProperty.Register(
            nameof(IsPlaying), typeof(bool), typeof(VmsControl), new FrameworkPropertyMetadata(false,
                FrameworkPropertyMetadataOptions.AffectsRender, IsPlayingChanged));

        /// <summary>
        /// Gets if animation is playing.
        /// </summary>
        public bool IsPlaying
        {
            get => (bool)GetValue(IsPlayingProperty);
            // Setting this runs IsPlayingChanged. The Play and Stop commands use this setter.
            set => SetValue(IsPlayingProperty, value);
        }

        /// <summary>
        /// ViewModel dependency property.  Contains current view model.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
            nameof(ViewModel), typeof(VmsControlViewModel), typeof(VmsControl));

        /// <summary>
        /// Gets or sets view model.
        /// </summary>
        public VmsControlViewModel ViewModel
        {
            // The getter returns the value set in the constructor, since the property has no
            // default.
            get => (VmsControlViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        #endregion Dependancy Properties
    }
}
