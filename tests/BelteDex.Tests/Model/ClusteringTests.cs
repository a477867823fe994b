/*
 * Checks the geometry of two clustering levels: a Grape groups devices and a ConcentricGroup
 * groups grapes. Each is first given the position of one item, then recomputed from all its items.
 * Distances are in kilometres.
 */
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Utilities;
using BelteDex.JamLogic.Model.Utilities.Methods;

namespace BelteDex.Tests.Model
{
    public class ClusteringTests
    {
        private static VmsDevice At(double latitude, double longitude) => new() { Position = new GpsPosition { Latitude = latitude, Longitude = longitude } };

        [Fact]
        public void GrapesCentreOnTheirDevicesAndGroupsOnTheirGrapes()
        {
            var north = At(45.02, -73.0);
            var grape = new Grape { Items = [At(45.0, -73.0)] };
            grape.AssignPosition(grape.Items[0]);
            Assert.Equal(2.224, grape.GetDistance(north), 2); // km along the meridian, 0.02 degree
            grape.Items.Add(north);
            grape.ReComputePosition();
            // Recomputing moves the centre to the mean of 45.0 and 45.02, which is 45.01, so both
            // devices end up equally far from it.
            Assert.Equal((45.01, -73.0), (Math.Round(grape.Latitude, 6), grape.Longitude));
            Assert.Equal(grape.GetDistance(north), grape.GetDistance(grape.Items[0]), 6);

            var east = new Grape { Items = [At(45.01, -72.9), At(45.01, -72.8)] };
            east.ReComputePosition();
            var group = new ConcentricGroup { Items = [grape, east] };
            group.AssignPosition(grape);
            Assert.Equal(0, group.GetDistance(grape));
            Assert.Equal(11.79, group.GetDistance(east), 2); // 0.15 degree of longitude at 45 degrees
            group.ReComputePosition();
            // The east grape centres at -72.85, the mean of -72.9 and -72.8. The group then
            // averages -73.0 and -72.85 to -72.925, which puts both grapes at equal distance.
            Assert.Equal((45.01, -72.925), (Math.Round(group.Latitude, 6), Math.Round(group.Longitude, 6)));
            Assert.Equal(group.GetDistance(grape), group.GetDistance(east), 6);
        }
    }
}
