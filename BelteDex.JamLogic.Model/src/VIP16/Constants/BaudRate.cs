/*
 * Baud rate codes whose values are not the rates themselves. For example, BaudRate19200 is 2.
 */
namespace BelteDex.JamLogic.Model.VIP16.Constants;
public enum BaudRate {
    BaudRate4800 = 0,
    BaudRate9600 = 1,
    BaudRate19200 = 2,
    BaudRate38400 = 4,
    BaudRate57600 = 8,
    BaudRate115200 = 16, // 0x00000010
    BaudRate230400 = 32, // 0x00000020
}
