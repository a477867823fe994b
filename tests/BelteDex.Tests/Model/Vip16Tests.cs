/*
 * Checks VIP16 message bodies in both directions. Replies are built byte by byte and read through
 * IVip16Deserializable. Requests are serialized with a BinaryWriter and compared byte for byte.
 * Several cases pin down edge rules: lengths that are refused, readings that come back null, and
 * partial trailing records that are dropped.
 */
using System.Text;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TLD;
using BelteDex.JamLogic.Model.VIP16.Afad;
using BelteDex.JamLogic.Model.VIP16.BlueMac;
using BelteDex.JamLogic.Model.VIP16.Common;
using BelteDex.JamLogic.Model.VIP16.Constants;
using BelteDex.JamLogic.Model.VIP16.Dad;
using BelteDex.JamLogic.Model.VIP16.SpeedTrailer;
using BelteDex.JamLogic.Model.VIP16.UsbRadarLogger;
using BelteDex.JamLogic.Model.VIP16.Vms;
using BelteDex.JamLogic.Model.VIP16.WatchDogReset;

namespace BelteDex.Tests.Model
{
    public class Vip16Tests
    {
        // Frames are built by hand here, each integer written high byte first, so the tests do not
        // rest on the model's own big-endian helpers.
        private sealed class Frame
        {
            private readonly List<byte> _bytes = new();
            /// <summary>
            /// B keeps only the low 8 bits of each int. So U16 writes the high byte first:
            /// U16(0xBEEF) adds 0xBE, then 0xEF.
            /// </summary>
            public Frame B(params int[] values) { foreach (var v in values) _bytes.Add((byte)v); return this; }
            public Frame U16(int v) => B(v >> 8, v);
            /// <summary>
            /// Negative values are written in two's complement, so I32(-1) adds four 0xFF bytes.
            /// </summary>
            public Frame I32(int v) => B(v >> 24, v >> 16, v >> 8, v);
            /// <summary>
            /// Ascii writes no length and no terminator; any length is written separately with U16.
            /// </summary>
            public Frame Ascii(string s) { _bytes.AddRange(Encoding.ASCII.GetBytes(s)); return this; }
            public Frame Raw(byte[] bytes) { _bytes.AddRange(bytes); return this; }
            public byte[] Bytes => _bytes.ToArray();
            public T Read<T>(T target) where T : BelteDex.JamLogic.Model.VIP16.IVip16Deserializable
            {
                // Read copies the bytes into a fresh stream, so one Frame can be read more than
                // once.
                target.Deserialize(new BinaryReader(new MemoryStream(_bytes.ToArray())), 1f);
                return target;
            }
        }

        private static byte[] Written(Action<BinaryWriter> write)
        {
            var ms = new MemoryStream();
            // Disposing the writer flushes it before ToArray runs. ToArray still works on the
            // closed MemoryStream.
            using (var w = new BinaryWriter(ms)) write(w);
            return ms.ToArray();
        }

        [Fact]
        public void WatchdogResetBoxConfigRoundTripsAndRejectsWrongLengths()
        {
            var config = new ConfigObject { Control232 = [1, 2, 3], TimeOut232 = 10, Control485 = [], TimeOut485 = 20, ResetCycleDuration = 0 };
            var bytes = Written(w => config.Serialize(w, 1f));
            // Each list is a count byte followed by its entries. Here that is 3 then 1, 2, 3; the
            // timeout 10; 0 for the empty RS-485 list; the timeout 20; then the duration.
            Assert.Equal(new byte[] { 3, 1, 2, 3, 10, 0, 20, 1 }, bytes); // a duration of 0 is sent as 1

            // Because the substitution happens on write, the duration reads back as 1, not the 0
            // that was set.
            var back = new Frame().Raw(bytes).Read(new ConfigObject());
            Assert.Equal(config.Control232, back.Control232);
            Assert.Empty(back.Control485);
            Assert.Equal((10, 20, 1), (back.TimeOut232, back.TimeOut485, back.ResetCycleDuration));

            Assert.Throws<ArgumentOutOfRangeException>(() => new ConfigObject { Control485 = new byte[33] });
            // A count of 33 is refused both by the setter and on read, even though 40 bytes follow
            // it in the frame.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Frame().B(33).Raw(new byte[40]).Read(new ConfigObject()));

            // This frame carries only the reset type and the run time, and DbsDelay reads as 0.
            var status = new Frame().B((int)LastResetType.Rs485TimeOut).I32(300).Read(new GetStatusObject());
            Assert.Equal((LastResetType.Rs485TimeOut, 300u, 0u), (status.LastResetType, status.RunTime, status.DbsDelay));
            // Voltage is a signed count of hundredths, so -1234 gives -12.34. The value 70000
            // needs more than 16 bits, so the counter is read as a full 32-bit value.
            var info = new Frame().I32(70000).I32(-1234).Read(new GetInfoObject());
            Assert.Equal((70000u, -12.34), (info.FlashWriteCounter, Math.Round(info.Voltage, 2)));
        }

        [Fact]
        public void VmsStatusGraphicAndMessageBodies()
        {
            // Message number bytes 0x01, 0x2C give 300. Latitude and longitude are millionths of a
            // degree, so 45_500_000 gives 45.5. The display-off reason byte combines LowPower and
            // RtaSignDisabled.
            var status = new Frame().B(3).U16((int)ShortErrorStatus.Pixel).I32(0).B(0, (int)DmsMsgSourceMode.Local)
                .B((int)DmsMessageMemoryType.Changeable, 0x01, 0x2C, 0, 0).Raw(new byte[12]).U16(0xBEEF).I32(3600).B((int)PowerSource.AcLine)
                .Raw(new byte[24]).I32(45_500_000).I32(-73_250_000).I32(90)
                .B((int)(DisplayOffReason.LowPower | DisplayOffReason.RtaSignDisabled)).U16(0x0102).B(0x03)
                .Read(new VmsObject.GetStatus());
            var s = status.Status;
            Assert.Equal(ShortErrorStatus.Pixel, s.ShortErrorStatus);
            Assert.Equal((DmsMessageMemoryType.Changeable, 300, DmsMsgSourceMode.Local), (s.MessageType, s.MessageNumber, s.MessageSourceMode));
            Assert.Equal((0xBEEF, (uint?)3600u, PowerSource.AcLine), (status.CurrentMessageCrc, s.SysUpTime, s.PowerSource));
            Assert.Null(s.SignPower.Voltage); // no reading
            Assert.Equal((45.5, -73.25, 90), (s.GpsPosition.Latitude, s.GpsPosition.Longitude, s.Bearing.Value));
            // Display-off reasons become device-state flags: LowPower maps to DisplayOff_LowPower,
            // and RtaSignDisabled maps to DisplayOff_DisplaySwitch.
            Assert.Equal(DeviceState.DisplayOff_LowPower | DeviceState.DisplayOff_DisplaySwitch, s.AdditionalStateToAdd);
            Assert.Equal(0x0102, s.Io);
            Assert.True(s.PushStatus.Enable);
            // A leading 4 instead of 3 is refused with an Exception of exactly that type.
            Assert.Throws<Exception>(() => new Frame().B(4).Read(new VmsObject.GetStatus()));

            // A graphic sent with SetGraphicInfo reads back through GetGraphicInfo: the reply has the
            // same fields less the leading number, with status and block size after them.
            var graphic = new Graphic { Id = 9, Number = 3, Name = "Arrow", Height = 16, Width = 48, TransparentColor = 0xFF8000 };
            var sent = Written(w => new VmsObject.SetGraphicInfo(graphic, DmsColorScheme.Color24Bit).Serialize(w, 1f));
            // The two bytes skipped hold the number, and the rest of the request is reused
            // unchanged.
            var info = new Frame().Raw(sent[2..]).U16((int)DmsGraphicStatus.ReadyForUse).U16(1024).Read(new VmsObject.GetGraphicInfo());
            Assert.Equal(("Arrow", 3, 16, 48, 0xFF8000), (info.Graph.Name, info.Graph.Number, info.Graph.Height, info.Graph.Width, info.Graph.TransparentColor.Value));
            // The graphic's Id comes back in the Crc field.
            Assert.Equal((DmsGraphicType.Color24BitGraphicType, 9, DmsGraphicStatus.ReadyForUse, 1024), (info.GraphicType, info.Crc, info.GraphicStatus, (int)info.GraphicBlockSize));

            var activate = new VmsObject.ActivateMessage("[jl3]HI", "M1", "10.0.0.5");
            // The name and the script are each written as a 16-bit length followed by ASCII, name
            // first, and the address follows as four raw bytes.
            Assert.Equal(new Frame().U16(2).Ascii("M1").U16(7).Ascii("[jl3]HI").B(10, 0, 0, 5).Bytes, Written(w => activate.Serialize(w, 1f)));
            // The same object reads the reply. The error position is signed, so U16(-2) reads back
            // as -2.
            new Frame().B((int)DmsMessageStatus.Valid, (int)DmsValidateMessageError.None).U16(0).U16(-2).U16((int)DmsActivateMsgError.Priority).Read(activate);
            Assert.Equal((DmsMessageStatus.Valid, (short)-2, DmsActivateMsgError.Priority), (activate.MessageStatus, activate.MultiSyntaxErrorPosition, activate.ActivationMessageError));
            // A name length of 0 reads as an empty string.
            var current = new Frame().U16(3).Ascii("ABC").U16(0).Read(new VmsObject.GetCurrentMessage());
            Assert.Equal(("ABC", ""), (current.Script, current.Name));
        }

        [Fact]
        public void AfadAndDadStatusAndDadConfigBodies()
        {
            // The 18 zero bytes after the primary serial read back as an empty secondary serial.
            // The three power pairs are given as battery 1250/150, solar 0/100 and line -1/5.
            var afad = new Frame().B(1, (int)AfadUnitMode.Primary, 2).B(1, 2, 3, 4, 5, 6, 7, 8).Ascii("AF00000001").Raw(new byte[18])
                .U16((int)AfadUnitStatus.LampDefect).I32((int)AfadClusterStatus.UnitTimeout).B((int)LightStatus.RedOn, 0, (int)AfadGateStatus.Down)
                .I32(86400).B((int)PowerSource.Solar).I32(1250).I32(150).I32(0).I32(100).I32(-1).I32(5)
                .I32(45_500_000).I32(-73_250_000).U16(361)
                .Read(new AfadObject.GetStatus()).Status;
            Assert.Equal(("AF00000001", "", AfadUnitStatus.LampDefect, AfadClusterStatus.UnitTimeout), (afad.PrimarySerialNumber, afad.SecondarySerialNumber, afad.PrimaryUnitStatus, afad.Status));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, afad.PrimaryRadioAddress);
            Assert.Equal((AfadGateStatus.Down, 86400u), (afad.GateStatus, afad.SysUpTime));
            // Power values are hundredths: 1250 gives 12.5 and 150 gives 1.5.
            Assert.Equal((12.5f, 1.5f), (afad.BatteryPower.Voltage.Value, afad.BatteryPower.Current.Value));
            Assert.Null(afad.SolarPower.Current); // no current without a voltage
            // A voltage of -1 also reads as null.
            Assert.Null(afad.LinePower.Voltage);
            Assert.Equal(45.5, afad.GpsPosition.Latitude);
            Assert.Null(afad.Bearing); // 361 means no bearing

            var dad = new Frame().B(1).Raw(new byte[8]).Ascii("TLD0000001").Raw(new byte[8]).Ascii("DAD0000001").Ascii("Driveway01")
                .U16((int)DadUnitStatus.TldMasterAlarm).I32(0).B((int)DadDisplayMode.On).U16((int)TldLightState.RedFlash).B((int)DadDrivewaySide.SecondarySide, 7)
                .Raw(new byte[8]).I32(60).B((int)PowerSource.Solar).I32(1325).I32(0).Raw(new byte[16])
                .I32(46_000_000).I32(-72_000_000).U16(180)
                .Read(new DadObject.GetStatus()).Status;
            Assert.Equal(("TLD0000001", "DAD0000001", "Driveway01"), (dad.TldSerialNumber, dad.DadSerialNumber, dad.Alias));
            Assert.Equal(DadDisplayMode.Error, dad.Mode); // a master alarm forces Error whatever mode was sent
            Assert.Equal((TldLightState.RedFlash, DadDrivewaySide.SecondarySide, (byte)7, 60u), (dad.ErrorMode, dad.DrivewaySide, dad.RadioChannel, dad.SysUpTime));
            // 1325 hundredths gives 13.25, and the current of 0 reads as null.
            Assert.Equal(13.25f, dad.BatteryPower.Voltage);
            Assert.Null(dad.BatteryPower.Current);
            Assert.Equal((46.0, 180), (dad.GpsPosition.Latitude, dad.Bearing.Value));

            var config = new DadObject.Config { RadioChannel = 7, DrivewaySide = 3, PrimarySerialNumber = "SN12", GreenAdaptativeFactor = 1.5f, RedAdaptativeFactor = 2f };
            var sent = Written(w => config.Serialize(w, 1f));
            // The serial SN12 is followed by 6 zero bytes, 10 in all. The two factors use
            // BitConverter, which is the machine's byte order, not the high-first order of the
            // integers.
            Assert.Equal(new Frame().B(1, 7, 3).Ascii("SN12").Raw(new byte[6]).Raw(BitConverter.GetBytes(1.5f)).Raw(BitConverter.GetBytes(2f)).Bytes, sent);
        }

        [Fact]
        public void LoggerChargerAndSpeedTrailerBodies()
        {
            // The blocks are read in order: scanner, radar, power sensor, temperature. The target
            // is given its four sub-objects before reading.
            var logger = new Frame().B(1, 5).U16(1000).B(1).U16(500).B((int)BaudRate.BaudRate19200, 0)
                .B((int)SensorType.Power, (int)PowerSensorState.Ok).U16(1350).U16(200).B(0).B((int)SensorType.Temperature, 0, 0xFF)
                .Read(new ConfigInfoObject { ConfigBlue = new(), ConfigRadar = new(), Power = new(), Temperature = new() });
            Assert.Equal((true, (byte)5, (ushort)1000), (logger.ConfigBlue.IsBluetoothPresent, logger.ConfigBlue.DelaySearch, logger.ConfigBlue.DelayStop));
            var scanner = new Frame().B(1, 5).U16(1000).Read(new ConfigBlueObject()); // the scanner block read alone
            Assert.Equal((true, (byte)5, (ushort)1000), (scanner.IsBluetoothPresent, scanner.DelaySearch, scanner.DelayStop));
            Assert.False(new Frame().B(0, 5).U16(1000).Read(new ConfigBlueObject()).IsBluetoothPresent);
            Assert.Equal((true, 500, BaudRate.BaudRate19200), (logger.ConfigRadar.IsRadarOn, logger.ConfigRadar.DelayDataRadar, logger.ConfigRadar.BaudRadar));
            Assert.Equal((1350, 200), (logger.Power.Voltage, logger.Power.Current));
            // The temperature byte is signed, so 0xFF reads as -1.
            Assert.Equal((sbyte)-1, logger.Temperature.TemperatureValue);

            // Each record is a 6-byte MAC address followed by two 32-bit detection times.
            var blue = new Frame().B(1, 2, 3, 4, 5, 6).I32(300).I32(360).B(9, 9, 9, 9, 9, 9).I32(400).I32(401).Read(new BlueLogsObject());
            Assert.Equal(2, blue.DataEntry.Count);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, blue.DataEntry[0].MacAddress);
            Assert.Equal((300u, 360u, 401u), (blue.DataEntry[0].FirstDetectionTime, blue.DataEntry[0].LastDetectionTime, blue.DataEntry[1].LastDetectionTime));
            Assert.Single(new Frame().B(1, 2, 3, 4, 5, 6).I32(300).I32(360).B(9, 9, 9).Read(new BlueLogsObject()).DataEntry); // the partial record is dropped
            var blueMac = new Frame().I32(300).I32(0x0A0B0C0D).B(1, 2, 3).Read(new BlueMacLogsObject());
            Assert.Equal((300u, 0x0A0B0C0Du), (Assert.Single(blueMac.DataEntry).Time, blueMac.DataEntry[0].MacAddress)); // the partial record is dropped

            var charger = new Frame().B((int)SensorType.Power, (int)PowerSensorState.Ok).U16(1420).U16(35).B(1, (int)ChargerState.CvCharging).U16(0).Read(new PowerChargerObject());
            Assert.Equal((1420, 35, true, ChargerState.CvCharging), (charger.Voltage, charger.Current, charger.IsCharging, charger.ChargerState));

            var blink = new SpeedTrailerConfigStructure.DisplayBlink2 { Value = 30, IsEnable = true };
            var sent = Written(w => blink.Serialize(w, 1f));
            // The body is the type tag, a 2, the value, and the enable flag byte.
            Assert.Equal(new byte[] { (byte)SpeedTrailerConfigStructure.SpeedTrailerConfigStructType.DisplayBlink, 2, 30, 1 }, sent);
            var back = new SpeedTrailerConfigStructure.DisplayBlink2();
            back.Deserialize(new BinaryReader(new MemoryStream(sent[1..])), 1f); // the caller reads the tag
            Assert.Equal((30, true), (back.Value, back.IsEnable));
            var unit = new SpeedTrailerConfigStructure.SpeedUnit { Value = (byte)SpeedTrailerConfigStructure.SpeedUnit.Unit.Mph };
            // The tag is 0, and Mph is written as the byte 0x4D.
            Assert.Equal(new byte[] { 0, 1, 0x4D }, Written(w => unit.Serialize(w, 1f)));
        }
    }
}
