/*
 * Byte sides numbered from 1, with reserved values between them; zero has no name.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum DadDrivewaySide : byte
{
    PrimarySide = 1,
    Reserved1 = 2,
    SecondarySide = 3,
    Reserved2 = 4
}
