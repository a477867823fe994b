using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.TLD;
using BelteDex.JamLogic.Model.TrafficLight;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// A phase of a TLD phase plan.
    /// </summary>
    public class TldPhaseViewModel
    {
        /// <summary>
        /// Turns a TLD phase's movements (TldMovements flags, each named from its approach to its
        /// exit) into the heads of the four approaches that IntersectionUserControl draws: bottom
        /// is the south approach, top north, left west, right east. SouthNorth gives Forward on
        /// the bottom head, SouthWest Left and SouthEast Right. A phase without green shows no
        /// movement. The names are compass directions, so the turn side is the same whichever side
        /// the traffic drives on.
        /// </summary>
        public static TrafficLightPhase OldStylePhaseFromMovement(DrivingSide drivingSide, uint movementsField, bool hasGreen)
        {
            var phase = new TrafficLightPhase();
            if (!hasGreen)
            {
                return phase;
            }

            var movements = (TldMovements)movementsField;
            phase.BottomState = Heads(movements, TldMovements.SouthNorth, TldMovements.SouthWest, TldMovements.SouthEast);
            phase.TopState = Heads(movements, TldMovements.NorthSouth, TldMovements.NorthEast, TldMovements.NorthWest);
            phase.LeftState = Heads(movements, TldMovements.WestEast, TldMovements.WestNorth, TldMovements.WestSouth);
            phase.RightState = Heads(movements, TldMovements.EastWest, TldMovements.EastSouth, TldMovements.EastNorth);
            return phase;
        }

        private static Direction Heads(TldMovements movements, TldMovements forward, TldMovements left, TldMovements right)
        {
            var direction = Direction.Undefined;
            if (movements.HasFlag(forward)) direction |= Direction.Forward;
            if (movements.HasFlag(left)) direction |= Direction.Left;
            if (movements.HasFlag(right)) direction |= Direction.Right;
            return direction;
        }
    }
}
