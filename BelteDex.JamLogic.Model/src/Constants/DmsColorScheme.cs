namespace BelteDex.JamLogic.Model.Constants;
/// <summary>
/// Byte-sized. Beltedex4Color is set apart at 200.
/// </summary>
public enum DmsColorScheme : byte
{
    Undefined = 0,
    Monochrome1Bit,
    Monochrome8Bit,
    ColorClassic,
    Color24Bit,
    Beltedex4Color = 200,
    // The MULTI engine's names: aliases, except Rgb888Gamma22 (24-bit, gamma 2.2).
    Unknown = Undefined,
    NotInitialise = Undefined,
    Monochrome = Monochrome1Bit,
    MonochromeBW = Monochrome1Bit,
    BlackAndWhite = Monochrome1Bit,
    OneBit = Monochrome1Bit,
    Grayscale = Monochrome8Bit,
    MonochromeAmber = Monochrome8Bit,
    RGB = ColorClassic,
    MultiColorClassic = ColorClassic,
    Classic = ColorClassic,
    RGB888 = Color24Bit,
    Pixel = Color24Bit,
    Multicolor = Color24Bit,
    ConfigurableRGB = Color24Bit,
    Rgb888Gamma22 = 5,
    Beltedex4 = Beltedex4Color
}
