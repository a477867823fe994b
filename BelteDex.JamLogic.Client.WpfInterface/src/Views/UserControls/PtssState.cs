/*
 * A flags enum in which each lamp (red, yellow, green, left) has its own bit group, so states
 * combine: RedOn|GreenFlash gives 2+1024 = 1026.
 */
using System;

namespace BelteDex.JamLogic.Client.WpfInterface.Views.UserControls
{
    [Flags]
    public enum PtssState
    {
        None = 0,
        RedOff = 1,
        RedOn = 2,
        RedFlash = 4,
        YellowOff = 16,
        YellowOn = 32,
        YellowFlash = 64,
        GreenOff = 256,
        GreenOn = 512,
        GreenFlash = 1024,
        LeftOff = 4096,
        LeftOn = 8192,
        LeftFlash = 16384,
    }
}
