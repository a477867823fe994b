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
    Beltedex4Color = 200
}
