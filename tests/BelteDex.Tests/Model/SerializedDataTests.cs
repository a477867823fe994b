/*
 * Tests the SerializedData string property on several model types. Reading it gives a JSON
 * snapshot tagged with "$type". Writing it onto another instance restores that instance's settings
 * but not its Name. Text naming a type outside the model makes the write throw and leaves the
 * object unchanged. The Restored helper runs the same round trip for each type and checks the
 * PropertyChanged notifications along the way.
 */
using System.ComponentModel;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Scheduling;
using BelteDex.JamLogic.Model.TLD;
using BelteDex.JamLogic.Model.VIP16.SpeedTrailer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BelteDex.Tests.Model
{
    public class SerializedDataTests
    {
        [Fact]
        public void ReportSchemaRestoresItsSettingsAndRefusesTypesOutsideTheModel()
        {
            // The settings cover plain strings, int and string lists, an enum, a nested column
            // list and a flag, so each kind is checked on the way back.
            var schema = new ReportSchema
            {
                Name = "Weekly", Title = "Speeds", FilterIds = [3, 5], FilterOrgNames = ["East"], ContainerTypeFilter = ContainerType.Tld,
                DataColumns = [new ReportDataColumn { Operation = ReportDataSourceOperation.First }], RemoveEmptyLines = true,
            };
            var json = schema.SerializedData;
            var root = JObject.Parse(json);
            Assert.Null(root["Name"]); // the container's own name is not part of the snapshot
            // "$type" holds "TypeName, Assembly", so Split(',')[0] keeps only the type name and
            // the check does not depend on the assembly name.
            Assert.Equal(typeof(ReportSchema).FullName, ((string)root["$type"]).Split(',')[0]);

            // The copy gets its own Name before the restore so the next check can show the
            // snapshot leaves Name alone.
            var copy = new ReportSchema { Name = "Kept" };
            copy.SerializedData = json;
            Assert.Equal(("Kept", "Speeds", ContainerType.Tld, true), (copy.Name, copy.Title, copy.ContainerTypeFilter, copy.RemoveEmptyLines));
            Assert.Equal(new[] { 3, 5 }, copy.FilterIds);
            Assert.Equal(new[] { "East" }, copy.FilterOrgNames);
            Assert.Equal(ReportDataSourceOperation.First, Assert.Single(copy.DataColumns).Operation);

            // Any $type from outside the model and the basic collections rejects the whole text.
            root["Title"] = "Changed";
            // A real framework type that is not part of the model.
            root["DateFilter"]["$type"] = "System.Diagnostics.Process, System.Diagnostics.Process";
            Assert.Throws<JsonSerializationException>(() => copy.SerializedData = root.ToString());
            // A type name that does not resolve is rejected with the same exception type.
            root["DateFilter"]["$type"] = "No.Such.Type, Nowhere";
            Assert.Throws<JsonSerializationException>(() => copy.SerializedData = root.ToString());
            // The outer type is a basic generic list, but its element type Uri is outside the
            // model, so the generic arguments are checked as well as the outer type.
            root["DateFilter"]["$type"] = "System.Collections.Generic.List`1[[System.Uri, System.Private.Uri]], System.Private.CoreLib";
            Assert.Throws<JsonSerializationException>(() => copy.SerializedData = root.ToString());
            // Title keeps the value from the first restore after all three rejected writes.
            Assert.Equal("Speeds", copy.Title);
        }

        /// <summary>
        /// Copies source's snapshot into target and returns target. The getter and setter delegates
        /// let one helper serve any INotifyPropertyChanged type. It asserts that the first write
        /// raises a change for "SerializedData" and that writing back target's own text raises
        /// nothing at all.
        /// </summary>
        private static T Restored<T>(T source, T target, Func<T, string> get, Action<T, string> set) where T : INotifyPropertyChanged
        {
            var json = get(source);
            var raised = new List<string>();
            // The handler is attached to target only, before the first write, so it sees every
            // notification raised by the two writes.
            target.PropertyChanged += (_, e) => raised.Add(e.PropertyName);
            set(target, json);
            Assert.Contains("SerializedData", raised);
            // The list is cleared so the second check sees only what the repeated write raises.
            raised.Clear();
            set(target, get(target)); // the same text changes nothing
            Assert.Empty(raised);
            return target;
        }

        [Fact]
        public void DeviceFolderAndStepSnapshotsRestoreTheirOwnSettings()
        {
            // The target is named "Other", and the check expects that name to survive. The speed,
            // count and occupancy are read through .Value, so each must come back set.
            var folder = Restored(new SwzFolder { Name = "Zone", UniformizeDeviceParameters = true, NormalSpeed = new SpeedUnit { Kmh = 90 }, SlowIn = 3, NormalOccupancy = 0.4f },
                new SwzFolder { Name = "Other" }, f => f.SerializedData, (f, v) => f.SerializedData = v);
            Assert.Equal(("Other", true, 90f, 3, 0.4f), (folder.Name, folder.UniformizeDeviceParameters, folder.NormalSpeed.Kmh.Value, folder.SlowIn.Value, folder.NormalOccupancy.Value));

            // The byte array Bitmap is checked element by element, so its contents must survive
            // the JSON text, not just its length.
            var triggers = Restored(new SpeedTrailerTriggers { Model = SpeedTrailerModel.Sp3248V, Bitmap = [1, 2, 3], Config = new() },
                new SpeedTrailerTriggers(), t => t.SerializedData, (t, v) => t.SerializedData = v);
            Assert.Equal(SpeedTrailerModel.Sp3248V, triggers.Model);
            Assert.Equal(new byte[] { 1, 2, 3 }, triggers.Bitmap);

            // UnitsPositions ends in zeros and is compared whole, so trailing zero entries must be
            // kept, not trimmed.
            var tld = Restored(new TldDevice { UnitsPositions = [1, 2, 0, 0], UnitMode = TldUnitMode.Primary, IdleMode = TldLightState.RedFlash, TldDeviceType = TldDeviceType.Individual, Zone = 4 },
                new TldDevice(), d => d.SerializedData, (d, v) => d.SerializedData = v);
            Assert.Equal(new[] { 1, 2, 0, 0 }, tld.UnitsPositions);
            Assert.Equal((TldUnitMode.Primary, TldLightState.RedFlash, TldDeviceType.Individual, 4), (tld.UnitMode, tld.IdleMode, tld.TldDeviceType, tld.Zone));

            var dad = Restored(new DadDevice { Alias = "Gate", ErrorMode = TldLightState.RedFlash, RadioChannel = 7 },
                new DadDevice(), d => d.SerializedData, (d, v) => d.SerializedData = v);
            Assert.Equal(("Gate", TldLightState.RedFlash, (byte)7), (dad.Alias, dad.ErrorMode, dad.RadioChannel));

            // JsonCommandData is itself JSON text inside the JSON snapshot. It must come back as
            // the same string, escaped quotes included.
            var step = Restored(new ServiceBusCommandDayPlanAction { EndpointName = "signs", CommandName = "Blank", JsonCommandData = "{\"Id\":3}" },
                new ServiceBusCommandDayPlanAction(), s => s.SerializedData, (s, v) => s.SerializedData = v);
            Assert.Equal(("signs", "Blank", "{\"Id\":3}"), (step.EndpointName, step.CommandName, step.JsonCommandData));
        }
    }
}
