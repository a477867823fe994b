using System.Windows;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Templates;
using BelteDex.JamLogic.MultiEngine.Constants;

namespace BelteDex.JamLogic.MultiControl.WPF.ViewModels
{
    /// <summary>
    /// Display state of a VmsControl. Conspicuity, Beacons and AnimPage are dependency properties
    /// because the control's storyboard animates them. Sizes are in screen units: each sign pixel,
    /// card gaps included, is 8 units square.
    /// </summary>
    public class VmsControlViewModel : DependencyObject
    {
        /// <summary>
        /// Screen units per sign pixel; the control's field overlays use the same scale.
        /// </summary>
        public const int PixelSize = 8;

        /// <summary>
        /// Starts sized for the default template, the control's default, until the control's
        /// first refresh sizes it for its own.
        /// </summary>
        public VmsControlViewModel()
        {
            InitValuesFromTemplate(VmsTemplate.DefaultVmsTemplate);
        }

        public static readonly DependencyProperty ConspicuityProperty = DependencyProperty.Register(
            nameof(Conspicuity), typeof(ConspicuityFlags), typeof(VmsControlViewModel), new PropertyMetadata(ConspicuityFlags.None));

        public ConspicuityFlags Conspicuity
        {
            get => (ConspicuityFlags)GetValue(ConspicuityProperty);
            set => SetValue(ConspicuityProperty, value);
        }

        public static readonly DependencyProperty BeaconsProperty = DependencyProperty.Register(
            nameof(Beacons), typeof(BeaconMode), typeof(VmsControlViewModel), new PropertyMetadata(BeaconMode.Off));

        public BeaconMode Beacons
        {
            get => (BeaconMode)GetValue(BeaconsProperty);
            set => SetValue(BeaconsProperty, value);
        }

        /// <summary>
        /// The page shown; -1 while a page is in its off time.
        /// </summary>
        public static readonly DependencyProperty AnimPageProperty = DependencyProperty.Register(
            nameof(AnimPage), typeof(int), typeof(VmsControlViewModel), new PropertyMetadata(0));

        public int AnimPage
        {
            get => (int)GetValue(AnimPageProperty);
            set => SetValue(AnimPageProperty, value);
        }

        public static readonly DependencyProperty NbPagesProperty = DependencyProperty.Register(
            nameof(NbPages), typeof(int), typeof(VmsControlViewModel), new PropertyMetadata(0));

        public int NbPages
        {
            get => (int)GetValue(NbPagesProperty);
            set => SetValue(NbPagesProperty, value);
        }

        public static readonly DependencyProperty RealShowNbPageProperty = DependencyProperty.Register(
            nameof(RealShowNbPage), typeof(bool), typeof(VmsControlViewModel), new PropertyMetadata(false));

        /// <summary>
        /// Whether the page count is shown.
        /// </summary>
        public bool RealShowNbPage
        {
            get => (bool)GetValue(RealShowNbPageProperty);
            set => SetValue(RealShowNbPageProperty, value);
        }

        public static readonly DependencyProperty IsTooBigProperty = DependencyProperty.Register(
            nameof(IsTooBig), typeof(bool), typeof(VmsControlViewModel), new PropertyMetadata(false));

        /// <summary>
        /// The content overflows the sign.
        /// </summary>
        public bool IsTooBig
        {
            get => (bool)GetValue(IsTooBigProperty);
            set => SetValue(IsTooBigProperty, value);
        }

        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register(
            nameof(Width), typeof(double), typeof(VmsControlViewModel), new PropertyMetadata(0d));

        /// <summary>
        /// Width of the drawn sign, card gaps included, in screen units.
        /// </summary>
        public double Width
        {
            get => (double)GetValue(WidthProperty);
            set => SetValue(WidthProperty, value);
        }

        public static readonly DependencyProperty HeightProperty = DependencyProperty.Register(
            nameof(Height), typeof(double), typeof(VmsControlViewModel), new PropertyMetadata(0d));

        public double Height
        {
            get => (double)GetValue(HeightProperty);
            set => SetValue(HeightProperty, value);
        }

        /// <summary>
        /// Sizes the display for the template: the last pixel's far edge, mapped with the card gaps.
        /// </summary>
        public void InitValuesFromTemplate(VmsTemplate vmsTemplate)
        {
            if (vmsTemplate == null)
            {
                return;
            }

            Width = (GetRealX(vmsTemplate.Width - 1, vmsTemplate) + 1) * PixelSize;
            Height = (GetRealY(vmsTemplate.Height - 1, vmsTemplate) + 1) * PixelSize;
        }

        /// <summary>
        /// Column of sign pixel x in the drawn frame. Signs drawn with card columns
        /// (CreateBitmapFrameFromMulti) have one gap column after each card, so with cards 8 wide
        /// pixel 8 is drawn at 9.
        /// </summary>
        public static int GetRealX(int x, VmsTemplate vmsTemplate)
        {
            if ((vmsTemplate.SignType == DmsSignType.FiberOptics || vmsTemplate.SignType == DmsSignType.ForeweAndRearward) && vmsTemplate.CardWidth > 0)
            {
                return x + x / vmsTemplate.CardWidth;
            }

            return x;
        }

        /// <summary>
        /// Row of sign pixel y in the drawn frame: one gap row after each card row on the card
        /// signs and on roll-up and upward-opening signs.
        /// </summary>
        public static int GetRealY(int y, VmsTemplate vmsTemplate)
        {
            if ((vmsTemplate.SignType == DmsSignType.FiberOptics || vmsTemplate.SignType == DmsSignType.ForeweAndRearward ||
                 vmsTemplate.SignType == DmsSignType.RollupSign || vmsTemplate.SignType == DmsSignType.UpwardOpening) && vmsTemplate.CardHeight > 0)
            {
                return y + y / vmsTemplate.CardHeight;
            }

            return y;
        }
    }
}
