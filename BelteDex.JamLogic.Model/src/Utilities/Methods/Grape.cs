/*
 * Grape is a cluster of devices. AssignPosition sets its centre to one device's position,
 * GetDistance measures another device from that centre, and ReComputePosition moves the centre to
 * the mean latitude and longitude of Items. GrapeData holds device strings with a distance and an
 * orientation.
 */
namespace BelteDex.JamLogic.Model.Utilities.Methods {
    using System.Collections.Generic;
    using System.Linq;
    using BelteDex.JamLogic.Model.Containers;

    public class Grape : IConcentricGroup<Device> {
        public int Id { get; set; }

        public double Latitude {
            get; set;
        }

        public double Longitude {
            get; set;
        }

        public List<Device> Items { get; set; }

        public void AssignPosition(Device item) {
            Latitude = item.Position.Latitude;
            Longitude = item.Position.Longitude;
        }

        public double GetDistance(Device item) {
            // Abs keeps the distance non-negative whatever sign DistanceTo returns.
            return System.Math.Abs(Mathematics.DistanceTo(Latitude, Longitude, item.Position.Latitude, item.Position.Longitude));
        }

        public void ReComputePosition() {
            // Plain arithmetic mean of coordinates, for example latitudes 10 and 20 give 15.
            // Average throws if Items is empty.
            Latitude = Items.Average(dev => dev.Position.Latitude);
            Longitude = Items.Average(dev => dev.Position.Longitude);
        }
    }

    public class GrapeData {
        public IEnumerable<string> Devices { get; set; }

        public double Distance {
            get; set;
        }

        public double Orientation {
            get; set;
        }
    }

    namespace LogExtrapolationMethods {
        /// <summary>
        /// What a workflow uses to extrapolate device logs.
        /// </summary>
        public interface ILogExtrapolation {
        }
    }
}
