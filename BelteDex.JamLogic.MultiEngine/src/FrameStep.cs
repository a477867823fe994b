/*
 * Records a frame step's time and page plus a refresh flag, copies itself field by field, and
 * orders itself against other steps by Time alone, so sorting a list of steps arranges them
 * chronologically.
 */
using System;

namespace BelteDex.JamLogic.MultiEngine;


public class FrameStep : IComparable
{
    public int Time;
    public int Page;
    public bool NeedRefresh = true;

    public FrameStep Clone() 
    {
        return new FrameStep() {Time = Time, Page = Page, NeedRefresh = NeedRefresh };
    }
    public int CompareTo(object obj)
    {
        // A null comparand sorts before this step, as IComparable expects.
        if (obj == null) return 1;

        if (obj is FrameStep frame) 
        {
            return Time.CompareTo(frame.Time);
        }
        else
        {
            throw new ArgumentException("Object is not a FrameStep");
        }
    }
}
