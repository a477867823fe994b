/*
 * Round-trips model objects through protobuf-net while they are declared as their base types,
 * checking that the concrete subtype and its nested settings come back. It also converts a Message
 * with graphics through the slim activate-message task param. Finally it checks the relation pairs
 * a container builds between its own referenced objects and those of another instance, plus how
 * the route's current activity is replaced.
 */
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.CommunicationSettings;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.WZDx.Database;
using BelteDex.Utilities;
using ProtoBuf;

namespace BelteDex.Tests.Model
{
    public class ContractTests
    {
        /// <summary>
        /// Serializes and deserializes as type T. When T is a base class, the concrete type has to
        /// come from the data itself, which is what the IsType assertions check.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            using var ms = new MemoryStream();
            Serializer.Serialize(ms, value);
            ms.Position = 0;
            return Serializer.Deserialize<T>(ms);
        }

        [Fact]
        public void DeviceAndTaskParamRoundTripThroughTheirBases()
        {
            // Declared as ContainerBase, so RoundTrip infers the base type rather than RtmsDevice.
            ContainerBase device = new RtmsDevice
            {
                Id = 12,
                Name = "RTMS A",
                Position = new GpsPosition { Latitude = 45.5, Longitude = -73.6 },
                State = new Pair<DateTime?, DeviceState>(new DateTime(2024, 5, 1, 0, 0, 0, DateTimeKind.Utc), DeviceState.Lamp),
                CommunicationSetting = new TcpServerCommunicationSetting { NetworkAddress = "127.0.0.1", Port = 5000, Timeout = 30 },
                Interface = new Pair<uint?, uint?>(1, 2),
            };

            var back = Assert.IsType<RtmsDevice>(RoundTrip(device));
            Assert.Equal((12, "RTMS A", 45.5, DeviceState.Lamp), (back.Id, back.Name, back.Position.Latitude, back.State.Second));
            var setting = Assert.IsType<TcpServerCommunicationSetting>(back.CommunicationSetting);
            Assert.Equal(("127.0.0.1", 5000, 30), (setting.NetworkAddress, setting.Port, setting.Timeout));
            Assert.Equal(2u, back.Interface.Second);

            // TaskType is never set here; it comes back as ActivateMessage from the class itself.
            TaskParam task = new ActivateMessageTaskParamSlim { Name = "M1", Script = "[fo2]HELLO", Graphics = new List<byte[]> { new byte[] { 1, 2 } } };
            var taskBack = Assert.IsType<ActivateMessageTaskParamSlim>(RoundTrip(task));
            Assert.Equal((TaskType.ActivateMessage, "M1", "[fo2]HELLO"), (taskBack.TaskType, taskBack.Name, taskBack.Script));
            Assert.Equal(new byte[] { 1, 2 }, taskBack.Graphics.Single());

            // Graphics of a message travel as one binary blob each.
            var message = new Message { Name = "M", Script = "[g1]", Graphics = new List<Graphic> { new() { Number = 1, Width = 8, Height = 4, TransparentColor = 0xFF8000, Image = new byte[] { 9 } } } };
            // Only the graphic's number, size and transparent colour are compared after
            // FromMessage followed by ToMessage.
            var slim = new ActivateMessageTaskParamSlim();
            slim.FromMessage(message);
            var graphic = slim.ToMessage().Graphics.Single();
            Assert.Equal((1, 8, 4, (int?)0xFF8000), (graphic.Number, graphic.Width, graphic.Height, graphic.TransparentColor));
        }

        [Fact]
        public void RelationsPairOldWithNew()
        {
            var setting = new NetworkCommunicationSetting { NetworkAddress = "127.0.0.1" };
            var device = new RtmsDevice { CommunicationSetting = setting };
            var newer = new RtmsDevice { CommunicationSetting = new NetworkCommunicationSetting() };
            // The old device's setting is paired by reference with the newer device's setting in
            // the same place.
            var one = device.GetOneRelations(newer);
            Assert.Contains(one, p => ReferenceEquals(p.Key, setting) && ReferenceEquals(p.Value, newer.CommunicationSetting));
            // A NullCommunicationSetting yields no pairs at all.
            Assert.Empty(new NullCommunicationSetting().GetOneRelations(newer));

            var route = new RouteDevice { WzActivities = new List<WzdxWorkzoneActivity>() };
            var otherRoute = new RouteDevice { WzActivities = new List<WzdxWorkzoneActivity>() };
            var many = route.GetManyRelations(otherRoute);
            Assert.Contains(many, p => ReferenceEquals(p.Key, route.WzActivities) && ReferenceEquals(p.Value, otherRoute.WzActivities));
            // Given a device of another type, the route's activity list gets no pair.
            Assert.DoesNotContain(route.GetManyRelations(device), p => ReferenceEquals(p.Key, route.WzActivities));

            // The current activity is the one with the highest Id, and setting it replaces that one.
            var older = new WzdxWorkzoneActivity { Id = 1 };
            route.WzActivities = new List<WzdxWorkzoneActivity> { new() { Id = 5 }, older };
            route.WzActivity = new WzdxWorkzoneActivity { Id = 6 };
            // Id 6 takes the place of Id 5, the highest, while the older Id 1 stays in second
            // position.
            Assert.Equal(new[] { 6, 1 }, route.WzActivities.Select(a => a.Id));
        }
    }
}
