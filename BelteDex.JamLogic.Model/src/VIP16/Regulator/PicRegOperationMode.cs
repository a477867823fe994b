/*
 * Codes 0 to 3 for the regulator's charging stage.
 */
using System;

namespace BelteDex.JamLogic.Model.VIP16.Regulator;

[Flags]
public enum PicRegOperationMode
{
    Standby = 0x00,
    Bulk = 0x01,
    Absorption = 0x02, //Also Equalization
    Float = 0x03
}
