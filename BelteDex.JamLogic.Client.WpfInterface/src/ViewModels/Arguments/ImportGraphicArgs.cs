/*
 * Settings for importing a graphic: a pixel size, a color scheme, the image as a bitmap or as GIF
 * bytes, and an animation flag.
 */
using System.Windows.Media.Imaging;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

public class ImportGraphicArgs : ViewModelArgs
{
    public ImportGraphicArgs()
    {
        // The defaults are 48 wide by 30 high with a 1-bit monochrome color scheme. Bitmap and
        // GifBytes start null.
        Width = 48;
        Height = 30;
        ColorScheme = DmsColorScheme.Monochrome1Bit;
    }

    public int Width { get; set; }
    public int Height { get; set; }
    public DmsColorScheme ColorScheme { get; set; }
    public BitmapSource Bitmap { get; set; }
    public byte[] GifBytes { get; set; }
    public bool IsAnimated { get; set; }
}
