/*
 * A manufacturer tag that names a travel-time route by number. In Client output mode it writes
 * [ms<Id>,T<Route>], so Id 31 and route 4 give "[ms31,T4]". In any other mode it appends the
 * String value. Format ignores the colour arguments and passes the call to FormatContent.
 */
using System;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.MultiEngine.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
    public class TravelTimeManufacturerString : MultiManufacturerStringElement
    {
        public int Route { get; set; }

        public TravelTimeManufacturerString()
            : base(MultiTagTypes.TravelTimeManufacturerString)
        {
            Id = 31;
            Route = 0;
        }

        public override void Format(System.Text.StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff)
        {
            FormatContent(sb, colorScheme, useHexCharTag);
        }
        public override void FormatContent(System.Text.StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag)
        {
            switch (OutputMode)
            {
                case OutputMode.Client:
                    sb.AppendFormat("[ms{0},T{1}]", Id, Route);
                    break;
                default:
                    sb.Append(String);
                    break;

            }

        }
    }
}
