using System.Windows;
using System.Windows.Media;

namespace BelteDex.Controls
{
    /// <summary>
    /// Picks an opaque colour with red, green and blue sliders. UintColor is packed as 0xAARRGGBB,
    /// as the sign colours are; the alpha of a colour given in is dropped.
    /// </summary>
    public partial class ColorDialog : Window
    {
        public ColorDialog(Window owner)
        {
            InitializeComponent();
            Owner = owner;
            UpdatePreview();
        }

        public uint UintColor
        {
            get => 0xFF000000 | ((uint)sliderRed.Value << 16) | ((uint)sliderGreen.Value << 8) | (uint)sliderBlue.Value;
            set
            {
                sliderRed.Value = (value >> 16) & 0xFF;
                sliderGreen.Value = (value >> 8) & 0xFF;
                sliderBlue.Value = value & 0xFF;
            }
        }

        private void UpdatePreview()
        {
            var color = UintColor;
            preview.Fill = new SolidColorBrush(Color.FromRgb((byte)(color >> 16), (byte)(color >> 8), (byte)color));
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The sliders raise this while InitializeComponent sets them up, before the preview
            // exists.
            if (preview != null)
            {
                UpdatePreview();
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
